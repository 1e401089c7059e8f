/*
 * NUNIT is 0 and so the default value, while MSTEST is 1.
 */
namespace MutationTool.TestRunner
{
    public enum TestingTool { NUNIT, MSTEST }
}
