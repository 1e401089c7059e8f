/*
 * SOLUTION is 0 and so the default value, while SINGLE_FILE_PROGRAM is 1.
 */
namespace MutationTool.TestRunner
{
    public enum TestedObjectType { SOLUTION, SINGLE_FILE_PROGRAM }
}
