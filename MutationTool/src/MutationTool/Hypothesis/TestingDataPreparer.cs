/*
 * Runs an external unit-testing tool first on the original project and then on the mutants, and
 * keeps for each mutant only the tests whose outcome differs from the original run.
 * createAnalisysData drives the run. It makes test file paths relative and picks the runner whose
 * ToolName matches TestingTool into the shared field tr. It then lists mutant locations, fills the
 * project's baseline entry through generateModelTests, and passes each mutant through
 * preProcessMutant and then processMutant. Mutants come either from subfolders of MutantsDirectory
 * or, in SVN mode, from repository revisions checked out into a working copy. ActProjectSlnPath,
 * and in SVN mode the server paths, must be set beforehand; results accumulate in totalDict until
 * clearResult, and SaveData writes them out with BinaryFormatter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using MutationTool.TestRunner;
using MutationTool.MutationManager;


namespace MutationTool.Hypothesis
{
    /// <summary>
    /// Holds the state of one testing session: the configuration properties below are set from
    /// outside, while totalDict, totalCovDict, testsDurationTimeSpanDictionary and AllTestsList are
    /// the outputs filled by createAnalisysData.
    /// </summary>
    public class TestingDataPreparer
    {
        #region private members
        /// <summary>
        /// Ścieżka do głównego pliku projektu na serwerze SVN (serwer/Trunk/rozwiazania/MutationTool.sln)
        /// </summary>
        private String svnServerLocation;
        /// <summary>
        /// Ścieżka do głównego pliku projektu na serwerze SVN względna (Trunk/rozwiazania/MutationTool.sln)
        /// </summary>
        private String serverRelativeProjectSlnPath;
        /// <summary>
        /// Ścieżka do projketu na serwerze SVN względna (Trunk/rozwiazania/)
        /// </summary>
        private String serverRelativeProjectPath;
        /// <summary>
        /// Lista plików z testami w projekcie
        /// </summary>
        private List<String> testFiles = new List<String>();
        /// <summary>
        /// Ścieżka pliku z wynikami testów oryginalnego projektu
        /// </summary>
        private string modelTestOutputFilename = "";
        /// <summary>
        /// Nazwa projektu
        /// </summary>
        private string projectName ="";
        /// <summary>
        /// Słownik czasów wykonania testów
        /// </summary>
        public Dictionary<string, TimeSpan> testsDurationTimeSpanDictionary = new Dictionary<string, TimeSpan>();
        /// <summary>
        /// Słownik gromadzący wyniki testowania
        /// </summary>
        public Dictionary<DiagnosticMutant, Dictionary<string, bool>> totalDict = new Dictionary<DiagnosticMutant, Dictionary<string, bool>>();
        /// <summary>
        /// Subset of totalDict for mutants whose IsCovered is true; when a mutant is first added to
        /// both, addNewTestsResultToTotalDict stores the very same inner dictionary object here, so
        /// tests appended later for that mutant in totalDict show up here too.
        /// </summary>
        public Dictionary<DiagnosticMutant, Dictionary<string, bool>> totalCovDict = new Dictionary<DiagnosticMutant, Dictionary<string, bool>>();
        /// <summary>
        /// lista ze wszytkimi testami
        /// </summary>
        public List<string> AllTestsList = new List<string>();
        /// <summary>
        /// Ścieżki do wszytkich mutantów
        /// </summary>
        public List<string> MutantsPaths = new List<string>();

        /// <summary>
        /// Path to execution folder
        /// </summary>
        public string actDict = Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
        /// <summary>
        /// Miejsce sciagania working copy z testami
        /// </summary>
        private string actTargetDict = "";


        /// <summary>
        /// Checkout of the original revision in SVN mode, set by prepareWorkingDirectories;
        /// generateModelTests runs the test files from here, while mutants are run from the working
        /// copy in actTargetDict.
        /// </summary>
        private string actOryginalDict = "";


        /// <summary>
        /// Lista plikow do usuniecia
        /// </summary>
        private List<string> filesToDelete = new List<string>();

        #endregion

        #region properties

        /// <summary>
        /// When true in local mode, preProcessMutant skips any mutant folder whose full path is not
        /// among the values of SelectedMutantsLocal, and getStepsCount sizes progress by that
        /// selection.
        /// </summary>
        private bool hasSelectedMutantsLocal = false;
        public bool HasSelectedMutantsLocal
        {
            get { return hasSelectedMutantsLocal; }
            set { hasSelectedMutantsLocal = value; }
        }

        /// <summary>
        /// When true in SVN mode, only revisions listed among the values of SelectedMutantsSVN are
        /// tested; getStepsCount checks this flag before the local one.
        /// </summary>
        private bool hasSelectedMutantsSVN = false;
        public bool HasSelectedMutantsSVN
        {
            get { return hasSelectedMutantsSVN; }
            set { hasSelectedMutantsSVN = value; }
        }

        /// <summary>
        /// Only the values are consulted, as revision numbers; the dictionary must be non-null
        /// whenever HasSelectedMutantsSVN is true, since it is then read without a check.
        /// </summary>
        private Dictionary<string, int> selectedMutantsSVN = null;
        public Dictionary<string, int> SelectedMutantsSVN
        {
            get { return selectedMutantsSVN; }
            set { selectedMutantsSVN = value; }
        }

        /// <summary>
        /// Only the values are consulted, as full mutant folder paths compared exactly with the
        /// entries of MutantsPaths; must be non-null whenever HasSelectedMutantsLocal is true.
        /// </summary>
        private Dictionary<string, string> selectedMutantsLocal = null;
        public Dictionary<string, string> SelectedMutantsLocal
        {
            get { return selectedMutantsLocal; }
            set { selectedMutantsLocal = value; }
        }

        public String ServerRelativeProjectSlnPath
        {
            get
            {
                return serverRelativeProjectSlnPath;
            }
            set
            {
                serverRelativeProjectSlnPath = value;
                // The path is split on backslashes and all but the last segment are rejoined, each
                // followed by '/': Trunk\rozwiazania\MutationTool.sln gives Trunk/rozwiazania/,
                // while a value with no backslash gives an empty folder path.
                String[] segments = serverRelativeProjectSlnPath.Split('\\');
                StringBuilder folderPath= new StringBuilder();
                for (int i = 0; i < segments.Length - 1; i++)
                {
                    folderPath.Append(segments[i]);
                    folderPath.Append('/');
                }
                serverRelativeProjectPath = folderPath.ToString();
            }
        }

        public String SvnServerLocation
        {
            get
            {
                return svnServerLocation;
            }
            set
            {
                svnServerLocation = value;
            }
        }


        public List<String> TestFiles
        {
            get
            {
                return testFiles;
            }
            set
            {
                testFiles = value;
            }
        }

        /// <summary>
        /// Chooses where mutants come from: Local reads subfolders of MutantsDirectory, SVN reads
        /// revisions of SvnServerLocation and tests them in a checked-out working copy.
        /// </summary>
        public StorageType StorageType = StorageType.Local;

        private String actProjectPath;
        private String actProjectSlnPath;
        public String ActProjectPath { get { return actProjectPath; } }
        /// <summary>
        /// Must be set before createAnalisysData: the derived ActProjectPath is stripped from test
        /// file paths there and prefixed to them again for the local baseline run, and the file
        /// name becomes the project's name.
        /// </summary>
        public String ActProjectSlnPath
        {
            get
            {
                return actProjectSlnPath;
            }
            set
            {
                actProjectSlnPath = value;
                // Keeps the folder part with its trailing separator, e.g. "C:\p\a.sln" gives
                // "C:\p\" (and "/p/a.sln" gives "/p/"); local test paths are joined to it with no
                // extra separator.
                actProjectPath = actProjectSlnPath.Substring(0, actProjectSlnPath.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            }
        }

        public String MutantsDirectory
        {
            get
            {
                return mutantsDirectory;
            }
            set
            {
                mutantsDirectory = value;
            }
        }

        private String mutantsDirectory;

        public String TestingTool
        {
            get
            {
                return testingTool;
            }
            set
            {
                testingTool = value;
            }
        }
        private String testingTool;

        /// <summary>
        /// Runner chosen by createAnalisysData and used by all later tool runs and result parses;
        /// checkPathForTestingTool does its own lookup into a local variable and leaves this field
        /// untouched.
        /// </summary>
        private TestRunner.TestRunner tr;
        #endregion
        #region Public members

        /// <summary>
        /// check if path of the selected testing tool is correct
        /// </summary>
        /// <returns></returns>
        internal bool checkPathForTestingTool()
        {
            // When several runners share the name, the last one in the list wins; with no match
            // the method returns false without checking any path.
            TestRunner.TestRunner tr = null;
            foreach (TestRunner.TestRunner t in MutationManager.MutationManager.Me.TestRunnerList)
            {
                if (testingTool == t.ToolName)
                {
                    tr = t;
                }
            }
            if (tr != null)
                return tr.CheckIfPathIsCorrect();

            return false;

        }
        #endregion

        #region Public members
        /// <summary>
        /// Reports progress through the BackgroundWorker as a percentage of getStepsCount, with the
        /// original run as step zero. A TestsExecutionException from any stage is reported as
        /// Error! and rethrown to the caller. Other failures of a single mutant are collected and
        /// written to mutantsWithError.txt, and any other failure outside the mutant loop is logged
        /// and shown in a message box.
        /// </summary>
        internal void createAnalisysData(System.ComponentModel.BackgroundWorker worker)
        {
            int doneSteps = 0;


            // Makes test file paths relative to the project folder by removing as many leading
            // characters as ActProjectPath has, e.g. C:\p\tests\T.csproj with C:\p\ becomes
            // tests\T.csproj; paths not containing it are left as they are.
            for (int i = 0; i < testFiles.Count; i++)
            {
                if (testFiles[i].Contains(actProjectPath))
                    testFiles[i] = testFiles[i].Remove(0, actProjectPath.Length);

            }
          

            // If no runner's ToolName equals TestingTool, tr keeps whatever it held before, which
            // is null on a fresh instance.
            foreach (TestRunner.TestRunner t in MutationManager.MutationManager.Me.TestRunnerList)
            {
                if (testingTool == t.ToolName)
                {
                    tr = t;
                }
            }




            // Single shared file for the original project's results; generateModelTests deletes it
            // first, and each test file's baseline run writes to it in turn.
            modelTestOutputFilename = Utilities.ApplicationDataFolder + "\\modelTestResults.xml";            
            fillMutantsPath();

            // projectName is the solution file name with its extension, e.g. MutationTool.sln; it
            // names the baseline entry in totalDict and is passed to the runner's parser.
            FileInfo projInfo = new FileInfo(actProjectSlnPath);
            projectName = projInfo.Name;

            try
            {
         
                
                List<String> mutantsWithError = new List<String>();
                // One step per mutant to test plus one for the original project: with 4 mutants
                // stepsCount is 5, and when the second mutant starts the report shows 2/5, i.e. 40
                // percent.
                var stepsCount = getStepsCount();
                doneSteps = 0;
                worker.ReportProgress((int)(((double)doneSteps / stepsCount) * 100), "Testing oryginal project...");
                // If the baseline cannot be produced, no mutant is tested, but the finishing and
                // cleanup steps below still run.
                if (generateModelTests())
                {
                    if (worker.CancellationPending) return;
                    // Declared outside the loop so the catch block can name the mutant last read;
                    // preProcessMutant assigns it a fresh DiagnosticMutant before reading, so it
                    // is not null once the first mutant is reached.
                    DiagnosticMutant dm = null;
                    foreach (String mutantDict in MutantsPaths)
                    {
                        // A TestsExecutionException escapes this loop and ends the whole run,
                        // while any other exception is logged and added to mutantsWithError with
                        // the mutant's name and inner message, and the next mutant is tried.
                        try
                        {
                            // Cancelling stops at the next mutant boundary and still goes on to
                            // the cleanup and the error file below.
                            if (worker.CancellationPending)
                            {
                                MessageBox.Show("Mutant testing cancelled", "Mutant testing", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                break;
                            }
                            String newMutantDict;
                            // Mutants excluded by the selection are skipped without counting a
                            // step, so the step count matches getStepsCount when a selection is
                            // active.
                            if (!preProcessMutant(mutantDict, out dm, out newMutantDict)) continue;
                            doneSteps++;
                            worker.ReportProgress((int)(((double)doneSteps / stepsCount) * 100), "Testing: " + dm.ToString());
                            // false means the tool run failed for one of the test files; the
                            // mutant keeps whatever results were merged for its earlier test
                            // files.
                            if (!processMutant(newMutantDict, dm))
                            {
                                mutantsWithError.Add("Error while mutant processing: " + dm.ToString());                                    
                            }
                        }
                        catch (TestsExecutionException tEx) { throw tEx; }
                        catch (Exception ex)
                        {
                            Utilities.LogException(ex);
                            StringBuilder sb = new StringBuilder();
                            if (dm != null) sb.AppendLine("Exception details: " + dm.ToString());
                            sb.AppendLine(ex.Message);
                            if (ex.InnerException != null)
                            {
                                sb.AppendLine("Inner Exception Details:");
                                sb.AppendLine(ex.InnerException.Message);
                            }
                            sb.AppendLine();
                            mutantsWithError.Add(sb.ToString());
                        }

                    }
                }

                worker.ReportProgress(100, "Finishing...");


                // Removes the temporary result files queued by processMutant; failures are only
                // logged, and the returned flag is not used here.
                deleteTemResFiles();

                Utilities.cleanApplicationDataFolder();
                // The error report is written only when something failed, and it replaces any
                // earlier mutantsWithError.txt in the mutants folder.
                if (mutantsWithError.Count > 0)
                {
                    using (TextWriter tw = new StreamWriter(mutantsDirectory + "\\mutantsWithError.txt"))
                    {
                        foreach (String s in mutantsWithError)
                        {
                            tw.WriteLine(s);
                        }
                    }
                }


            }
            catch (TestsExecutionException tEx)
            {
                // On this path the progress is set to 100 and the exception goes to the caller
                // without the temporary file and folder cleanup above.
                worker.ReportProgress(100, "Error!");
                throw tEx;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and shown to the user instead of being rethrown, so
                // the caller sees a normal return.
                Utilities.LogException(ex);
                MessageBox.Show("Error while mutant testing!", "Mutant testing", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Counts the mutants that will be tested plus one for the original project; the SVN
        /// selection is checked first, so when both flags are set its count is used, and without a
        /// selection each entry of MutantsPaths counts.
        /// </summary>
        private int getStepsCount()
        {
            if (hasSelectedMutantsSVN)
            {
                return selectedMutantsSVN.Count + 1;
            }
            else if (hasSelectedMutantsLocal)
            {
                return selectedMutantsLocal.Count + 1;
            }
            else
            {
                return MutantsPaths.Count + 1;
            }
 
        }

        /// <summary>
        /// Attempts each file even after a failure and returns false if any deletion threw; the
        /// list is not emptied, so later calls try the same names again and File.Exists skips those
        /// already gone.
        /// </summary>
        private bool deleteTemResFiles()
        {
            bool allOk = true;
            foreach (var filename in filesToDelete)
            {
                try
                {
                    if (File.Exists(filename)) File.Delete(filename);
                }
                catch (Exception ex)
                {
                    Utilities.LogException(ex);
                    allOk = false;
                }

            }



            return allOk;
        }


        #region kill



        /// <summary>
        /// Kills only the first running process whose name starts with the given prefix and returns
        /// true; false means no process matched.
        /// </summary>
        private bool FindAndKillProcess(string name)
        {
            foreach (var currentProc in System.Diagnostics.Process.GetProcesses())
            {
                if (currentProc.ProcessName.StartsWith(name))
                {
                    currentProc.Kill();
                    return true;
                }
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Empties the per-mutant results, the covered subset and the test durations; AllTestsList,
        /// MutantsPaths and the temporary file list keep their contents.
        /// </summary>
        internal void clearResult()
        {
            totalDict.Clear();
            totalCovDict.Clear();
            testsDurationTimeSpanDictionary.Clear();
        }

        #endregion
        #region Pomocnicze


        /// <summary>
        /// Rebuilds MutantsPaths on each call; in local mode each subfolder of MutantsDirectory
        /// except output and statistics counts as a mutant.
        /// </summary>
        private void fillMutantsPath()
        {
            MutantsPaths.Clear();


            if (StorageType == StorageType.Local)
            {

                var directoryList = Directory.GetDirectories(mutantsDirectory);

                foreach (var directory in directoryList)
                {
                    var directoryName = Path.GetFileName(directory);
                    if (directoryName != "output" && directoryName != "statistics")
                    {
                        MutantsPaths.Add(directory);
                    }
                }
            }
            else if (StorageType == StorageType.SVN)
            {

                // In SVN mode revision 1 is checked out as the original code by
                // generateModelTests, and revisions 2 up to the returned count are mutants: a list
                // of 5 revisions gives paths ending in /2, /3, /4 and /5.
                var revisionsCount = svnLib.Repository.RepositoryManager.instance().getRevisionsList(svnServerLocation, 0).Count;
                for (int i = 2; i < revisionsCount + 1; i++)
                {
                    MutantsPaths.Add(svnServerLocation + '/' + i);
                }
            }

        }

        /// <summary>
        /// Returns false only for a mutant outside the active selection. Otherwise it sets
        /// newMutDict to the folder to test, which is the input path itself in local mode and the
        /// project folder inside the updated working copy in SVN mode, and reads the mutant's
        /// description from the mutant.mutInfo XML file there.
        /// </summary>
        private bool preProcessMutant(string mutantDict, out DiagnosticMutant dm, out string newMutDict)
        {
            dm = new DiagnosticMutant();
            newMutDict = mutantDict;

            int revNo;

            if (StorageType == StorageType.SVN)
            {
                var splitTab = mutantDict.Split('/');
                // The revision number is the last '/' segment of the path built by
                // fillMutantsPath; a non-numeric segment throws, and the loop records it as an
                // error for this mutant.
                revNo = Convert.ToInt32(splitTab[splitTab.Length - 1]);

                if (hasSelectedMutantsSVN)
                {
                    if (!selectedMutantsSVN.Values.Contains(revNo)) return false;
                }

                // The working copy is moved to this revision before mutant.mutInfo is read, so the
                // file read is the one belonging to that revision.
                updateWorkingDirectoryRevision(revNo);

                newMutDict = actTargetDict + "\\" + serverRelativeProjectPath.Replace('/', '\\');
            }
            else if (StorageType == StorageType.Local)
            {
                // Local selection compares the full folder path with the selected values, so the
                // strings must match exactly, including case and separators.
                if (hasSelectedMutantsLocal)
                {
                    if (!selectedMutantsLocal.Values.Contains(mutantDict)) return false;
                }
            }

            using (TextReader tr = new StreamReader(newMutDict + '\\' + "mutant.mutInfo"))
            {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(DiagnosticMutant));
                dm = (DiagnosticMutant)serializer.Deserialize(tr);
                tr.Close();
            }
            return true;
        }

        /// <summary>
        /// Runs the tool once per test file found under the mutant folder, writing each run to its
        /// own temporary result file, and merges the parsed outcomes into totalDict. Test files
        /// missing from this mutant are skipped, and the first failed tool run returns false,
        /// leaving the remaining test files untested. Every exception is logged and rethrown to the
        /// mutant loop in createAnalisysData.
        /// </summary>
        private bool processMutant(string mutantDict, DiagnosticMutant dm)
        {
            try
            {
                foreach (String testFile in testFiles)
                {

                    FileInfo fi = new FileInfo(mutantDict + "\\" + testFile);
                    if (!fi.Exists)
                    {
                        continue;
                    }
                    String tmpResFilename = Utilities.TmpFileName;
                    if (tr.RunExternalTestToolForSolution(mutantDict + '\\' + testFile, tmpResFilename))
                    {

                        Dictionary<String, bool> testsResDict = new Dictionary<string, bool>();
                        try
                        {
                            // A parse failure aborts the whole run with TestsExecutionException,
                            // but the finally block still merges whatever testsResDict holds at
                            // that point, so the mutant gets an entry even then.
                            if (!tr.ProcessResultFile(dm.ToString(), tmpResFilename, out testsResDict))
                            {
                                throw new TestsExecutionException("Error while unit testng execution!\nCheck unit testin tool settings.");
                            }
                        }
                        finally
                        {
                            addNewTestsResultToTotalDict(totalDict, dm, testsResDict);
                        }
                    }
                    else
                    {
                        return false;
                    }

                    // Only result files that still exist after a successful parse are queued for
                    // deletion at the end of the run.
                    if (File.Exists(tmpResFilename))
                        filesToDelete.Add(tmpResFilename);
                }
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                throw ex;
            }
            return true;
        }




        /// <summary>
        /// Keeps only tests whose outcome differs from the original project's, plus tests the
        /// original did not run. For example, baseline {A:true, B:false} and mutant {A:false,
        /// B:false, C:true} give {A:false, C:true}. An empty result still adds an empty entry, so
        /// the mutant is recorded with no differing test.
        /// </summary>
        private void addNewTestsResultToTotalDict(Dictionary<DiagnosticMutant,
            Dictionary<string, bool>> totalDict, DiagnosticMutant dm, Dictionary<string, bool> currentMutTestsResDict)
        {
            // The first entry is taken as the baseline, which generateModelTests adds before any
            // mutant is processed; an empty totalDict makes First throw.
            Dictionary<string, bool> modelTestResDict = totalDict.First().Value;
            Dictionary<string, bool> currentMutDict = new Dictionary<string, bool>();

            if (currentMutTestsResDict.Count > 0)
            {
                foreach (var kvp in currentMutTestsResDict)
                {
                    if (modelTestResDict.ContainsKey(kvp.Key))
                    {
                        if (modelTestResDict[kvp.Key] != kvp.Value)
                            currentMutDict.Add(kvp.Key, kvp.Value);
                    }
                    else
                    {
                        currentMutDict.Add(kvp.Key, kvp.Value);
                    }
                }
           
            }


            // A mutant already present, for example from an earlier test file, gets the new
            // differences appended; a test name already stored for it makes Dictionary.Add throw.
            if (totalDict.ContainsKey(dm))
            {
                foreach (var kvp in currentMutDict)
                {
                    totalDict[dm].Add(kvp.Key, kvp.Value);
                }
            }
            else
            {
                totalDict.Add(dm, currentMutDict);
            }

            // Covered mutants enter totalCovDict only once; if they were new to totalDict as well,
            // both hold the same inner dictionary, so later appends appear in both.
            if (dm.IsCovered)
            {
                if (!totalCovDict.ContainsKey(dm))
                {
                    totalCovDict.Add(dm, currentMutDict);
                }
            }
        }



        /// <summary>
        /// Builds the baseline: the old model result file is deleted, and in SVN mode revision 1 is
        /// checked out first. Each test file is then run and parsed in turn into the project's
        /// entry of totalDict, and the first failure returns false, leaving later test files unrun.
        /// Durations are reset here because processModelTestResultXml merges into them.
        /// </summary>
        private bool generateModelTests()
        {
            FileInfo fileInfo = new FileInfo(modelTestOutputFilename);
            if (fileInfo.Exists)
            {
                fileInfo.Delete();
            }

            if (StorageType == StorageType.SVN)
                prepareWorkingDirectories(1);
            testsDurationTimeSpanDictionary = new Dictionary<string, TimeSpan>();
            // Results and durations of every test file are merged under one entry named after the
            // project.
            foreach (String testFile in testFiles)
            {
                if (StorageType == StorageType.SVN)
                {


                    // In SVN mode the relative test path is resolved against the checkout of the
                    // original revision rather than the local project folder.
                    if (!generateModelTestResultXml(actOryginalDict + "\\" + testFile, modelTestOutputFilename))
                        return false;

                    if (!processModelTestResultXml(modelTestOutputFilename))
                        return false;
                }
                else
                {
                    if (!generateModelTestResultXml(actProjectPath + testFile, modelTestOutputFilename))
                        return false;

                    if (!processModelTestResultXml(modelTestOutputFilename))
                        return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Przygotowuje katalogi robocze z oryginalnym kodem i kopią do testowania mutantów
        /// </summary>
        /// <param name="revNoOryginal"></param>
        void prepareWorkingDirectories(int revNoOryginal)
        {

            String projectName;
            // The folder name is the last segment of the relative project path without its
            // trailing slash, e.g. Trunk/rozwiazania/ gives rozwiazania; a relative path of two
            // characters or fewer falls back to the last segment of the server location. This
            // local variable hides the projectName field, which stays unchanged.
            if (serverRelativeProjectPath.Length > 2)
                projectName = serverRelativeProjectPath.Replace("/", "\\").Remove(serverRelativeProjectPath.Length - 1);
            else
                projectName = svnServerLocation.Replace("/", "\\");

            projectName = projectName.Substring(projectName.LastIndexOf("\\") + 1);


            // Both folders live under roots taken from MutationManager and are remembered in
            // actTargetDict and actOryginalDict for the later mutant and baseline runs.
            String target = Path.Combine(MutationManager.MutationManager.Me.RepositoryWorkingCopyTest, projectName);
            String orygTarget = Path.Combine(MutationManager.MutationManager.Me.OriginalCodePathTest, projectName);


            actTargetDict = target;
            actOryginalDict = orygTarget;



            // Any folder left from an earlier run is deleted so each tree starts from an empty
            // directory.
            if (Directory.Exists(target))
            {
                Utilities.DeleteDirectory(target);
            }
            Directory.CreateDirectory(target);
            if (Directory.Exists(orygTarget))
            {
                Utilities.DeleteDirectory(actOryginalDict);
            }
            Directory.CreateDirectory(orygTarget);


            // Only the original folder is checked out from the server; the working copy is a local
            // copy of it, which updateWorkingDirectoryRevision later moves to each mutant revision
            // in place.
            svnLib.Repository.RepositoryManager.instance().checkout(svnServerLocation + "/" + serverRelativeProjectPath, orygTarget, revNoOryginal.ToString());
            MutationTool.MutationManager.IOManager.Instance.SetFilesAttributes(new DirectoryInfo(orygTarget));
            MutationTool.MutationManager.Utilites.IOUtilities.copyDirectory(orygTarget, target);
            MutationTool.MutationManager.IOManager.Instance.SetFilesAttributes(new DirectoryInfo(target));

        }

        /// <summary>
        /// Updates the working copy in actTargetDict, so prepareWorkingDirectories must have run
        /// first; it then pauses a fixed three seconds before resetting file attributes.
        /// </summary>
        void updateWorkingDirectoryRevision(int revNo)
        {


            String target = actTargetDict;

            svnLib.Repository.RepositoryManager.instance().update(target, revNo.ToString());
            System.Threading.Thread.Sleep(3000);

            MutationTool.MutationManager.IOManager.Instance.SetFilesAttributes(new DirectoryInfo(target));
        }


        /// <summary>
        /// Recreates the folder empty and returns true; on any failure it waits three seconds and
        /// returns false.
        /// </summary>
        bool tryDeleteDirectory(String target)
        {
            try
            {


                if (Directory.Exists(target))
                {
                    Utilities.DeleteDirectory(target);
                }

                Directory.CreateDirectory(target);
                return true;
            }
            catch (Exception)
            {
                System.Threading.Thread.Sleep(3000);
                return false;
            }
        }

        /// <summary>
        /// Parses the shared model result file under the project's name; a parse yielding no tests
        /// raises TestsExecutionException, which passes through generateModelTests to the caller of
        /// createAnalisysData. Only the count is checked, not the parser's return value.
        /// </summary>
        private bool processModelTestResultXml(string modelTestOutputFilename)
        {
            try
            {
                Dictionary<string, bool> testResDict = new Dictionary<string, bool>();
                tr.ProcessResultFile(projectName, modelTestOutputFilename, out testResDict);
                if (testResDict.Count == 0)
                {
                    throw new TestsExecutionException("Error while unit testng execution!\nCheck unit testin tool settings.");
                }

                Dictionary<string, TimeSpan> durations;
                tr.ProcessResultFileForTestsTimeSpan(modelTestOutputFilename, out durations);
                // Durations of several test files are merged by test name, a later file
                // overwriting an earlier value for the same test.
                foreach (var d in durations) testsDurationTimeSpanDictionary[d.Key] = d.Value;

                DiagnosticMutant dm = new DiagnosticMutant();
                dm.Name = projectName;
                // The baseline entry is keyed by a DiagnosticMutant carrying only the project
                // name; later test files append to it when the key is found, and a repeated test
                // name makes Add throw, which is logged and returned as false.
                if (totalDict.ContainsKey(dm))
                {
                    foreach (var f in testResDict)
                    {
                        totalDict[dm].Add(f.Key, f.Value);
                    }
                }
                else
                {
                    totalDict.Add(dm, testResDict);
                }


                // The project's entry holds the tests of every test file processed so far.
                AllTestsList = totalDict[dm].Keys.ToList<string>();
                return true;
            }
            catch (TestsExecutionException tEx)
            {
                throw tEx;
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Wraps a single tool run on one test file; an exception from the runner is logged and
        /// reported as false, the same as a failed run.
        /// </summary>
        private bool generateModelTestResultXml(string testFile, string modelTestOutputFilename)
        {
            try
            {
                if (tr.RunExternalTestToolForSolution(testFile, modelTestOutputFilename))
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Writes the durations and totalDict, wrapped in MutFileContentClass, to the given file
        /// with BinaryFormatter; totalCovDict and AllTestsList are not part of the saved data, and
        /// any failure is logged and returns false.
        /// </summary>
        internal bool SaveData(string fileName)
        {            
            
            try
            {
                using (FileStream sw = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter =
                        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    formatter.Serialize(sw, new MutFileContentClass(testsDurationTimeSpanDictionary, totalDict));
                    sw.Close();
                }

            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                return false;
            }
                
            return true;

        }
        #endregion




    }

}
