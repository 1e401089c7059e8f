// Stand-in for Visual Studio's MSTest.exe (command-line test runner), written for this project:
// MSTest.exe /testcontainer:<test dll> /resultsfile:<trx file>
// It refuses a results file that already exists, runs the tests of the container through
// NUnit's console runner (nunit-console.exe, beside this program) in this process, and writes
// the results as TRX: one UnitTestResult per test with testName, outcome and duration.
// Exit code 0 when every test passed, 1 otherwise.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace MSTest
{
    static class Program
    {
        static readonly XNamespace Trx = "http://microsoft.com/schemas/VisualStudio/TeamTest/2010";

        static int Main(string[] args)
        {
            string container = Option(args, "/testcontainer:");
            string resultsFile = Option(args, "/resultsfile:");
            if (container == null || resultsFile == null)
            {
                Console.Error.WriteLine("Usage: MSTest.exe /testcontainer:<file> /resultsfile:<file>");
                return 1;
            }
            if (File.Exists(resultsFile))
            {
                Console.Error.WriteLine("The results file " + resultsFile + " already exists; give the name of a new file.");
                return 1;
            }

            string nunitConsole = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "nunit-console.exe");
            string nunitResults = Path.GetTempFileName();
            try
            {
                AppDomain.CurrentDomain.ExecuteAssembly(nunitConsole, new[] { container, "-xml=" + nunitResults, "-nologo" });
                XElement[] cases = XDocument.Load(nunitResults).Descendants("test-case").ToArray();
                XElement results = new XElement(Trx + "Results");
                foreach (XElement c in cases)
                {
                    bool executed = (string)c.Attribute("executed") == "True";
                    string outcome = !executed ? "NotExecuted" : (string)c.Attribute("success") == "True" ? "Passed" : "Failed";
                    double seconds = executed ? double.Parse((string)c.Attribute("time"), System.Globalization.CultureInfo.InvariantCulture) : 0;
                    results.Add(new XElement(Trx + "UnitTestResult",
                        new XAttribute("testName", MethodName((string)c.Attribute("name"))),
                        new XAttribute("outcome", outcome),
                        new XAttribute("duration", TimeSpan.FromSeconds(seconds).ToString(@"hh\:mm\:ss\.fffffff"))));
                }
                new XDocument(new XElement(Trx + "TestRun", new XAttribute("name", Path.GetFileName(container)), results)).Save(resultsFile);
                Console.WriteLine("Results file: " + resultsFile);
                return cases.All(c => (string)c.Attribute("executed") != "True" || (string)c.Attribute("success") == "True") ? 0 : 1;
            }
            finally
            {
                File.Delete(nunitResults);
            }
        }

        static string Option(string[] args, string prefix)
        {
            string arg = args.FirstOrDefault(a => a.StartsWith(prefix, StringComparison.OrdinalIgnoreCase));
            return arg == null ? null : arg.Substring(prefix.Length).Trim('"');
        }

        /// <summary>
        /// TRX names a test by its method: "Ns.Fixture.Method(1,2)" gives "Method(1,2)".
        /// </summary>
        static string MethodName(string fullName)
        {
            int paren = fullName.IndexOf('(');
            string head = paren < 0 ? fullName : fullName.Substring(0, paren);
            return fullName.Substring(head.LastIndexOf('.') + 1);
        }
    }
}
