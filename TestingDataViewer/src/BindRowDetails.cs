/*
 * Holds one operator's totals for the statistics details grid: the mutant count, the killed count
 * and the mutation score, each as a settable property for binding.
 */
namespace TestingDataViewer
{
    /// <summary>
    /// One operator row of the statistics details grid.
    /// </summary>
    public class BindRowDetails
    {
        public BindRowDetails(string operatorName, int all, int killed, double mutationScore)
        {
            Operator = operatorName;
            All = all;
            Killed = killed;
            MutationScore = mutationScore;
        }

        public string Operator { get; set; }
        public int All { get; set; }
        public int Killed { get; set; }
        public double MutationScore { get; set; }
    }
}
