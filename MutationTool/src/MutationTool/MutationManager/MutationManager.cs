using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using MutationTool.Operator;
using MutationTool.Visualisation;
using MutationTool.TestRunner;
using Settings = MutationTool.MutationManager.Properties.Settings;

namespace MutationTool.MutationManager
{
    /// <summary>
    /// The program's state: the loaded operators and testing tools, the objects to mutate, the
    /// settings and the session of generation runs. One instance, created on first use of Me.
    /// </summary>
    public class MutationManager
    {
        public delegate void LogHandler(string s);
        public delegate void ControlHandler();

        #region singleton

        private static readonly object meLock = new object();
        private static MutationManager me = null;

        /// <summary>
        /// The single instance. The constructor must not create a MutatedObject, whose field
        /// initializer reads Me.
        /// </summary>
        public static MutationManager Me
        {
            get
            {
                lock (meLock)
                {
                    if (me == null)
                        me = new MutationManager();
                    return me;
                }
            }
        }

        private MutationManager()
        {
        }

        #endregion

        #region fields

        /// <summary>
        /// The main window; log lines and control changes from worker threads go through its
        /// Invoke.
        /// </summary>
        public GenMutantsFrame frame = null;

        /// <summary>
        /// Set by Stop; the operators end at their next check.
        /// </summary>
        public bool interruptRequired = false;

        private List<AbstractOperator> standardOperators = new List<AbstractOperator>();
        private List<AbstractOperator> objectOperators = new List<AbstractOperator>();
        private List<TestRunner.TestRunner> testRunnerList = new List<TestRunner.TestRunner>();
        private List<MutatedObject> mutatedObjectList = new List<MutatedObject>();
        private DiagnosticSession session = new DiagnosticSession();

        private bool compilationFlag = false;
        private bool mutantsLimitForEachFileFlag = false;
        private bool mutantsLimitGeneralFlag = false;
        private bool generateAutomaticStatistics = false;
        private decimal mutantsLimitForEachFileMaxNumber = 1;
        private decimal mutantsLimitGeneralMaxNumber = 1;
        private bool mutateOnlyCoveredCode = false;
        private bool hasAssignedCoveredFile = false;

        #endregion

        #region events for data binding

        public event EventHandler CompilationFlagChanged;
        public event EventHandler HasMutatedObjectChanged;

        /// <summary>
        /// Raises a change event on the thread of the main window, which owns the bound controls.
        /// </summary>
        private void raise(Func<EventHandler> handler)
        {
            if (frame != null && frame.IsHandleCreated && frame.InvokeRequired)
            {
                frame.Invoke((ControlHandler)delegate() { raise(handler); });
                return;
            }
            EventHandler h = handler();
            if (h != null)
                h(this, EventArgs.Empty);
        }

        #endregion

        #region operators and testing tools

        public List<AbstractOperator> StandardOperators
        {
            get { return standardOperators; }
        }

        public List<AbstractOperator> ObjectOperators
        {
            get { return objectOperators; }
        }

        public AbstractOperator getStandardOperatorByName(string name)
        {
            return standardOperators.Find(op => op.Name == name);
        }

        public AbstractOperator getClassOperatorByName(string name)
        {
            return objectOperators.Find(op => op.Name == name);
        }

