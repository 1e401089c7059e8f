using System;
using System.Collections.Generic;
using System.Diagnostics;
using MutationTool.MutationManager;
using MutationTool.MutationManager.CovarageToolsWrapper;
using MutationTool.Report;

namespace MutationTool.TestRunner
{
    /// <summary>
    /// Base for adapters that run an external test tool on a mutant and read its result files.
    /// </summary>
    public abstract class TestRunner
    {
        public string ToolName = "";
        /// <summary>
        /// These initializers read MutationManager.Me when the runner is constructed. Later changes
        /// to its paths do not reach an existing runner.
        /// </summary>
        public string root = MutationManager.MutationManager.Me.TargetDirectory;
        public string[][] paths = new string[2][];
        public TestedObjectType testedObject = TestedObjectType.SOLUTION;
        public TestingTool testingTool = TestingTool.NUNIT;
        public string outputDirectory = MutationManager.MutationManager.Me.MutatedCodePath+@"\output";
        public string statisticsOutput = MutationManager.MutationManager.Me.MutatedCodePath + @"\statistics";
        public string templateDir = MutationManager.MutationManager.Me.OriginalCodePath;
        public string logFile = "results.txt";
        public int delay = 15;
        string name;

        protected List<string> mutantsWithError = new List<string>() ;


        #region REPORT

        /// <summary>
        /// Object responsible for report - it will store test execution times and other
        /// needed information
        /// </summary>
        public Report.Report report = new Report.Report();

        #endregion

        /// <summary>
        /// Run tests for mutant given by path
        /// </summary>
        /// <param name="inputFile"></param>
        /// <param name="outputFile"></param>
        /// <returns></returns>
        public abstract bool RunExternalTestToolForSolution(string inputFile, string outputFile);
        /// <summary>
        /// Process external test tool output as given
        /// </summary>
        /// <param name="fileName">file with mutant description</param>
        /// <param name="resultDictionary">dictionary mutant</param>
        public abstract bool ProcessResultFile(string mutName, string fileName, out Dictionary<string,bool> resultDictionary);

        public abstract void ProcessResultFileForTestsTimeSpan(string fileName, out Dictionary<string,TimeSpan> resultDictionary);

        /// <summary>
        /// Both rows start as empty arrays rather than null, so callers can read Length before any
        /// paths are set.
        /// </summary>
        public TestRunner()
        {
            paths[0] = new string[0];
            paths[1] = new string[0];
        }

        public abstract bool CheckIfPathIsCorrect();
    }
}
