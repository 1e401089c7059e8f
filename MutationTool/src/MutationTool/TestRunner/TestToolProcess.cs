using System.Diagnostics;
using System.IO;

namespace MutationTool.TestRunner
{
    /// <summary>
    /// Starts an external testing tool and waits for it a limited time.
    /// </summary>
    internal static class TestToolProcess
    {
        /// <summary>
        /// The program builds its paths with '\'; a tool started on a system with another separator
        /// gets that one.
        /// </summary>
        internal static string LocalPath(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Runs the tool and blocks until it exits; a tool still running after delay seconds (tests
        /// of a mutant that loops) is stopped. True when the tool wrote the result file; its exit
        /// code is not read, as it is non-zero whenever a test fails.
        /// </summary>
        internal static bool Run(string tool, string arguments, string resultFile, int delay)
        {
            ProcessStartInfo start = new ProcessStartInfo(LocalPath(tool), arguments);
            start.UseShellExecute = false;
            start.CreateNoWindow = true;
            using (Process p = Process.Start(start))
            {
                if (!p.WaitForExit(delay * 1000))
                {
                    p.Kill();
                    p.WaitForExit();
                    return false;
                }
            }
            return File.Exists(LocalPath(resultFile));
        }
    }
}