        /// <summary>
        /// Creates one instance of every operator class (internal ones too) of the operator
        /// assemblies (*Operator.dll) beside the program, and splits them by OperatorType, each
        /// list in name order.
        /// </summary>
        public void loadBuiltInOperators()
        {
            standardOperators.Clear();
            objectOperators.Clear();
            List<AbstractOperator> found = new List<AbstractOperator>();
            foreach (string dll in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*Operator.dll"))
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(dll).GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    Utilities.LogException(e);
                    types = e.Types.Where(t => t != null).ToArray();
                }
                catch (Exception e)
                {
                    Utilities.LogException(e);
                    continue;
                }
                foreach (Type t in types)
                {
                    if (t.IsAbstract || !typeof(AbstractOperator).IsAssignableFrom(t) ||
                        t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                        continue;
                    try
                    {
                        AbstractOperator op = (AbstractOperator)Activator.CreateInstance(t, true);
                        if (!found.Exists(o => o.Name == op.Name))
                            found.Add(op);
                    }
                    catch (Exception e)
                    {
                        Utilities.LogException(e);
                    }
                }
            }
            foreach (AbstractOperator op in found.OrderBy(o => o.Name, StringComparer.Ordinal))
            {
                if (op.OperatorType == OperatorTypes.Standard)
                    standardOperators.Add(op);
                else
                    objectOperators.Add(op);
            }
        }

        public List<TestRunner.TestRunner> TestRunnerList
        {
            get { return testRunnerList; }
        }

        /// <summary>
        /// One runner per testing tool, made by TestRunnerFactory (a tool without a runner yet
        /// is left out).
        /// </summary>
        public void loadTestingTools()
        {
            testRunnerList.Clear();
            foreach (TestingTool tool in Enum.GetValues(typeof(TestingTool)))
            {
                try
                {
                    TestRunner.TestRunner runner = TestRunnerFactory.Create(tool);
                    if (runner != null)
                        testRunnerList.Add(runner);
                }
                catch (Exception e)
                {
                    Utilities.LogException(e);
                }
            }
        }

        #endregion

        #region objects to mutate

        /// <summary>
        /// The solutions, projects and files to mutate, in the order of the main window's list.
        /// </summary>
        public List<MutatedObject> MutatedObjectList
        {
            get { return mutatedObjectList; }
        }

        public bool HasMutatedObject
        {
            get { return mutatedObjectList.Count > 0; }
        }

        /// <summary>
        /// Adds a .sln, .csproj or .cs file (run on a worker thread). A solution is first copied
        /// to OriginalCodePath\&lt;sln file name&gt;\ and stands for that copy from then on, so
        /// that mutants are written beside the copy and the user's files are never changed.
        /// </summary>
        public void addAction(string fileName)
        {
            FileInfo fi = new FileInfo(fileName);
            MutatedObject mo = createObject(fi);
            if (mo == null)
                return;
            MutatedSolution ms = mo as MutatedSolution;
            if (ms != null)
            {
                DirectoryInfo copy = new DirectoryInfo(System.IO.Path.Combine(OriginalCodePath, fi.Name));
                // adding the copy itself again needs no copying
                if (!copy.FullName.Equals(fi.Directory.FullName))
                {
                    copy.Create();
                    ms.SelfCopyToDirectory(copy, CopyMode.SELF_UPDATE);
                }
            }
            addObject(mo);
        }

        /// <summary>
        /// Adds a solution checked out from a repository (run on a worker thread); fileName lies
        /// in the checkout under OriginalCodePath.
        /// </summary>
        public void addAction(string fileName, string repository, int revision, string repositoryUrl)
        {
            MutatedObject mo = createObject(new FileInfo(fileName));
            if (mo == null)
                return;
            mo.Repository = repository;
            mo.Revision = revision;
            mo.RepositoryUrl = repositoryUrl;
            addObject(mo);
        }

        private MutatedObject createObject(FileInfo fi)
        {
            switch (fi.Extension.ToLower())
            {
                case ".sln":
                    return new MutatedSolution(fi);
                case ".csproj":
                    return new MutatedProject(fi, "");
                case ".cs":
                    return new MutatedFile(fi, fi.Name, new MutatedProject());
                default:
                    log("Not a solution, project or C# file: " + fi.FullName);
                    return null;
            }
        }

        private void addObject(MutatedObject mo)
        {
            mutatedObjectList.Add(mo);
            raise(() => HasMutatedObjectChanged);
        }

        #endregion

        #region mutation

        public DiagnosticSession Session
        {
            get { return session; }
        }

