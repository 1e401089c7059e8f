using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using MutationTool.MutationManager;

namespace MutationTool.TestRunner
{
    /// <summary>
    /// Runs the tests of a test assembly with MSTest.exe (in the MutationToolPath folder) and reads
    /// its TRX results: one UnitTestResult element per test, with testName, outcome and duration.
    /// MSTest refuses a results file that already exists, so the caller gives a new file name.
    /// </summary>
    public class MSTestRunner : TestRunner
    {
        public MSTestRunner()
        {
            testingTool = TestingTool.MSTEST;
            ToolName = testingTool.ToString();
        }

        private string ToolFile
        {
            get { return MutationManager.MutationManager.Me.MutationToolPath + "\\MSTest.exe"; }
        }

        public override bool CheckIfPathIsCorrect()
        {
            return System.IO.File.Exists(TestToolProcess.LocalPath(ToolFile));
        }

        public override bool RunExternalTestToolForSolution(string inputFile, string outputFile)
        {
            return TestToolProcess.Run(ToolFile, "/testcontainer:\"" + TestToolProcess.LocalPath(inputFile) + "\" /resultsfile:\"" + TestToolProcess.LocalPath(outputFile) + "\"", outputFile, delay);
        }

        /// <summary>
        /// Test name → passed (outcome "Passed"), for the tests that were executed (outcome
        /// "NotExecuted" is left out).
        /// </summary>
        public override bool ProcessResultFile(string mutName, string fileName, out Dictionary<string, bool> resultDictionary)
        {
            resultDictionary = new Dictionary<string, bool>();
            try
            {
                foreach (XmlElement result in ExecutedResults(fileName))
                    resultDictionary[result.GetAttribute("testName")] = result.GetAttribute("outcome") == "Passed";
                return true;
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                return false;
            }
        }

        public override void ProcessResultFileForTestsTimeSpan(string fileName, out Dictionary<string, TimeSpan> resultDictionary)
        {
            resultDictionary = new Dictionary<string, TimeSpan>();
            foreach (XmlElement result in ExecutedResults(fileName))
                resultDictionary[result.GetAttribute("testName")] = TimeSpan.Parse(result.GetAttribute("duration"), CultureInfo.InvariantCulture);
        }

        private static XmlNodeList ExecutedResults(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(TestToolProcess.LocalPath(fileName));
            // TRX elements are in the TeamTest namespace; they are matched by local name.
            return doc.SelectNodes("//*[local-name()='UnitTestResult'][@outcome!='NotExecuted']");
        }
    }
}
