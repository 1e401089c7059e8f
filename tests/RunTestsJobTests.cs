using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using MutationTool.Hypothesis;
using MutationTool.MutationManager;
using MutationTool.Visualisation;
using Xunit;

/// <summary>
/// The sample solution, built and added, with the ROR mutants of Calculator.cs written and
/// compiled as Start does with Compilation on: Max's "a > b" becomes ==, >=, !=, <, <= (ROR_1..5).
/// </summary>
public class SampleMutants : IDisposable
{
    public string Target = Path.Combine(Path.GetTempPath(), "cream-runtests-" + Guid.NewGuid().ToString("N"));
    public string Sln, TestDll, Mutants;
    public string[] Tests;

    public SampleMutants()
    {
        DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "SampleSolution")))
            dir = dir.Parent;
        string source = Path.Combine(dir.FullName, "SampleSolution");
        using (Process build = Process.Start(new ProcessStartInfo("xbuild", "/nologo /v:quiet \"" + Path.Combine(source, "Sample.sln") + "\"") { UseShellExecute = false }))
        {
            build.WaitForExit();
            Assert.Equal(0, build.ExitCode);
        }
        Tests = Directory.GetFiles(Path.Combine(source, "SampleLib.Tests"), "*.cs")
            .SelectMany(f => Regex.Matches(File.ReadAllText(f), @"\[Test\]\s*public void (\w+)").Cast<Match>())
            .Select(m => m.Groups[1].Value).OrderBy(n => n).ToArray();

        MutationManager me = MutationManager.Me;
        me.TargetDirectory = Target;
        me.CompilationFlag = true;
        me.loadBuiltInOperators();
        me.loadTestingTools();
        me.frame = new GenMutantsFrame();
        IntPtr handle = me.frame.Handle;   // apply logs through frame.Invoke, run here on its thread
        Mutants = me.MutatedCodePath;
        me.addAction(Path.Combine(source, "Sample.sln"));
        MutatedSolution ms = (MutatedSolution)me.MutatedObjectList.Last();
        Sln = ms.Path;
        TestDll = Path.Combine(Path.GetDirectoryName(Sln), "SampleLib.Tests", "bin", "Debug", "SampleLib.Tests.dll");
        foreach (MutatedFile f in ms.ListFiles())
            f.Mutable = f.Name == "Calculator.cs";
        me.Session.Runs.Add(new DiagnosticRun());
        try
        {
            me.getStandardOperatorByName("ROR").apply(ms);
        }
        finally
        {
            me.CompilationFlag = false;
            me.MutatedObjectList.Remove(ms);
            me.frame.Dispose();
            me.frame = null;
        }
    }

    public void Dispose()
    {
        Directory.Delete(Target, true);
    }
}

public class RunTestsJobTests : IClassFixture<SampleMutants>
{
    SampleMutants sample;

    public RunTestsJobTests(SampleMutants sample)
    {
        this.sample = sample;
    }