        /// <summary>
        /// Applies the operators checked in the main window to every object of the list (the
        /// thread of Start). Adds a run to the session; ends early when interruptRequired is set.
        /// </summary>
        public void mutate()
        {
            interruptRequired = false;
            DiagnosticRun run = new DiagnosticRun();
            session.Runs.Add(run);
            try
            {
                List<string> standardNames = new List<string>();
                List<string> classNames = new List<string>();
                frame.Invoke((ControlHandler)delegate()
                {
                    frame.disableControls();
                    frame.stop.Enabled = true;
                    frame.toolStripStatusLabelMainOperations.Text = "Generating mutants...";
                    foreach (object o in frame.StandardCheckedOperators)
                        standardNames.Add(o.ToString());
                    foreach (object o in frame.ClassCheckedOperators)
                        classNames.Add(o.ToString());
                });

                List<AbstractOperator> operators = new List<AbstractOperator>();
                foreach (string n in standardNames)
                    operators.Add(getStandardOperatorByName(n));
                foreach (string n in classNames)
                    operators.Add(getClassOperatorByName(n));
                operators.RemoveAll(op => op == null);

                if (operators.Count == 0)
                    log("No operator selected.");
                foreach (MutatedObject mo in mutatedObjectList.ToArray())
                {
                    foreach (AbstractOperator op in operators)
                    {
                        if (interruptRequired)
                            break;
                        log("Operator " + op.Name + ": " + mo.Name);
                        op.apply(mo);
                    }
                }
                log(interruptRequired ? "Mutants generation stopped." : "Mutants generation finished.");
            }
            catch (Exception e)
            {
                Utilities.LogException(e);
                log("Error while generating mutants: " + e.Message);
            }
            finally
            {
                run.TimeEnd = DateTime.Now;
                run.IsInterrupted = interruptRequired;
                try
                {
                    frame.Invoke((ControlHandler)delegate()
                    {
                        frame.enableControls();
                        frame.stop.Enabled = false;
                        frame.toolStripStatusLabelMainOperations.Text = "";
                    });
                }
                catch (Exception e)
                {
                    Utilities.LogException(e);
                }
            }
        }

        private void log(string text)
        {
            try
            {
                if (frame != null && frame.IsHandleCreated)
                    frame.Invoke(new LogHandler(frame.setLogText), new object[] { text });
            }
            catch (Exception e)
            {
                Utilities.LogException(e);
            }
        }

        #endregion

        #region options of the main window

        /// <summary>
        /// Whether each mutant is compiled (bound to the Compilation check box).
        /// </summary>
        public bool CompilationFlag
        {
            get { return compilationFlag; }
            set
            {
                if (compilationFlag == value)
                    return;
                compilationFlag = value;
                raise(() => CompilationFlagChanged);
            }
        }

        /// <summary>
        /// Whether closing the main window writes the session's statistics.
        /// </summary>
        public bool GenerateAutomaticStatistics
        {
            get { return generateAutomaticStatistics; }
            set { generateAutomaticStatistics = value; }
        }

        public bool MutantsLimitForEachFileFlag
        {
            get { return mutantsLimitForEachFileFlag; }
            set { mutantsLimitForEachFileFlag = value; }
        }

        public bool MutantsLimitGeneralFlag
        {
            get { return mutantsLimitGeneralFlag; }
            set { mutantsLimitGeneralFlag = value; }
        }

        public decimal MutantsLimitForEachFileMaxNumber
        {
            get { return mutantsLimitForEachFileMaxNumber; }
            set { mutantsLimitForEachFileMaxNumber = value; }
        }

        public decimal MutantsLimitGeneralMaxNumber
        {
            get { return mutantsLimitGeneralMaxNumber; }
            set { mutantsLimitGeneralMaxNumber = value; }
        }

