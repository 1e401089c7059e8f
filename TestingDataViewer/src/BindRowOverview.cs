/*
 * Holds one operator's totals for the statistics overview grid: counts of all, covered and
 * not-covered mutants, killed counts split the same way, and the mutation score and coverage.
 */
namespace TestingDataViewer
{
    /// <summary>
    /// One operator row of the statistics overview grid.
    /// </summary>
    public class BindRowOverview
    {
        /// <summary>
        /// Stores the arguments as given, without checking that the covered and not-covered counts
        /// add up to all or that the scores lie in any range.
        /// </summary>
        public BindRowOverview(string operatorName, int all, int covered, int notCovered, int killed, int killedCovered, int killedNotCovered, double mutationScore, double mutationCoverage)
        {
            Operator = operatorName;
            All = all;
            Covered = covered;
            NotCovered = notCovered;
            Killed = killed;
            KilledCovered = killedCovered;
            KilledNotCovered = killedNotCovered;
            MutationScore = mutationScore;
            MutationCoverage = mutationCoverage;
        }

        public string Operator { get; set; }
        public int All { get; set; }
        public int Covered { get; set; }
        public int NotCovered { get; set; }
        public int Killed { get; set; }
        public int KilledCovered { get; set; }
        public int KilledNotCovered { get; set; }
        public double MutationScore { get; set; }
        public double MutationCoverage { get; set; }
    }
}
