using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using MutationTool.Hypothesis;
using MutationTool.Hypothesis.H1;
using MutationTool.Hypothesis.H2;
using MutationTool.Hypothesis.H3;
using MutationTool.MutationManager;
using MutationTool.MutationManager.Hypothesis;
using TestWizard;
using Xunit;


// The three hypothesis wizards (selective mutation, sampling, clustering), both ways, on a .mut
// written as TestingDataPreparer.SaveData writes it and loaded as LoadProjectPage loads it.
public class HypothesisTests
{
    // Tests T.A..T.D pass on Calc.sln. AOR1, AOR2, ROR1, ABS1 are killed; AOR3 survives, ROR2 is
    // equivalent, ABS2 is not covered, UOI1 does not compile: 4 of 8 killed.
    static string WriteMut(string sln = "Calc.sln")
    {
        var total = new Dictionary<DiagnosticMutant, Dictionary<string, bool>>();
        total.Add(new DiagnosticMutant { Name = sln }, new[] { "T.A", "T.B", "T.C", "T.D" }.ToDictionary(t => t, t => true));
        Action<string, int, bool, bool, bool, string[]> add = (op, n, covered, valid, eq, killing) =>
        {
            DateTime t = new DateTime(2024, 1, 1).AddMinutes(total.Count);
            total.Add(new DiagnosticMutant { Name = op, Number = n, IsCovered = covered, IsAlive = valid, IsEquivalent = eq,
                FileName = op == "ABS" ? "Util.cs" : "Calc.cs", MutNamespace = "Calc", MutClass = "Calc", MutMethod = op,
                TimeBegin = t, TimeEnd = t.AddMilliseconds(100), TimeEndProcess = t.AddSeconds(1) },
                killing.ToDictionary(k => k, k => false));
        };
        add("AOR", 1, true, true, false, new[] { "T.A" });
        add("AOR", 2, true, true, false, new[] { "T.B", "T.C" });
        add("AOR", 3, true, true, false, new string[0]);
        add("ROR", 1, true, true, false, new[] { "T.C" });
        add("ROR", 2, true, true, true, new string[0]);
        add("ABS", 1, true, true, false, new[] { "T.B" });
        add("ABS", 2, false, true, false, new string[0]);
        add("UOI", 1, true, false, false, new string[0]);
        var durations = new Dictionary<string, TimeSpan> { { "T.A", TimeSpan.FromMilliseconds(10) },
            { "T.B", TimeSpan.FromMilliseconds(20) }, { "T.C", TimeSpan.FromMilliseconds(30) }, { "T.D", TimeSpan.FromMilliseconds(40) } };
        string file = Path.GetTempFileName();
        using (FileStream fs = new FileStream(file, FileMode.Create))
            new BinaryFormatter().Serialize(fs, new MutFileContentClass(durations, total));
        return file;
    }

    static T Load<T>(T hipo, string sln = "Calc.sln") where T : Hypothesis
    {
        Assert.True(hipo.Mtsf.LoadData(WriteMut(sln)));
        hipo.Mtsf.recalculateTotalDict();
        return hipo;
    }

    // LoadProjectPage's load refuses saved data that holds a type such a file never holds (here a comparer).
    [Fact]
    public void LoadRefusesDataOfAnotherType()
    {
        var total = new Dictionary<DiagnosticMutant, Dictionary<string, bool>> { { new DiagnosticMutant { Name = "Calc.sln" }, new Dictionary<string, bool>() } };
        string file = Path.GetTempFileName();
        using (FileStream fs = new FileStream(file, FileMode.Create))
            new BinaryFormatter().Serialize(fs, new MutFileContentClass(new Dictionary<string, TimeSpan>(StringComparer.OrdinalIgnoreCase), total));
        Assert.False(new MinTestSetFinder().LoadData(file));
    }

