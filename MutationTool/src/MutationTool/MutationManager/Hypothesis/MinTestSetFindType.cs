/*
 * Three options, valued 0 to 2, for finding a minimal test subset.
 */
namespace MutationTool.MutationManager.Hypothesis
{
    public enum MinTestSetFindType
    {
        OneSubsetGreedy,
        AllMinSubset,
        AllMinSubsetWithTheFewestTests
    }
}
