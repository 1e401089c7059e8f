namespace MutationTool.TestRunner
{
    /// <summary>
    /// Makes the runner of a testing tool; MutationManager.loadTestingTools asks it once per
    /// TestingTool value and lists every runner it gets.
    /// </summary>
    public static class TestRunnerFactory
    {
        /// <summary>
        /// The runner for tool, or null while that tool has none.
        /// </summary>
        public static TestRunner Create(TestingTool tool)
        {
            switch (tool)
            {
                case TestingTool.NUNIT:
                    return new NUnitRunner();
                case TestingTool.MSTEST:
                    return new MSTestRunner();
                default:
                    return null;
            }
        }
    }
}
