/*
 * Exercises MutationDataManager and its helpers on .mut files built here. Write serializes a
 * MutFileContentClass holding test durations and a dictionary from mutant to test outcomes, and
 * Open loads a fixed five-mutant fixture. Each test then checks one viewer job: the operator tree,
 * saving with the dirty flag shown in the window title, merging another file, mutation and time
 * statistics, the older file format and refusal of other types, recovery from an unreadable file,
 * and the uncovered-but-killed list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using MutationTool.Hypothesis;
using MutationTool.MutationManager;
using TestingDataViewer;
using Xunit;

// The Testing Data Viewer's jobs on .mut files written as TestingDataPreparer.SaveData writes them.
public class ViewerTests
{
    /// <summary>
    /// The timestamps scale with the number: for number 2, TimeEnd is 20 ms after TimeBegin and
    /// TimeEndProcess 60 ms after.
    /// </summary>
    static DiagnosticMutant M(string name, int number, bool covered, bool alive, bool equivalent)
    {
        DateTime t = new DateTime(2020, 1, 1);
        return new DiagnosticMutant { Name = name, Number = number, IsCovered = covered, IsAlive = alive, IsEquivalent = equivalent,
            StartLine = 10, EndLine = 11, TimeBegin = t, TimeEnd = t.AddMilliseconds(10 * number), TimeEndProcess = t.AddMilliseconds(30 * number) };
    }

    // The reference run first; each mutant keeps only the tests whose outcome differs from it.
    static string Write(params KeyValuePair<DiagnosticMutant, Dictionary<string, bool>>[] mutants)
    {
        var totalDict = new Dictionary<DiagnosticMutant, Dictionary<string, bool>>();
        // The reference entry passes both T.A and T.B. A false value in a later entry therefore
        // marks a test the mutant made fail.
        totalDict.Add(new DiagnosticMutant { Name = "Calc" }, new Dictionary<string, bool> { { "T.A", true }, { "T.B", true } });
        foreach (var kp in mutants)
            totalDict.Add(kp.Key, kp.Value);
        var durations = new Dictionary<string, TimeSpan> { { "T.A", TimeSpan.FromMilliseconds(5) }, { "T.B", TimeSpan.FromMilliseconds(7) } };
        string file = Path.GetTempFileName();
        using (FileStream fs = new FileStream(file, FileMode.Create))
            new BinaryFormatter().Serialize(fs, new MutFileContentClass(durations, totalDict));
        return file;
    }

    static KeyValuePair<DiagnosticMutant, Dictionary<string, bool>> E(DiagnosticMutant dm, params string[] failed)
    {
        // Each listed test maps to false; with no names the dictionary is empty, meaning no test
        // changed, which is how AOR2 survives.
        return new KeyValuePair<DiagnosticMutant, Dictionary<string, bool>>(dm, failed.ToDictionary(t => t, t => false));
    }

    // AOR1 killed and covered, AOR2 survives, AOR3 killed but not covered, ROR1 does not compile, ROR2 equivalent (yet killed).
    static MutationDataManager Open()
    {
        var man = new MutationDataManager();
        man.OpenFile(Write(E(M("AOR", 1, true, true, false), "T.A"), E(M("AOR", 2, true, true, false)),
            E(M("AOR", 3, false, true, false), "T.B"), E(M("ROR", 1, true, false, false)), E(M("ROR", 2, true, true, true), "T.A")));
        return man;
    }

    [Fact]
    public void OpenGivesTheTreeByOperator()
    {
        var man = Open();
        // A freshly opened file can be saved under a new name but has nothing unsaved yet.
        Assert.True(man.HasData && man.CanSaveAs && !man.CanSave);
        Assert.Equal(new[] { "AOR", "ROR" }, man.Dw.getOperatorsList().OrderBy(o => o));
        // The keys print as name plus number, for example "AOR" and 1 give "AOR1", and come back
        // in the order they were written.
        Assert.Equal(new[] { "AOR1", "AOR2", "AOR3" }, man.Dw.getMutantsForOperator("AOR").Keys.Select(k => k.ToString()));
    }

    static DiagnosticMutant First(string file, string op)
    {
        // A fresh manager rereads the file, so the assertions see what was written to disk rather
        // than the objects in memory.
        var man = new MutationDataManager();
        man.OpenFile(file);
        return man.Dw.getMutantsForOperator(op).Keys.First();
    }

    [Fact]
    public void SaveAsThenSaveWriteTheChanges()
    {
        var man = Open();
        var window = new FormMain { Man = man };
        man.Dw.getMutantsForOperator("AOR").Keys.First().IsEquivalent = true;
        // Editing a mutant does not set the flag itself; the test sets CanSave to mark the data as
        // changed.
        man.CanSave = true;
        Assert.EndsWith(" *", window.Text);   // unsaved changes are marked in the title
        string copy = Path.GetTempFileName();
        // After SaveAs, the plain Save below is expected to write to this same copy, as rereading
        // it confirms.
        man.SaveAs(copy);
        Assert.False(man.CanSave || window.Text.EndsWith(" *"));
        Assert.True(First(copy, "AOR").IsEquivalent);

        man.Dw.getMutantsForOperator("ROR").Keys.First().IsCovered = false;
        man.CanSave = true;
        Assert.True(man.Save());
        Assert.False(man.CanSave);
        Assert.False(First(copy, "ROR").IsCovered);
    }

    [Fact]
    public void MergeAddsTheOtherFilesMutantsAndTests()
    {
        var man = Open();
        // The other file repeats AOR1 with both tests failing and adds a new operator, LCR.
        string other = Write(E(M("AOR", 1, true, true, false), "T.A", "T.B"), E(M("LCR", 1, true, true, false), "T.A"));
        Assert.True(new MergeManager(man).merge(other));
        Assert.True(man.CanSave);
        Assert.Equal(new[] { "AOR", "LCR", "ROR" }, man.Dw.getOperatorsList().OrderBy(o => o));
        // After the merge, AOR1's outcomes hold both T.A and T.B.
        Assert.Equal(new[] { "T.A", "T.B" }, man.Dw.getMutantsForOperator("AOR").Values.First().Keys);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]   // calculated again on the same Stats, each mutant still counts once
    public void StatisticsCountValidNonEquivalentMutants(int times)
    {
        var man = Open();
        Stats s = man.calculateStats();
        // With times = 2, one extra calculate runs on the same Stats. Unchanged numbers show that
        // results are not added on top of the previous run.
        for (int i = 1; i < times; i++)
            s.calculate(man.Dw);
        var rows = ((BindingSource)s.getOverviewBindinglist()).Cast<BindRowOverview>().ToList();
        BindRowOverview aor = rows.Single(r => r.Operator == "AOR"), ror = rows.Single(r => r.Operator == "ROR");
        // AOR1, AOR2 and AOR3 are all valid and non-equivalent, giving 3. AOR1 and AOR3 each fail
        // a test, giving 2 killed. AOR1 is covered and AOR3 is not, giving 1 and 1.
        Assert.Equal(new[] { 3, 2, 1, 1 }, new[] { aor.All, aor.Killed, aor.KilledCovered, aor.KilledNotCovered });
        // Mutation score here is killed over all: 2 / 3.
        Assert.Equal(2.0 / 3, aor.MutationScore, 6);
        Assert.Equal(0.5, aor.MutationCoverage, 6);
        Assert.Equal(new[] { 0, 0 }, new[] { ror.All, ror.Killed });   // the killed equivalent ROR2 is left out of both
    }

    // A mutant without a name is left out of the operator tree and of both statistics.
    [Fact]
    public void MutantWithoutNameIsLeftOut()
    {
        var man = new MutationDataManager();
        man.OpenFile(Write(E(M("AOR", 1, true, true, false), "T.A"), E(M(null, 1, true, true, false), "T.A")));
        Assert.Equal(new[] { "AOR" }, man.Dw.getOperatorsList());
        Assert.Equal(new[] { "AOR" }, ((BindingSource)man.calculateStats().getOverviewBindinglist()).Cast<BindRowOverview>().Select(r => r.Operator));
        // Three rows, the same shape as the time-statistics test, so the unnamed mutant adds no
        // row.
        Assert.Equal(3, ((IEnumerable<object>)man.calculateTimeStats().timeRes).Count());
    }

    [Fact]
    public void TimeStatisticsHaveARowPerOperatorAndTotals()
    {
        var rows = ((IEnumerable<object>)Open().calculateTimeStats().timeRes).ToList();
        // The row type is not named here, so Operator, Type and Count are read through reflection.
        // The expected order is the operator row, then the totals rows.
        Assert.Equal(new[] { "AOR LocalDisk 2", "All LocalDisk 2", "All All 2" }, rows.Select(r =>
            string.Join(" ", new[] { "Operator", "Type", "Count" }.Select(n => r.GetType().GetProperty(n).GetValue(r, null)))));
    }

    // Older files hold the bare mutant dictionary and still open; a file holding any other type is refused.
    [Fact]
    public void OpenReadsOnlyMutationData()
    {
        var man = new MutationDataManager();
        string file = Path.GetTempFileName();
        using (FileStream fs = new FileStream(file, FileMode.Create))
            new BinaryFormatter().Serialize(fs, new Dictionary<DiagnosticMutant, Dictionary<string, bool>> { { M("AOR", 1, true, true, false), new Dictionary<string, bool>() } });
        man.OpenFile(file);
        Assert.Equal(new[] { "AOR" }, man.Dw.getOperatorsList());
        using (FileStream fs = new FileStream(file, FileMode.Create))
            new BinaryFormatter().Serialize(fs, new System.Collections.Hashtable { { "T.A", true } });
        Assert.Throws<SerializationException>(() => man.OpenFile(file));
    }

    // A file that cannot be read shows the error and leaves the window up with the data it had.
    [Fact]
    public void OpenOfAnUnreadableFileKeepsTheWindow()
    {
        var man = Open();
        var window = new FormMain { Man = man };
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "not mutation data");
        // A Windows Forms timer ticks on the UI thread inside the message box's loop. Every 300 ms
        // it closes every open form except the main window.
        var timer = new Timer { Interval = 300, Enabled = true };   // closes the error message
        timer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != window).ToList()) f.Close(); };
        // loadDataFromFile is non-public, so it is reached through reflection. An exception
        // escaping it would arrive wrapped in TargetInvocationException and fail the test.
        typeof(FormMain).GetMethod("loadDataFromFile", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { file });
        timer.Dispose();
        // The data loaded before the failed open is still there.
        Assert.True(man.HasData);
    }

    [Fact]
    public void UncoveredAndKilledListsTheKilledMutantsOutsideCoverage()
    {
        // AOR3 fails T.B but is not covered. AOR1 and ROR2 are killed too, but they are covered.
        Assert.Equal(new[] { "AOR3" }, Open().Dw.getUncoveredAndKilled().Select(m => m.ToString()));
    }
}