    // ReportPage: generate, save through the spreadsheet stand-in, read the saved text back.
    static Dictionary<string, Dictionary<string, string>> Overall(Hypothesis hipo)
    {
        Assert.True(hipo.GenerateCompleteReport(new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true }));
        string file = Path.GetTempFileName();
        hipo.Report.SaveAs(file);
        hipo.Report.disposeExcelFile();
        var sheets = new Dictionary<string, Dictionary<string, string>>();
        Dictionary<string, string> sheet = null;
        foreach (string line in File.ReadAllLines(file).Where(l => l.Length > 0))
        {
            if (line.StartsWith("["))
                sheets.Add(line.Trim('[', ']'), sheet = new Dictionary<string, string>());
            else
                sheet.Add(line.Split('\t')[0], line.Split('\t')[1]);
        }
        return sheets;
    }

    [Fact]
    public void SelectiveMutationSingleTestWithoutTheMostPopularOperator()
    {
        MutationManager.Me.loadBuiltInOperators();
        H1 h1 = Load(new H1());
        h1.Mtsf.UseOnlyCoveredMutants = true;   // ABS2 left out
        h1.StandardOperators = MutationManager.Me.StandardOperators;
        h1.ObjectOperators = MutationManager.Me.ObjectOperators;
        h1.MutantsToOmited = 1;                  // AOR
        Assert.Equal(new[] { "ROR", "ABS", "UOI" }, h1.ToAnalyseOperators.Take(3));

        int used, tests, all, killed;
        var sets = h1.GenerateMinTestSet(MinTestSetFindType.AllMinSubset, out used);
        Assert.Equal(4, used);
        Assert.Equal(new[] { "T.B", "T.C" }, sets.Single().Keys.OrderBy(k => k));
        h1.SelectedMinTestSetIdx = 0;
        Assert.Equal(3.0 / 7, h1.TestAllWithSelectedMinTestSet(out tests, out all, out killed), 6);
        Assert.Equal(new[] { 2, 7, 3 }, new[] { tests, all, killed });
        Assert.Equal(4.0 / 7, h1.TestAllWithAllTestSet(out tests, out all, out killed), 6);
        Assert.Equal(1.0 / 7, h1.TestAllWithAnyTestSet(new List<string> { "T.A" }), 6);
        Assert.Equal(new[] { "AOR2", "ROR1", "ABS1" }, h1.KilledMutantsWithAllTests.Except(h1.KilledMutantsWithMinTestsSet));
    }

    // A solution named after operators is no mutant of theirs: the same 8 mutants are analysed.
    [Fact]
    public void SelectiveMutationOfASolutionNamedAfterOperators()
    {
        MutationManager.Me.loadBuiltInOperators();
        H1 h1 = Load(new H1(), "AOR_ROR.sln");
        h1.StandardOperators = MutationManager.Me.StandardOperators;
        h1.ObjectOperators = MutationManager.Me.ObjectOperators;
        int used;
        h1.GenerateMinTestSet(MinTestSetFindType.AllMinSubset, out used);
        Assert.Equal(8, used);
    }

    // Leaving the custom operator choice omits none again, whatever count was chosen before it.
    [Fact]
    public void ChooseOperatorsPageLeavingTheCustomChoiceOmitsNone()
    {
        MutationManager.Me.loadBuiltInOperators();
        H1 h1 = TestWizardSheetHipo1.Hipo = Load(new H1());
        var page = new ChooseOperatorsPage();
        page.GetType().GetMethod("MiddlePage_SetActive", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { page, new System.ComponentModel.CancelEventArgs() });
        Field<ComboBox>(page, "mutansOmmitedComboBox").SelectedIndex = 1;   // AOR omitted
        CheckBox custom = Field<CheckBox>(page, "checkBoxCustomOpsSelect");
        custom.Checked = true;
        custom.Checked = false;
        Assert.Contains("AOR", h1.ToAnalyseOperators);
        Assert.Equal(8, Field<CheckedListBox>(page, "standardOpers").CheckedItems.Count);
    }

    static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
    }

    [Fact]
    public void SelectiveMutationOverallReport()
    {
        MutationManager.Me.loadBuiltInOperators();
        H1 h1 = Load(new H1());
        h1.StandardOperators = MutationManager.Me.StandardOperators;
        h1.ObjectOperators = MutationManager.Me.ObjectOperators;
        h1.FreeMutantsSelectionMode = true;      // left by the single test's operator choice
        var r = Overall(h1);

        Assert.Equal(new[] { "Calc.sln", "4", "8", "0.5", "00:00:00.1000000" },
            new[] { "B2", "B5", "B6", "B7", "B10" }.Select(c => r["Overview"][c]));
        // report 1: none omitted → {A,B,C} kills all 4; AOR omitted → {B,C} kills 3
        Assert.Equal(new[] { "0", "1", "0.5", "3", "7", "1", "1", "0.375", "2" },
            new[] { "A3", "B3", "D3", "G3", "L3", "A4", "B4", "D4", "G4" }.Select(c => r["Report 1"][c]));
        // reports 2 and 3: ABS omitted → {A,C}: 3 of all 8, none of ABS's 2
        Assert.Equal(new[] { "ABS", "0.375" }, new[] { "A3", "D3" }.Select(c => r["Report 2"][c]));
        Assert.Equal(new[] { "ABS", "0" }, new[] { "A3", "D3" }.Select(c => r["Report 3"][c]));
        Assert.Equal(new[] { "ABS", "0.5", "AOR" }, new[] { "A2", "B2", "A3" }.Select(c => r["Original mutation score"][c]));
    }

    [Fact]
    public void MutationSamplingSingleTestKillsEveryKillableSampledMutant()
    {
        H2 h2 = Load(new H2());
        h2.RandomTypeString = "PerMutationOperator";
        h2.RandPercentageValue = 70;
        h2.randMutants();
        // 70 % of each operator's mutants, rounded down: 2 AOR (one at least killable), 1 ROR, 1 ABS, no UOI
        Assert.Equal(new[] { "ABS", "AOR", "AOR", "ROR" }, h2.RandDict.Keys.Select(m => m.Name).OrderBy(n => n));

        int used, tests, all, killed;
        var sets = h2.GenerateMinTestSet(MinTestSetFindType.AllMinSubset, out used);
        Assert.Equal(4, used);
        h2.TestAllWithSelectedMinTestSet(out tests, out all, out killed);
        Assert.Equal(8, all);
        Assert.Empty(h2.RandDict.Where(m => m.Value.Count > 0).Select(m => m.Key.ToString()).Except(h2.KilledMutantsWithMinTestsSet));
    }

    [Fact]
    public void MutationSamplingOverallReportHasASheetPerMethod()
    {
        H2 h2 = Load(new H2());
        h2.RandomTypeString = "PerMutationOperator";   // left by the single test
        var r = Overall(h2);

        Assert.Equal(new[] { "8", "0.5" }, new[] { "B6", "B7" }.Select(c => r["Overview"][c]));
        foreach (string sheet in new[] { "FullyRandom", "PerMutationOperator", "PerNamespace" })
        {
            // at 100 % every mutant is sampled: one set {A,B,C}, score 0.5
            Assert.Equal(new[] { "100", "1", "0.5", "3", "8" }, new[] { "A22", "B22", "D22", "G22", "L22" }.Select(c => r[sheet][c]));
            Assert.Equal("5", r[sheet]["A3"]);
        }
        // at 50 % each sheet samples by its own method: 4 of all 8, or 3 when each operator's half is rounded down
        Assert.Equal(new[] { "4", "3", "4" }, new[] { "FullyRandom", "PerMutationOperator", "PerNamespace" }.Select(s => r[s]["L12"]));
    }

    [Fact]
    public void MutationClusteringSingleTestOnClusterRepresentatives()
    {
        H3 h3 = Load(new H3());
        h3.Treshold = 2;
        h3.generateClusters();
        // {AOR1 + the unkilled ones} {AOR2, ROR1, ABS1}
        Assert.Equal(new[] { 5, 3 }, h3.ClusterList.Select(c => c.ClusterElements.Count));

        int used, tests, all, killed;
        var sets = h3.GenerateMinTestSet(MinTestSetFindType.AllMinSubset, out used);
        Assert.Equal(2, used);
        Assert.Equal(new[] { "T.A,T.B", "T.A,T.C" }, sets.Select(s => string.Join(",", s.Keys.OrderBy(k => k))).OrderBy(s => s));
        h3.SelectedMinTestSetIdx = 1;
        Assert.Equal(0.375, h3.TestAllWithSelectedMinTestSet(out tests, out all, out killed));
        // the same with the chosen set over all mutants; none generated yet scores 0
        h3.TestAllWithMinTestSet();
        Assert.Equal(new[] { "AOR1", "AOR2", sets[1].ContainsKey("T.C") ? "ROR1" : "ABS1" }, h3.KilledMutantsWithMinTestsSet);
        Assert.Equal(0, Load(new H3()).TestAllWithMinTestSet());
    }

    [Fact]
    public void MutationClusteringOverallReportHasARowPerThreshold()
    {
        H3 h3 = Load(new H3());
        h3.Treshold = 3;                          // clusters left by the single test
        h3.generateClusters();
        var r = Overall(h3);

        Assert.Equal(new[] { "8", "0.5" }, new[] { "B6", "B7" }.Select(c => r["Overview"][c]));
        // threshold 0: the 4 unkilled mutants are one cluster; threshold 1: two clusters
        Assert.Equal(new[] { "0", "5", "1", "0.5", "1", "2", "2", "0.375" },
            new[] { "A3", "B3", "C3", "E3", "A4", "B4", "C4", "E4" }.Select(c => r["Clusters"][c]));
        Assert.Contains("2;1AOR;1ROR;1ABS;", r["Clusters"]["B4 comment"]);
        Assert.Equal("20", r["Clusters"]["A23"]);
    }
}
