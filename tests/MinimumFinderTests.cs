using System.Collections.Generic;
using System.IO;
using System.Linq;
using BooleanValuedFunctionMinimumFinder;
using Xunit;

public class MinimumFinderTests
{
    static List<string> Sorted(IEnumerable<List<string>> sets)
    {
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
        Assert.Equal(new[] { "T1,T2", "T1,T3" }, Sorted(finder.find()));
        Assert.Equal(new[] { "T1,T2", "T1,T3" }, Sorted(finder.find(3)));
    }

    [Fact]
    public void CsvInputFileGivesTheSameSets()
    {
        string file = Path.GetTempFileName();
        File.WriteAllLines(file, new[] { "1,1,0", "0,1,1", "0,0,1" });
        var finder = new MinimumFinderManager(file);
        Assert.Equal(new[] { "O0,O1", "O0,O2" }, Sorted(finder.find()));
        File.Delete(file);
    }
}
