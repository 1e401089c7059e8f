/*
 * Tests the minimum test-set searches in three ways: on a test-by-mutant kill table, on the same
 * table read from a CSV file, and greedily on a serialized mutant file. Results are compared as
 * sorted strings, so the order of sets and of their members does not matter.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using BooleanValuedFunctionMinimumFinder;
using MutationTool.Hypothesis;
using MutationTool.MutationManager;
using MutationTool.MutationManager.Hypothesis;
using Xunit;

public class MinimumFinderTests
{
    static List<string> Sorted(IEnumerable<List<string>> sets)
    {
        // Sorts each set's members, joins them with commas and sorts the joined strings, so
        // {T3,T1} becomes "T1,T3".
        return sets.Select(s => string.Join(",", s.OrderBy(x => x))).OrderBy(x => x).ToList();
    }

    [Fact]
    public void TableOfTestsAndMutantsGivesTheMinimalTestSets()
    {
        // T1 kills mutants 0 and 1, T2 kills 1 and 2, T3 kills 2 only.
        var table = new Dictionary<string, List<bool>>
        {
            { "T1", new List<bool> { true, true, false } },
            { "T2", new List<bool> { false, true, true } },
            { "T3", new List<bool> { false, false, true } },
        };
        var finder = new MinimumFinderManager(table, new List<string> { "m0", "m1", "m2" }, null);
        // Only T1 kills mutant 0, so T1 is in both sets, and mutant 2 then needs either T2 or T3.
        Assert.Equal(new[] { "T1,T2", "T1,T3" }, Sorted(finder.find()));
        Assert.Equal(new[] { "T1,T2", "T1,T3" }, Sorted(finder.find(3)));
    }

    [Fact]
    public void CsvInputFileGivesTheSameSets()
    {
        string file = Path.GetTempFileName();
        File.WriteAllLines(file, new[] { "1,1,0", "0,1,1", "0,0,1" });
        var finder = new MinimumFinderManager(file);
        // The CSV rows are named O0, O1 and O2 in row order, so the expected sets match those of
        // the table test.
        Assert.Equal(new[] { "O0,O1", "O0,O2" }, Sorted(finder.find()));
        File.Delete(file);
    }

    // The greedy search takes, each time, the test killing most of the mutants still alive:
    // T1 (AOR1-4), then T3 (AOR5, AOR6) rather than T2, whose AOR1 and AOR2 are already killed.
    [Fact]
    public void GreedyTestSetPicksByTheMutantsStillAlive()
    {
        var total = new Dictionary<DiagnosticMutant, Dictionary<string, bool>>();
        total.Add(new DiagnosticMutant { Name = "P.sln" }, new[] { "T1", "T2", "T3" }.ToDictionary(t => t, t => true));
        // Number is total.Count, so the six mutants are numbered 1 to 6, because the solution
        // entry is already counted.
        foreach (string killers in new[] { "T1 T2", "T1 T2", "T1", "T1", "T2 T3", "T3" })
            total.Add(new DiagnosticMutant { Name = "AOR", Number = total.Count }, killers.Split(' ').ToDictionary(t => t, t => false));
        string file = Path.GetTempFileName();
        using (FileStream fs = new FileStream(file, FileMode.Create))
            new BinaryFormatter().Serialize(fs, new MutFileContentClass(new Dictionary<string, System.TimeSpan>(), total));
        var finder = new MinTestSetFinder(file);
        double all, killed;
        // Skip(1) drops the first entry, the solution with every test true, so only the six
        // mutants are searched; Single requires exactly one greedy subset.
        var set = finder.findMinTestSets(finder.TotalDict.Skip(1).ToDictionary(m => m.Key, m => m.Value), out all, out killed, MinTestSetFindType.OneSubsetGreedy).Single();
        Assert.Equal(new[] { "T1", "T3" }, set.Keys);
        File.Delete(file);
    }
}
