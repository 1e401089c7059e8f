/*
 * Checks how the test runners read result files and how they drive the external test tools. Each
 * NUnit or TRX result file is turned into two dictionaries keyed by test name: pass/fail and run
 * time. Tests that did not run are left out of both. A missing or non-XML file makes
 * ProcessResultFile return false. The last test compiles real NUnit assemblies, points the shared
 * settings at the test output directory, and runs every TestingTool over them. It also checks that
 * a run that never ends is stopped. The thread culture and Settings.Default are shared state, so
 * they are restored in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using MutationTool.TestRunner;
using Xunit;

public class TestRunnerTests
{
    /// <summary>
    /// Path.GetTempFileName already creates an empty file, so this only overwrites it; each caller
    /// deletes the file afterwards.
    /// </summary>
    static string Write(string text)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, text);
        return file;
    }

    [Fact]
    public void NUnitXmlGivesExecutedTestsWithPassAndTime()
    {
        // The third test case has executed="False", so the assertions below expect it to appear in
        // neither dictionary.
        string file = Write(@"<test-results><test-suite type=""TestFixture"" name=""CalcTests"" executed=""True""><results>
  <test-case name=""S.CalcTests.Passes"" executed=""True"" result=""Success"" success=""True"" time=""0.250"" />
  <test-case name=""S.CalcTests.Fails"" executed=""True"" result=""Failure"" success=""False"" time=""1.500""><failure /></test-case>
  <test-case name=""S.CalcTests.Skipped"" executed=""False"" result=""Ignored"" />
</results></test-suite></test-results>");
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        // Under pl-PL, a culture-sensitive parse of "0.250" would fail or scale wrongly. The
        // expected 250 ms and 1500 ms show the time attribute is read as invariant seconds.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("pl-PL"); // decimal comma: times stay invariant
        try
        {
            var runner = new NUnitRunner();
            Dictionary<string, bool> passed;
            Assert.True(runner.ProcessResultFile("ROR1", file, out passed));
            Assert.Equal(new Dictionary<string, bool> { { "S.CalcTests.Passes", true }, { "S.CalcTests.Fails", false } }, passed);
            Dictionary<string, TimeSpan> times;
            runner.ProcessResultFileForTestsTimeSpan(file, out times);
            Assert.Equal(new Dictionary<string, TimeSpan> { { "S.CalcTests.Passes", TimeSpan.FromMilliseconds(250) }, { "S.CalcTests.Fails", TimeSpan.FromMilliseconds(1500) } }, times);
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
            File.Delete(file);
        }
    }

    [Fact]
    public void TrxGivesExecutedTestsWithPassAndDuration()
    {
        // A Timeout outcome is expected to count as a failure, while NotExecuted is dropped.
        // Durations use the hh:mm:ss.fffffff TimeSpan form, so "00:00:01.5000000" gives 1500 ms.
        string file = Write(@"<TestRun xmlns=""http://microsoft.com/schemas/VisualStudio/TeamTest/2010""><Results>
  <UnitTestResult testName=""Passes"" outcome=""Passed"" duration=""00:00:00.2500000"" />
  <UnitTestResult testName=""Fails"" outcome=""Failed"" duration=""00:00:01.5000000"" />
  <UnitTestResult testName=""Hangs"" outcome=""Timeout"" duration=""00:00:30"" />
  <UnitTestResult testName=""Skipped"" outcome=""NotExecuted"" duration=""00:00:00"" />
</Results></TestRun>");
        var runner = new MSTestRunner();
        Dictionary<string, bool> passed;
        Assert.True(runner.ProcessResultFile("ROR1", file, out passed));
        Assert.Equal(new Dictionary<string, bool> { { "Passes", true }, { "Fails", false }, { "Hangs", false } }, passed);
        Dictionary<string, TimeSpan> times;
        runner.ProcessResultFileForTestsTimeSpan(file, out times);
        Assert.Equal(TimeSpan.FromMilliseconds(1500), times["Fails"]);
        // Three timings: Passes, Fails and Hangs; the NotExecuted result gets no entry here
        // either.
        Assert.Equal(3, times.Count);
        File.Delete(file);
    }

    [Fact]
    public void UnreadableResultFileIsReported()
    {
        // The GUID name is built but never created, so the path is guaranteed not to exist.
        string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        // Plain console text rather than XML, for the other unreadable case.
        string notXml = Write("Tests run: 2, Failures: 1");
        Dictionary<string, bool> passed;
        // Both cases must come back as false rather than throwing.
        Assert.False(new NUnitRunner().ProcessResultFile("ROR1", missing, out passed));
        Assert.False(new MSTestRunner().ProcessResultFile("ROR1", notXml, out passed));
        File.Delete(notXml);
    }

    /// <summary>An NUnit 2.6 test assembly (Debian's nunit.framework) with the given test bodies.</summary>
    static string TestDll(string dir, string name, string tests)
    {
        string framework = "/usr/lib/cli/nunit.framework-2.6.3/nunit.framework.dll";
        // The framework DLL is the only reference, and the assembly is written into the per-test
        // directory under the given name.
        var options = new CompilerParameters(new[] { framework }, Path.Combine(dir, name + ".dll"));
        CompilerResults built = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(options,
            "using NUnit.Framework; namespace T { [TestFixture] public class Tests { " + tests + " } }");
        // A compile error would otherwise surface later as a confusing runner failure.
        Assert.Empty(built.Errors);
        // The referenced framework is copied beside the test assembly so it can be resolved from
        // that directory when the tool loads it.
        File.Copy(framework, Path.Combine(dir, "nunit.framework.dll"), true);
        return options.OutputAssembly;
    }

    [Fact]
    public void EachToolRunsTheTestsAndAHangingRunIsStoppedAfterTheDelay()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(dir);
        string finishing = TestDll(dir, "Finishing", "[Test] public void Passes() { } [Test] public void Fails() { Assert.Fail(); }");
        // This body never returns, so only the runner's time limit can end the run.
        string hanging = TestDll(dir, "Hanging", "[Test] public void Hangs() { while (true) { } }");
        // MSTest.exe and nunit-console.exe are built beside the tests; the setting is not saved.
        var settings = MutationTool.MutationManager.Properties.Settings.Default;
        // The old value is kept so the finally block can put back the process-wide default for
        // later tests.
        string toolPath = settings.MutationToolPath;
        settings.MutationToolPath = AppDomain.CurrentDomain.BaseDirectory;
        try
        {
            // Every enum value gets the same checks, so a new tool joins this test automatically.
            foreach (TestingTool tool in Enum.GetValues(typeof(TestingTool)))
            {
                TestRunner runner = TestRunnerFactory.Create(tool);
                // The later InRange check of 3 to 10 seconds treats this delay as seconds.
                runner.delay = 3;
                Assert.True(runner.CheckIfPathIsCorrect());
                string results = Path.Combine(dir, tool + ".results");
                Assert.True(runner.RunExternalTestToolForSolution(finishing, results));
                Dictionary<string, bool> passed;
                Assert.True(runner.ProcessResultFile("ROR1", results, out passed));
                // Each name is cut after its last dot, so "T.Tests.Fails" becomes "Fails". A name
                // with no dot gives LastIndexOf -1, so Substring(0) keeps it whole. Sorting makes
                // the comparison independent of dictionary order.
                Assert.Equal(new[] { "Fails False", "Passes True" }, passed.Select(p => p.Key.Substring(p.Key.LastIndexOf('.') + 1) + " " + p.Value).OrderBy(p => p));

                Stopwatch watch = Stopwatch.StartNew();
                // A run that has to be stopped is expected to report false.
                Assert.False(runner.RunExternalTestToolForSolution(hanging, Path.Combine(dir, tool + ".hanging")));
                // The lower bound shows the delay was waited out; the upper bound leaves room for
                // tool start-up.
                Assert.InRange(watch.Elapsed.TotalSeconds, 3, 10);
            }
        }
        finally
        {
            settings.MutationToolPath = toolPath;
            // The recursive delete removes the compiled assemblies, the copied framework and all
            // result files.
            Directory.Delete(dir, true);
        }
    }
}
