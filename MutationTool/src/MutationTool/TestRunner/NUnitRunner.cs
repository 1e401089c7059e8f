using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using MutationTool.MutationManager;

namespace MutationTool.TestRunner
{
    /// <summary>
    /// Runs the tests of a test assembly with NUnit's console runner (nunit-console.exe in the
    /// MutationToolPath folder) and reads its XML results: one test-case element per test, with
    /// name, executed, success and time (seconds).
    /// </summary>
    public class NUnitRunner : TestRunner
    {
        public NUnitRunner()
        {
            testingTool = TestingTool.NUNIT;
            ToolName = testingTool.ToString();
        }

        private string ToolFile
        {
            get { return MutationManager.MutationManager.Me.MutationToolPath + "\\nunit-console.exe"; }
        }

        public override bool CheckIfPathIsCorrect()
        {
            return System.IO.File.Exists(TestToolProcess.LocalPath(ToolFile));
        }

        public override bool RunExternalTestToolForSolution(string inputFile, string outputFile)
        {
            return TestToolProcess.Run(ToolFile, "\"" + TestToolProcess.LocalPath(inputFile) + "\" -xml=\"" + TestToolProcess.LocalPath(outputFile) + "\"", outputFile, delay);
        }

        /// <summary>
        /// Test name → passed, for the tests that were executed (ignored tests are left out).
        /// </summary>
        public override bool ProcessResultFile(string mutName, string fileName, out Dictionary<string, bool> resultDictionary)
        {
            resultDictionary = new Dictionary<string, bool>();
            try
            {
                foreach (XmlElement testCase in ExecutedTestCases(fileName))
                    resultDictionary[testCase.GetAttribute("name")] = testCase.GetAttribute("success") == "True";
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
            foreach (XmlElement testCase in ExecutedTestCases(fileName))
                resultDictionary[testCase.GetAttribute("name")] = TimeSpan.FromSeconds(double.Parse(testCase.GetAttribute("time"), CultureInfo.InvariantCulture));
        }

        private static XmlNodeList ExecutedTestCases(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(TestToolProcess.LocalPath(fileName));
            return doc.SelectNodes("//test-case[@executed='True']");
        }
    }
}