    /// <summary>
    /// What PageSetUp's Generate and Save do with what the project page gathered.
    /// </summary>
    MutFileContentClass RunAndSave(TestingDataPreparer tdp)
    {
        // the tools are built beside the tests; the setting is not saved
        var settings = MutationTool.MutationManager.Properties.Settings.Default;
        string toolPath = settings.MutationToolPath;
        settings.MutationToolPath = AppDomain.CurrentDomain.BaseDirectory;
        // no test here hangs; a loaded machine must not turn a slow run into a mutant in error
        foreach (MutationTool.TestRunner.TestRunner runner in MutationManager.Me.TestRunnerList)
            runner.delay = 60;
        try
        {
            Assert.True(tdp.checkPathForTestingTool());
            tdp.clearResult();
            tdp.createAnalisysData(new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true });
        }
        finally
        {
            settings.MutationToolPath = toolPath;
        }
        string mut = Path.Combine(sample.Target, tdp.TestingTool + tdp.StorageType + ".mut");
        Assert.True(tdp.SaveData(mut));
        using (FileStream stream = File.OpenRead(mut))
            return (MutFileContentClass)new BinaryFormatter().Deserialize(stream);
    }

    static string Short(KeyValuePair<string, bool> test)
    {
        return test.Key.Substring(test.Key.LastIndexOf('.') + 1) + " " + test.Value;
    }

    [Theory]
    [InlineData("NUNIT")]
    [InlineData("MSTEST")]
    public void EachToolRunsTheTestsOnTheOriginalAndOnEveryMutant(string tool)
    {
        // what the local project page gathers
        TestingDataPreparer tdp = new TestingDataPreparer();
        tdp.ActProjectSlnPath = sample.Sln;
        tdp.MutantsDirectory = sample.Mutants;
        tdp.TestFiles.Add(sample.TestDll);
        tdp.TestingTool = tool;
        MutFileContentClass saved = RunAndSave(tdp);

        string errors = Path.Combine(sample.Mutants, "mutantsWithError.txt");
        Assert.Equal("", File.Exists(errors) ? File.ReadAllText(errors) : "");
        // the original first, with every test passing; then each mutant with only the tests
        // whose result differs: ROR_2 (a >= b) is alive, the others are killed by MaxTakesTheLarger
        Assert.Equal("Sample.sln", saved.totalDict.Keys.First().Name);
        Assert.Equal(sample.Tests.Select(t => t + " True"), saved.totalDict.Values.First().Select(Short).OrderBy(t => t));
        Assert.Equal(new[] { "ROR1 MaxTakesTheLarger False", "ROR2", "ROR3 MaxTakesTheLarger False", "ROR4 MaxTakesTheLarger False", "ROR5 MaxTakesTheLarger False" },
            saved.totalDict.Skip(1).Select(m => (m.Key.Name + m.Key.Number + " " + string.Join(" ", m.Value.Select(Short))).Trim()).OrderBy(m => m));
        Assert.Equal(sample.Tests, saved.testsDurationTimeSpanDictionary.Keys.Select(k => k.Substring(k.LastIndexOf('.') + 1)).OrderBy(t => t));
    }

    // Two test files: the list of all tests and the saved durations hold the tests of both.
    [Fact]
    public void TestsOfEveryTestFileAreKept()
    {
        // a second test file beside the sample's, with one passing test
        string dir = Path.GetDirectoryName(sample.TestDll), source = Path.Combine(sample.Target, "ExtraTests.cs");
        File.WriteAllText(source, "namespace Extra { [NUnit.Framework.TestFixture] public class ExtraTests { [NUnit.Framework.Test] public void Passes() { } } }");
        Run("mcs", "-t:library", "-r:" + Path.Combine(dir, "nunit.framework.dll"), "-out:" + Path.Combine(dir, "Extra.Tests.dll"), source);
        TestingDataPreparer tdp = new TestingDataPreparer();
        tdp.ActProjectSlnPath = sample.Sln;
        tdp.MutantsDirectory = sample.Mutants;
        tdp.TestFiles.Add(sample.TestDll);
        tdp.TestFiles.Add(Path.Combine(dir, "Extra.Tests.dll"));
        tdp.TestingTool = "NUNIT";
        tdp.HasSelectedMutantsLocal = true;   // no mutant chosen: the original only
        tdp.SelectedMutantsLocal = new Dictionary<string, string>();
        MutFileContentClass saved = RunAndSave(tdp);

        string[] all = sample.Tests.Concat(new[] { "Passes" }).OrderBy(t => t).ToArray();
        Assert.Equal(all, tdp.AllTestsList.Select(k => k.Substring(k.LastIndexOf('.') + 1)).OrderBy(t => t));
        Assert.Equal(all, saved.testsDurationTimeSpanDictionary.Keys.Select(k => k.Substring(k.LastIndexOf('.') + 1)).OrderBy(t => t));
    }

    static void Run(string program, params string[] args)
    {
        using (Process p = Process.Start(new ProcessStartInfo(program, string.Join(" ", args.Select(a => "\"" + a + "\""))) { UseShellExecute = false, RedirectStandardOutput = true }))
        {
            p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
        }
    }

    [Fact]
    public void MutantsInARepositoryAreTestedRevisionByRevision()
    {
        // the built sample imported as r1 of a file:// repository and loaded as Add from repository
        // leaves it: checked out under OriginalCodePath, copied to the working copy
        MutationManager me = MutationManager.Me;
        string tmp = Path.Combine(sample.Target, "svn"), url = "file://" + Path.Combine(tmp, "repo") + "/Sample";
        Directory.CreateDirectory(tmp);
        Run("/usr/bin/svnadmin", "create", Path.Combine(tmp, "repo"));
        Run("/usr/bin/svn", "import", "-q", "-m", "original", Path.GetDirectoryName(sample.Sln), url);
        me.TargetDirectory = Path.Combine(tmp, "CREAM");
        string original = Path.Combine(me.OriginalCodePath, "Sample");
        Run("/usr/bin/svn", "checkout", "-q", "-r", "1", url, original);
        MutationTool.MutationManager.Utilites.IOUtilities.copyDirectory(original, Path.Combine(me.RepositoryWorkingCopy, "Sample"));
        me.addAction(Path.Combine(original, "Sample.sln"), url + "/", 1, url);
        MutatedSolution ms = (MutatedSolution)me.MutatedObjectList.Last();
        foreach (MutatedFile f in ms.ListFiles())
            f.Mutable = f.Name == "Calculator.cs";
        // two mutants, committed as r2 and r3: ROR_1 (a == b) and ROR_2 (a >= b)
        me.frame = new GenMutantsFrame();
        IntPtr handle = me.frame.Handle;
        me.CompilationFlag = me.MutantsLimitGeneralFlag = true;
        me.MutantsLimitGeneralMaxNumber = 2;
        me.Session.Runs.Add(new DiagnosticRun());
        try
        {
            me.getStandardOperatorByName("ROR").apply(ms);
        }
        finally
        {
            me.CompilationFlag = me.MutantsLimitGeneralFlag = false;
            me.MutatedObjectList.Remove(ms);
            me.frame.Dispose();
            me.frame = null;
        }

        // what the svn project page gathers: the repository, Sample.sln and the test dll chosen in
        // the repository browser at revision 1, joined to the working copy
        TestingDataPreparer tdp = new TestingDataPreparer();
        tdp.StorageType = StorageType.SVN;
        tdp.SvnServerLocation = url;
        string sln = (me.RepositoryWorkingCopy + '\\' + "Sample.sln").Replace('/', '\\');
        tdp.ActProjectSlnPath = sln;
        tdp.MutantsDirectory = me.RepositoryWorkingCopy;
        tdp.ServerRelativeProjectSlnPath = sln.Remove(0, me.RepositoryWorkingCopy.Length);
        tdp.TestFiles.Add((me.RepositoryWorkingCopy + '\\' + "SampleLib.Tests/bin/Debug/" + "SampleLib.Tests.dll").Replace('/', '\\'));
        tdp.TestingTool = "NUNIT";
        MutFileContentClass saved = RunAndSave(tdp);
        Assert.Equal("Sample.sln", saved.totalDict.Keys.First().Name);
        Assert.Equal(sample.Tests.Select(t => t + " True"), saved.totalDict.Values.First().Select(Short).OrderBy(t => t));
        Assert.Equal(new[] { "ROR1 MaxTakesTheLarger False", "ROR2" },
            saved.totalDict.Skip(1).Select(m => (m.Key.Name + m.Key.Number + " " + string.Join(" ", m.Value.Select(Short))).Trim()).OrderBy(m => m));
    }
}
