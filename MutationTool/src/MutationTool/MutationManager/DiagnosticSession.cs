using System.Collections.Generic;
using System.IO;

namespace MutationTool.MutationManager
{
    /// <summary>
    /// The runs of mutant generation made since the program started; each start of generation
    /// adds one run.
    /// </summary>
    public class DiagnosticSession
    {
        private List<DiagnosticRun> runs = new List<DiagnosticRun>();

        public List<DiagnosticRun> Runs
        {
            get { return runs; }
        }

        /// <summary>
        /// Writes every run, one after another, as semicolon-separated text.
        /// </summary>
        public void saveToFile(string path)
        {
            using (StreamWriter sw = new StreamWriter(path))
            {
                sw.WriteLine("Session;runs:;{0}", runs.Count);
                foreach (DiagnosticRun run in runs)
                {
                    run.saveToFile(sw);
                }
            }
        }
    }
}
