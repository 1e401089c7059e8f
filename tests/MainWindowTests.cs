/*
 * End-to-end xUnit tests of the main window and the manager it drives, on a copy of the sample
 * solution. One MainWindowRun fixture is shared by the class: it sets the target folder, loads
 * operators, creates the window, adds the solution, and deletes the folder at the end. Because the
 * tests share MutationManager.Me and the fixture's solution, each test resets in finally the
 * limits, flags and coverage it changed. Start is the usual path: it clears earlier mutant
 * folders, ticks the requested operators in the window's list, runs mutate on the test thread and
 * returns the newest session run's mutants. Private window members are reached through reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MutationTool.MutationManager;
using MutationTool.TreeAnalizer;
using MutationTool.Visualisation;
using MutationTool.Visualisation.Compare;
using Xunit;
using Settings = MutationTool.MutationManager.Properties.Settings;

/// <summary>
/// The main window with the sample solution added (as Add does) into a fresh target folder.
/// </summary>
public class MainWindowRun : IDisposable
{
    /// <summary>
    /// A GUID-named folder, so this class's copies and mutants do not mix with other runs and can
    /// be deleted whole.
    /// </summary>
    public string Target = Path.Combine(Path.GetTempPath(), "cream-mw-" + Guid.NewGuid().ToString("N"));
    public GenMutantsFrame Frame;
    public MutatedSolution Solution;

    /// <summary>
    /// TargetDirectory is set before addAction, so the copy of the sample lands in Target.
    /// </summary>
    public MainWindowRun()
    {
        MutationManager me = MutationManager.Me;
        me.TargetDirectory = Target;
        me.loadBuiltInOperators();
        Frame = new GenMutantsFrame();
        // Reading Handle creates the window's handle on this thread; Control.Invoke throws while
        // no handle exists, so logging through frame.Invoke would fail without this line.
        IntPtr handle = Frame.Handle;   // generation logs through frame.Invoke, run here on its thread
        me.frame = Frame;
        // Clearing the list makes the sample the only added object, so Last() returns it.
        me.MutatedObjectList.Clear();
        me.addAction(MainWindowTests.Sample("Sample.sln"));
        Solution = (MutatedSolution)me.MutatedObjectList.Last();
    }

    /// <summary>
    /// Removes the solution and detaches the window from the manager before disposing it, then
    /// deletes every copy and mutant below Target.
    /// </summary>
    public void Dispose()
    {
        MutationManager.Me.MutatedObjectList.Remove(Solution);
        MutationManager.Me.frame = null;
        Frame.Dispose();
        Directory.Delete(Target, true);
    }
}

public class MainWindowTests : IClassFixture<MainWindowRun>
{
    MainWindowRun run;
    MutationManager me = MutationManager.Me;
    MutatedFile calc;

    /// <summary>
    /// xUnit builds a new instance for every test, so TargetDirectory is reset to the fixture's
    /// folder before each one, whatever an earlier test set.
    /// </summary>
    public MainWindowTests(MainWindowRun run)
    {
        this.run = run;
        me.TargetDirectory = run.Target;
        calc = run.Solution.ListFiles().First(f => f.Name == "Calculator.cs");
    }

    /// <summary>
    /// The same upward search as in the core tests; it is public so the fixture can use it.
    /// </summary>
    public static string Sample(string relative)
    {
        DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "SampleSolution")))
            dir = dir.Parent;
        return Path.Combine(dir.FullName, "SampleSolution", relative);
    }

    /// <summary>
    /// Public is included so this helper can also read the frame's public fields.
    /// </summary>
    static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
    }

    /// <summary>Start with the given standard operators checked (the thread's work, run here).</summary>
    List<DiagnosticMutant> Start(params string[] operators)
    {
        // Deleting earlier Sample_* folders ensures the later directory listings and counts see
        // only this run's mutants.
        foreach (string dir in Directory.GetDirectories(me.MutatedCodePath, "Sample_*"))
            Directory.Delete(dir, true);
        // Drops any object added by another test, so mutate works on the fixture's solution alone.
        me.MutatedObjectList.RemoveAll(o => o != run.Solution);
        CheckedListBox standard = Field<CheckedListBox>(run.Frame, "standardOpers");
        // Every item is set, so operators not named here are unticked as well as the named ones
        // ticked.
        for (int i = 0; i < standard.Items.Count; i++)
            standard.SetItemChecked(i, operators.Contains(standard.Items[i]));
        // Cleared so that the Error check sees only this run's log.
        run.Frame.logBox.Clear();
        me.mutate();
        Assert.DoesNotContain("Error", run.Frame.logBox.Text);
        // mutate adds a run to the session, so the newest run holds exactly the mutants just made.
        return me.Session.Runs.Last().Mutants;
    }

    /// <summary>
    /// Matches on the file name alone, ignoring the folder it is in.
    /// </summary>
    static int Of(List<DiagnosticMutant> mutants, string file)
    {
        return mutants.Count(m => Path.GetFileName(m.FileName) == file);
    }

    [Fact]
    public void SettingsAreKeptAcrossRestartsAndTheOthersKeepTheirDefaults()
    {
        // a user who has saved nothing yet (<local data>/<company>/<program>_<evidence>/user.config)
        foreach (string company in Directory.GetDirectories(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)))
            foreach (string program in Directory.GetDirectories(company, "MutationTool.Tests_*"))
                Directory.Delete(program, true);
        // With the saved user.config folders deleted, Reload starts from the default values.
        Settings.Default.Reload();
        // what OK of Options > Settings stores
        me.SourceDirectory = "/src/samples";
        me.TargetDirectory = run.Target;
        me.DefaultRepositoryPath = "/repos/main";

        // Reload reads back only what was saved, so the assertion passes only if each setter
        // stored its value.
        Settings.Default.Reload();   // the next start

        Assert.Equal(new object[] { "/src/samples", run.Target, "/repos/main" },
            new object[] { me.SourceDirectory, me.TargetDirectory, me.DefaultRepositoryPath });
        foreach (string name in new[] { "MutationToolPath", "DevenvPath", "SVNExecFilePath" })
            Assert.Equal(Settings.Default.Properties[name].DefaultValue, Settings.Default[name]);
    }

    [Fact]
    public void StartWritesEachMutantWithinTheLimitsSetAfterAdd()
    {
        try
        {
            // the main window's limit for each file, set after Add
            me.MutantsLimitForEachFileFlag = true;
            me.MutantsLimitForEachFileMaxNumber = 2;
            List<DiagnosticMutant> mutants = Start("ROR");
            // Calculator.cs yields exactly two ROR mutants, so it has at least two places for ROR,
            // and the per-file cap of 2 holds.
            Assert.Equal(2, Of(mutants, "Calculator.cs"));
            Assert.All(mutants.GroupBy(m => m.FileName), g => Assert.True(g.Count() <= 2));

            me.MutantsLimitForEachFileFlag = false;
            // The per-file cap is switched off first, so only the overall cap of 3 limits this
            // run.
            me.MutantsLimitGeneralFlag = true;
            me.MutantsLimitGeneralMaxNumber = 3;
            mutants = Start("ROR");
            Assert.Equal(3, mutants.Count);
            // Folders are named solution, operator and a number counting from 1.
            Assert.Equal(new[] { "Sample_ROR_1", "Sample_ROR_2", "Sample_ROR_3" },
                Directory.GetDirectories(me.MutatedCodePath, "Sample_*").Select(Path.GetFileName).OrderBy(n => n));
            string folder = Path.Combine(me.MutatedCodePath, "Sample_ROR_1");
            // readme.txt begins with "Original: " and the original's path, followed by "Mutant: "
            // and the mutated copy's path.
            string[] readme = File.ReadAllLines(Path.Combine(folder, "readme.txt"));
            Assert.Equal("Original: " + mutants[0].FileName, readme[0]);
            Assert.Contains("<Name>ROR</Name>", File.ReadAllText(Path.Combine(folder, "mutant.mutInfo")));
            string mutated = readme[1].Substring("Mutant: ".Length);
            Assert.StartsWith(folder, mutated);
            // The mutated copy lies inside its own folder and differs in text from the original.
            Assert.NotEqual(File.ReadAllText(mutants[0].FileName), File.ReadAllText(mutated));
        }
        finally
        {
            // Reset so that later tests are not limited.
            me.MutantsLimitForEachFileFlag = false;
            me.MutantsLimitGeneralFlag = false;
        }
    }

    [Fact]
    public void FilesAndLimitsChosenInTheAdvancedOptionsAreHonoured()
    {
        try
        {
            me.MutantsLimitForEachFileFlag = true;
            me.MutantsLimitForEachFileMaxNumber = 4;
            // The frame is only disposed, never confirmed, so these choices must reach the file as
            // the controls change.
            using (OptionsFrame options = new OptionsFrame())
            {
                CheckedListBox files = Field<CheckedListBox>(options, "filesList");
                files.SelectedIndex = files.Items.IndexOf(calc.relatedPath);
                Field<CheckBox>(options, "maxMutCheck").Checked = true;
                // Selecting the file first makes maxMutCheck and maxMutNum apply to Calculator.cs.
                Field<NumericUpDown>(options, "maxMutNum").Value = 1;
            }
            List<DiagnosticMutant> mutants = Start("ROR");
            // The file's own limit of 1 wins over the overall per-file limit of 4.
            Assert.Equal(1, Of(mutants, "Calculator.cs"));
            Assert.All(mutants.GroupBy(m => m.FileName), g => Assert.True(g.Count() <= 4));

            using (OptionsFrame options = new OptionsFrame())
            {
                CheckedListBox files = Field<CheckedListBox>(options, "filesList");
                // Unticking the file stops it being mutated, so the next Start makes no mutant of
                // it.
                files.SetItemChecked(files.Items.IndexOf(calc.relatedPath), false);
            }
            Assert.Equal(0, Of(Start("ROR"), "Calculator.cs"));
        }
        finally
        {
            // Mutable and the file's own limit are restored, because the shared fixture keeps calc
            // for the later tests.
            calc.Mutable = true;
            calc.LimitForCurrentFileFlag = false;
            me.MutantsLimitForEachFileFlag = false;
        }
    }

    [Fact]
    public void CompilationLogsACompilingMutantAliveAndABrokenOneDead()
    {
        string tests = run.Solution.ListFiles().First(f => f.Name == "CalculatorTests.cs").Path;
        string text = File.ReadAllText(tests);
        try
        {
            // With CompilationFlag set, each mutant is compiled and logged as ALIVE or DEAD.
            me.CompilationFlag = true;
            me.MutantsLimitGeneralFlag = true;
            me.MutantsLimitGeneralMaxNumber = 1;
            Assert.True(Start("ROR").Single().IsAlive);
            Assert.Contains("ROR_1 is ALIVE", run.Frame.logBox.Text);

            // The undefined name breaks the compile of the test project, so the same single ROR
            // mutant is now reported dead.
            File.WriteAllText(tests, text + "\nclass Broken { int x = undefinedName; }\n");
            Assert.False(Start("ROR").Single().IsAlive);
            Assert.Contains("ROR_1 is DEAD", run.Frame.logBox.Text);
        }
        finally
        {
            // Restored in finally, since every later test builds from this copy.
            File.WriteAllText(tests, text);
            me.CompilationFlag = false;
            me.MutantsLimitGeneralFlag = false;
        }
    }

    static List<string> Listed(NewCompareFrame frame)
    {
        return Field<ListView>(frame, "listViewMutants").Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
    }

    [Fact]
    public void ShowListsTheMutantsOfTheCurrentSessionOrOfAllBesideTheOriginal()
    {
        try
        {
            me.MutantsLimitGeneralFlag = true;
            me.MutantsLimitGeneralMaxNumber = 2;
            // Clearing the runs stands for a fresh start, so the next Start is the session's first
            // run.
            me.Session.Runs.Clear();   // a fresh start of the program
            Start("AOR");
            List<string> earlier = Directory.GetDirectories(me.MutatedCodePath, "Sample_*").ToList();
            // The run is removed but its folders stay, so these AOR mutants look as if an earlier
            // session made them.
            me.Session.Runs.RemoveAt(me.Session.Runs.Count - 1);   // as if made in an earlier session
            // Start deletes every Sample_* folder, so the AOR folders are kept under Target during
            // the ROR run and moved back afterwards.
            foreach (string dir in earlier)
                Directory.Move(dir, Path.Combine(run.Target, Path.GetFileName(dir)));
            List<DiagnosticMutant> ror = Start("ROR");
            foreach (string dir in earlier)
                Directory.Move(Path.Combine(run.Target, Path.GetFileName(dir)), dir);

            // Passing true lists only the current session's mutants; passing false lists every
            // mutant folder.
            using (NewCompareFrame current = new NewCompareFrame(true))
            using (NewCompareFrame all = new NewCompareFrame(false))
            {
                Assert.True(current.DataLoaded);
                Assert.Equal(new[] { "Sample_ROR_1", "Sample_ROR_2" }, Listed(current));
                Assert.Equal(new[] { "Sample_AOR_1", "Sample_AOR_2", "Sample_ROR_1", "Sample_ROR_2" }, Listed(all));
                // the first mutant is shown: its changed line marked in the original
                current.Show();
                // StartLine is 1-based and the list's rows are 0-based, hence the minus one.
                ListViewItem changed = Field<ListView>(current, "listViewOriginal").Items[ror[0].StartLine - 1];
                Assert.Equal(System.Drawing.Color.LightSalmon, changed.BackColor);
                // Sub-item 1 holds the source text, and the marked line still shows the original
                // "a > b".
                Assert.Contains("a > b", changed.SubItems[1].Text);
            }
        }
        finally
        {
            me.MutantsLimitGeneralFlag = false;
        }
    }

    [Fact]
    public void ClosingWithAutomaticStatisticsWritesTheSessionCsvToTheTarget()
    {
        try
        {
            me.MutantsLimitGeneralFlag = true;
            me.MutantsLimitGeneralMaxNumber = 1;
            DiagnosticMutant mutant = Start("ROR").Single();
            me.GenerateAutomaticStatistics = true;
            // The closed handler is invoked directly, so the fixture's window stays open for the
            // other tests.
            typeof(GenMutantsFrame).GetMethod("GenMutantsFrame_FormClosed", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(run.Frame, new object[] { run.Frame, new FormClosedEventArgs(CloseReason.UserClosing) });

            // Single requires exactly one statistics file; it is deleted so that later runs find
            // only their own.
            string csv = Directory.GetFiles(me.TargetDirectory, "statistics*.csv").Single();
            string[] lines = File.ReadAllLines(csv);
            File.Delete(csv);
            Assert.Equal("Session;runs:;" + me.Session.Runs.Count, lines[0]);
            Assert.Contains("Mutants generated:;1", lines);
            // A row is mutant name and number, then file, namespace, class, and the method
            // signature beginning with Max(.
            Assert.Contains(lines, l => l.StartsWith("ROR1;" + mutant.FileName + ";SampleLib;Calculator;Max("));
        }
        finally
        {
            me.GenerateAutomaticStatistics = false;
            me.MutantsLimitGeneralFlag = false;
        }
    }

    [Fact]
    public void ClassHierarchiesLinkEachClassToItsBase()
    {
        // what Class hierarchies shows for the selected project
        InheritanceStructure hierarchy = run.Solution.projects[0].ClassHierarchies;
        // Names are sorted, so the order of the list is not part of the check.
        Assert.Equal(new[] { "Calculator", "Dispatcher", "Drawing", "Numbers", "Shape" },
            hierarchy.TopLevelClasses.Select(n => n.NodeType.Name).OrderBy(n => n));
        Assert.Equal(new[] { "Square", "Triangle" }, hierarchy.findNodeByName("Shape").ChildrenNodes.Select(n => n.NodeType.Name));
        Assert.Equal("Shape", hierarchy.findNodeByName("Triangle").ParentNodes.Single().NodeType.Name);
    }

    /// <summary>
    /// Calculator.cs recorded at another root: line 7 (Add) not run, lines 12-14 (Max) run.
    /// </summary>
    string Coverage(string extension)
    {
        // Each format names Calculator.cs under a root other than the copy, so the file must be
        // matched by its path inside the solution.
        string file = Path.Combine(run.Target, "run" + extension);
        switch (extension)
        {
            case ".txt":
                File.WriteAllText(file, "# file;line;visits\nC:\\build\\Sample\\SampleLib\\Calculator.cs;7;0\n" +
                    "C:\\build\\Sample\\SampleLib\\Calculator.cs;12;3\nC:\\build\\Sample\\SampleLib\\Calculator.cs;13;1\n" +
                    "C:\\build\\Sample\\SampleLib\\Calculator.cs;14;2\n");
                break;
            case ".xml":
                // Each seqpnt gives a line (l) and a visit count (vc), and doc points to the
                // documents entry that holds the file's URL.
                File.WriteAllText(file, "<coverage><module><method><seqpnt l=\"7\" vc=\"0\" doc=\"1\" /></method>" +
                    "<method><seqpnt l=\"12\" vc=\"3\" doc=\"1\" /><seqpnt l=\"13\" vc=\"1\" doc=\"1\" /><seqpnt l=\"14\" vc=\"2\" doc=\"1\" /></method></module>" +
                    "<documents><doc id=\"1\" url=\"/home/dev/Sample/SampleLib/Calculator.cs\" /></documents></coverage>");
                break;
            default:
                File.WriteAllText(file, "<CoverageDS><SourceFileNames><SourceFileID>1</SourceFileID><SourceFileName>C:\\build\\Sample\\SampleLib\\Calculator.cs</SourceFileName></SourceFileNames>" +
                    "<Lines><LnStart>7</LnStart><ColStart>13</ColStart><LnEnd>7</LnEnd><ColEnd>26</ColEnd><Coverage>2</Coverage><SourceFileID>1</SourceFileID></Lines>" +
                    "<Lines><LnStart>12</LnStart><ColStart>13</ColStart><LnEnd>14</LnEnd><ColEnd>22</ColEnd><Coverage>0</Coverage><SourceFileID>1</SourceFileID></Lines></CoverageDS>");
                break;
        }
        return file;
    }

    [Theory]
    [InlineData(".txt")]
    [InlineData(".xml")]
    [InlineData(".coverage")]
    public void AssignedCoverageFileTellsTheCoveredLines(string extension)
    {
        try
        {
            // Assigning the path loads the file; the finally block clears it so later tests see no
            // coverage.
            run.Solution.CoverageFilePath = Coverage(extension);   // what Assign coverage file does
            Assert.True(run.Solution.HasCorrectCovFile);
            Assert.True(calc.HasCoverageFile);
            Assert.True(calc.isLineCoveredByTests(12, 14));
            Assert.True(calc.isLineCoveredByTests(6, 12));
            Assert.False(calc.isLineCoveredByTests(7, 7));
            // a line the file says nothing about (the answer to "treat undefined lines as covered")
            Assert.False(calc.isLineCoveredByTests(3, 3));
            calc.TreatUnknownCovLinesAsCov = true;
            Assert.True(calc.isLineCoveredByTests(3, 3));
        }
        finally
        {
            calc.TreatUnknownCovLinesAsCov = false;
            run.Solution.CoverageFilePath = "";
        }
    }

    [Fact]
    public void MutateOnlyCoveredCodeGeneratesExactlyTheMutantsOnCoveredLines()
    {
        // A mutant is identified by name and line range, so the two runs can be compared without
        // their paths or times.
        Func<DiagnosticMutant, string> key = m => m.Name + " " + m.StartLine + "-" + m.EndLine;
        try
        {
            run.Solution.CoverageFilePath = Coverage(".txt");
            List<DiagnosticMutant> every = Start("AOR", "ROR", "UOI").Where(m => m.FileName == calc.Path).ToList();
            run.Solution.MutateOnlyCoveredCode = true;   // as Assign coverage file does (the box shows ticked)
            List<DiagnosticMutant> covered = Start("AOR", "ROR", "UOI").Where(m => m.FileName == calc.Path).ToList();

            // Checks that the full run has uncovered mutants, so the comparison below can fail if
            // they are not left out.
            Assert.Contains(every, m => !m.IsCovered);
            // The covered-only run must give the covered mutants of the full run in the same
            // order, names included.
            Assert.Equal(every.Where(m => m.IsCovered).Select(key), covered.Select(key));
        }
        finally
        {
            run.Solution.MutateOnlyCoveredCode = false;
            run.Solution.CoverageFilePath = "";
        }
    }

    [Fact]
    public void AnUncoveredMutantIsSkippedAndTheCoveredOnesAfterItAreStillMade()
    {
        string file = Path.Combine(run.Target, "Ranges.cs");
        File.WriteAllText(file, "namespace N {\n public class Ranges {\n  public bool Low(int x) { return x < 0; }\n" +
            "  public bool High(int x) { return x > 9; }\n }\n}\n");
        MutatedFile ranges = new MutatedFile(new FileInfo(file), "Ranges.cs", new MutatedProject());
        ranges.HasCoverageFile = true;
        ranges.LineNotCoverage = new List<Coverage> { new Coverage(3, 0) };
        ranges.LineCoverage = new List<Coverage> { new Coverage(4, 0) };
        ranges.MutateOnlyCoveredFile = true;
        // Adds a run for apply to record its mutants in, since it is called here without mutate.
        me.Session.Runs.Add(new DiagnosticRun());

        me.getStandardOperatorByName("ROR").apply(ranges);

        List<DiagnosticMutant> made = me.Session.Runs.Last().Mutants;
        Assert.Equal(5, made.Count);
        Assert.All(made, m => Assert.True(m.IsCovered));
        string first = File.ReadAllText(Path.Combine(me.MutatedCodePath, "Ranges_ROR1.cs"));
        Assert.Contains("return x < 0;", first);
        Assert.DoesNotContain("return x > 9;", first);
    }

    /// <summary>
    /// The leaf animation of Start changes the picture on the window's thread only, and ends
    /// quietly when the window is closed while generation still runs.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheAnimationTouchesTheWindowOnlyOnItsThread(bool closeDuringGeneration)
    {
        bool check = Control.CheckForIllegalCrossThreadCalls;
        // When this flag is set, touching a control from a thread other than its own throws, and
        // that exception is caught into error.
        Control.CheckForIllegalCrossThreadCalls = true;
        Exception error = null;
        try
        {
            GenMutantsFrame frame = new GenMutantsFrame();
            frame.Show();
            Thread generation = new Thread(() => Thread.Sleep(1500));
            // The sleeping thread stands for generation; changePicture watches mainThread to know
            // when to stop.
            typeof(GenMutantsFrame).GetField("mainThread", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(frame, generation);
            generation.Start();
            Thread animation = new Thread(() => { try { frame.changePicture(); } catch (Exception e) { error = e; } });
            animation.Start();
            DateTime started = DateTime.Now;
            // Pumping messages here lets the animation's calls to the window run; Control.Invoke
            // blocks until the window's thread handles them.
            while (animation.IsAlive)
            {
                Application.DoEvents();
                if (closeDuringGeneration && !frame.IsDisposed && DateTime.Now - started > TimeSpan.FromMilliseconds(700))
                    frame.Dispose();
            }
            frame.Dispose();
        }
        finally
        {
            Control.CheckForIllegalCrossThreadCalls = check;
        }
        // Checked after the flag is restored, so a failure does not leave the flag set for later
        // tests.
        Assert.Null(error);
    }

    /// <summary>Add of several files where a later one is no solution or fails lists the ones added, in step with the manager's list.</summary>
    [Fact]
    public void AddWhereALaterSolutionFailsListsTheSolutionsAdded()
    {
        int before = me.MutatedObjectList.Count;
        using (GenMutantsFrame frame = new GenMutantsFrame())
        using (System.Windows.Forms.Timer ok = new System.Windows.Forms.Timer { Interval = 200 })
        {
            // the error message of the failed load is answered with OK
            ok.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList()) f.Close(); };
            ok.Start();
            // The three inputs are the sample solution, a text file that is no solution and a
            // solution that does not exist.
            System.ComponentModel.DoWorkEventArgs work = new System.ComponentModel.DoWorkEventArgs(new[] { Sample("Sample.sln"), Path.Combine(run.Target, "notes.txt"), Path.Combine(run.Target, "Missing.sln") });
            // The background worker's handlers are called directly on this thread, with the result
            // of DoWork passed on to the completed handler.
            typeof(GenMutantsFrame).GetMethod("backgroundWorkerLoadProject_DoWork", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frame, new object[] { null, work });
            typeof(GenMutantsFrame).GetMethod("backgroundWorkerLoadProject_RunWorkerCompleted", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(frame, new object[] { null, new System.ComponentModel.RunWorkerCompletedEventArgs(work.Result, null, false) });

            List<MutatedObject> added = me.MutatedObjectList.Skip(before).ToList();
            // The added objects are removed before asserting, so a failing assertion still leaves
            // the shared list as it was.
            me.MutatedObjectList.RemoveRange(before, added.Count);
            Assert.Single(added);
            // The window's list shows only the solution that was actually added, in step with the
            // manager's list.
            Assert.Equal(new[] { Sample("Sample.sln") }, Field<ListBox>(frame, "files").Items.Cast<string>());
        }
    }
}
