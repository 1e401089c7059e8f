/*
 * Drives an external minimum-test-set finder. Callers set the paths through the setters, then
 * GenerateConfigFile writes MinTestSetFinder.conf into minTestSetFinderDir. ConfFilePreview
 * optionally opens that file in Notepad, and runMinTestFinder runs the finder executable on it and
 * blocks until the finder ends. runMinTestFinder then parses minTestSet.txt into three result
 * lists, and ResultFilePreview can show the raw file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.IO;

namespace MutationTool.MutationManager.MinTestSetFinderWrapper
{
    class MinTestSetFinderWrapper
    {
        private string nunitPath = "";
        private string devenvPath = "";
        private string solutionPath = "";
        private string testFilePath = "";
        private string testDirPath = "";
        private string minTestSetFinderDir = "";
        private string mutantsDir = "";
        /// <summary>
        /// Each entry becomes one "M: " line in the config.
        /// </summary>
        private List<String> mutantsDirsList = new List<string>();
        private List<String> resultTestList = new List<string>();
        private List<String> resultMutantsList = new List<string>();
        private List<String> resultTestFiles = new List<string>();
        /// <summary>
        /// Filled from the lines of the result file that come before the first section marker.
        /// </summary>
        public List<string> ResultTestFiles { get { return resultTestFiles; } }


        public List<string> ResultTestList
        {
            get { return resultTestList; }
            set { resultTestList = value; }
        }

        public List<string> ResultMutantsList
        {
            get { return resultMutantsList; }
            set { resultMutantsList = value; }
        }

        public string MutantsDir { set { mutantsDir = value; } }
        public string MinTestSetFinderDir { set { minTestSetFinderDir = value; } }

        public List<String> MutantsDirsList
        {
            get { return mutantsDirsList; }
            set { mutantsDirsList = value; }
        }

        public string SolutionPath { set { solutionPath = value; } }
        public string TestDirPath { set { testDirPath = value; } }
        public string TestFilePath { set { testFilePath = value; } }
        public string DevenvPath { set { devenvPath = value; } }
        public string NunitPath { set { nunitPath = value; } }

        /// <summary>
        /// Each setting is written as a comment line followed by a one-letter key such as "N: ".
        /// The test file is stored relative to the project by cutting off testDirPath's length, so
        /// testFilePath must start with testDirPath: "C:\P" and "C:\P\Tests\A.cs" give
        /// "\Tests\A.cs". A shorter testFilePath makes Remove throw before the try, so that error
        /// is not logged.
        /// </summary>
        internal void GenerateConfigFile()
        {
            StringBuilder content = new StringBuilder();
            content.AppendLine("//Ścieżka do Nunit");
            content.Append("N: ");
            // nunitPath is a directory, and the console executable name is appended to it.
            content.AppendLine(nunitPath + "\\nunit-console.exe");
            content.AppendLine("//Ścieżka do katalogu z oryginalnym solution z projektem" );
            content.Append("O: ");
            content.AppendLine(solutionPath);
            content.AppendLine("//Ścieżka do devenv.exe");
            content.Append("D: ");
            content.AppendLine(devenvPath);
            content.AppendLine("//Ścieżka do katalogu z projektem z testami");
            content.Append("P: ");
            content.AppendLine(testDirPath);
            content.AppendLine("//Ścieżka względna w ramach projektu do pliku z testami");
            content.Append("T: ");
            content.AppendLine(testFilePath.Remove(0, testDirPath.Length));
            content.AppendLine("//Ścieżki do mutantów");
            foreach (string p in mutantsDirsList)
            {
                content.Append("M: ");
                content.AppendLine(p);
            }
            // A failed write is only logged, and the caller is not told, so a later run reads
            // whatever conf file already exists there.
            try
            {
                StreamWriter sw = new StreamWriter(minTestSetFinderDir + "\\MinTestSetFinder.conf", false);
                sw.Write(content.ToString());
                sw.Close();
            }
            catch (Exception e)
            {
                Utilities.LogException(e);
            }
        }

        internal void ConfFilePreview()
        {
            ProcessStartInfo start = new ProcessStartInfo();
            start.CreateNoWindow = false;
            start.RedirectStandardOutput = false;
            start.UseShellExecute = true;
            start.FileName = "notepad";
            start.Arguments = "\"" + minTestSetFinderDir + "\\MinTestSetFinder.conf\"";
            Process p = new Process();
            p.StartInfo = start;
            p.Start();

            // Blocks until the editor closes, so any edits are saved before the next step.
            p.WaitForExit();
        }

        internal void runMinTestFinder()
        {
            ProcessStartInfo start = new ProcessStartInfo();
            start.CreateNoWindow = false;
            start.RedirectStandardOutput = false;
            start.UseShellExecute = true;
            start.FileName = minTestSetFinderDir + "\\MinTestSetFinder.exe";
            start.Arguments = "\"" + minTestSetFinderDir + "\\MinTestSetFinder.conf\"";
            Process p = new Process();
            p.StartInfo = start;
            p.Start();

            // Waiting is needed because the results are read from the file that the finder writes.
            p.WaitForExit();

            StreamReader sr = new StreamReader(minTestSetFinderDir + "\\minTestSet.txt");
            string line = "";
            // The parser starts in the test-files section, and the marker lines switch sections
            // without being stored. For the lines "a.cs", "MINIUMUM TEST SET", "T1", "MAXIMUM
            // MUTANTS SET", "M3", the results are files [a.cs], tests [T1] and mutants [M3]. The
            // lists are appended to and never cleared, so repeated runs accumulate entries.
            bool readingTestFiles = true;
            bool readingTestSet = false;
            bool readingMutantsSet = false;
            while ((line = sr.ReadLine()) != null)
            {
                if (line.Contains("MINIUMUM TEST SET"))
                {
                    readingTestSet = true;
                    readingTestFiles = false;
                    readingMutantsSet = false;
                }
                else if (line.Contains("MAXIMUM MUTANTS SET"))
                {
                    readingTestSet = false;
                    readingTestFiles = false;
                    readingMutantsSet = true;
                }
                else
                    if (readingTestFiles)
                        resultTestFiles.Add(line);
                    else
                        if (readingTestSet)
                            resultTestList.Add(line);
                        else
                            if (readingMutantsSet)
                                resultMutantsList.Add(line);
            }
            sr.Close();
            int exitCode = p.ExitCode;
        }

        internal void ResultFilePreview()
        {
            ProcessStartInfo start = new ProcessStartInfo();
            start.CreateNoWindow = false;
            start.RedirectStandardOutput = false;
            start.UseShellExecute = true;
            start.FileName = "notepad";
            // Opens the finder's result file for viewing, and waits until Notepad closes.
            start.Arguments = "\"" + minTestSetFinderDir + "\\minTestSet.txt\"";
            Process p = new Process();
            p.StartInfo = start;
            p.Start();
            p.WaitForExit();
        }
    }
}