        public bool MutateOnlyCoveredCode
        {
            get { return mutateOnlyCoveredCode; }
            set { mutateOnlyCoveredCode = value; }
        }

        public bool HasAssignedCoveredFile
        {
            get { return hasAssignedCoveredFile; }
            set { hasAssignedCoveredFile = value; }
        }

        #endregion

        #region settings (saved for the user)

        public string SourceDirectory
        {
            get { return Settings.Default.SourceDirectory; }
            set { Settings.Default.SourceDirectory = value; save(); }
        }

        /// <summary>
        /// Root of everything the program writes; when the setting is empty, the folder CREAM
        /// in the user's home.
        /// </summary>
        public string TargetDirectory
        {
            get
            {
                string dir = Settings.Default.TargetDirectory;
                if (string.IsNullOrEmpty(dir))
                    dir = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "CREAM");
                return dir;
            }
            set { Settings.Default.TargetDirectory = value; save(); }
        }

        public string DefaultRepositoryPath
        {
            get { return Settings.Default.DefaultRepositoryPath; }
            set { Settings.Default.DefaultRepositoryPath = value; save(); }
        }

        /// <summary>
        /// Folder of the unit-testing tools (nunit-console.exe, MSTest.exe). A relative setting
        /// is taken from the program's folder (the default "." is where both are shipped).
        /// </summary>
        public string MutationToolPath
        {
            get { return fromProgramFolder(Settings.Default.MutationToolPath); }
            set { Settings.Default.MutationToolPath = value; save(); }
        }

        /// <summary>
        /// Folder holding devenv.exe, which rebuilds mutated solutions. A relative setting is
        /// taken from the program's folder (the default "." is where the stand-in is shipped).
        /// </summary>
        public string DevenvPath
        {
            get { return fromProgramFolder(Settings.Default.DevenvPath); }
            set { Settings.Default.DevenvPath = value; save(); }
        }

        /// <summary>
        /// Full path of svn.exe. A relative setting is taken from the program's folder (the
        /// default names the stand-in in stubs/svn/bin of this checkout).
        /// </summary>
        public string SVNExecFilePath
        {
            get { return fromProgramFolder(Settings.Default.SVNExecFilePath); }
            set { Settings.Default.SVNExecFilePath = value; save(); }
        }

        /// <summary>
        /// Saves the settings. Mono writes a setting still at its default as an empty value, which
        /// then replaces the default on the next start, so each one is assigned its own value first.
        /// </summary>
        private static void save()
        {
            foreach (System.Configuration.SettingsProperty p in Settings.Default.Properties)
                Settings.Default[p.Name] = Settings.Default[p.Name];
            Settings.Default.Save();
        }

        private static string fromProgramFolder(string path)
        {
            if (System.IO.Path.IsPathRooted(path))
                return path;
            return System.IO.Path.GetFullPath(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path)).TrimEnd('/', '\\');
        }

        #endregion

        #region working folders under TargetDirectory

        private string folder(string name, bool create)
        {
            string path = System.IO.Path.GetFullPath(System.IO.Path.Combine(TargetDirectory, name));
            if (create)
                Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// The mutants, one folder each, beside the folders output and statistics.
        /// </summary>
        public string MutatedCodePath
        {
            get { return folder("Mutants", true); }
        }

        /// <summary>
        /// The copies of the added solutions, one folder per solution file name.
        /// </summary>
        public string OriginalCodePath
        {
            get { return folder("Original", false); }
        }

        public string OriginalCodePathTest
        {
            get { return folder("OriginalTest", false); }
        }

        public string RepositoryWorkingCopy
        {
            get { return folder("WorkingCopy", false); }
        }

        public string RepositoryWorkingCopyTest
        {
            get { return folder("WorkingCopyTest", false); }
        }

        /// <summary>
        /// Compiled single-file mutants and temporary assemblies.
        /// </summary>
        public string ProgramPath
        {
            get { return folder("Program", true); }
        }

        #endregion
    }
}
