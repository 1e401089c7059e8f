using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MutationTool.MutationManager.CovarageToolsWrapper
{
    /// <summary>
    /// Reads a plain-text coverage file (.txt), one source line per text line:
    ///     &lt;source file path&gt;;&lt;line number&gt;;&lt;visit count&gt;
    /// A visit count other than 0 means covered. Empty lines and lines starting with '#' are
    /// skipped. Each file of the solution takes the entries of the recorded path with which it
    /// shares the longest trailing part (see commonPart).
    /// </summary>
    public class TesterCoverageFileParser : CoverageFileParser
    {
        public TesterCoverageFileParser()
            : base()
        {
        }

        public override bool parseFile(string fileName, MutatedSolution ms)
        {
            try
            {
                // recorded path -> line -> covered (a line visited in any entry is covered)
                Dictionary<string, Dictionary<int, bool>> recorded = new Dictionary<string, Dictionary<int, bool>>();
                foreach (string raw in File.ReadAllLines(fileName))
                {
                    string line = raw.Trim();
                    if (line.Length == 0 || line.StartsWith("#"))
                        continue;
                    // the path may itself hold ';', so the two numbers are taken from the right
                    int second = line.LastIndexOf(';');
                    int first = line.LastIndexOf(';', second - 1);
                    string path = line.Substring(0, first).Trim().ToLower();
                    int lineNo = Convert.ToInt32(line.Substring(first + 1, second - first - 1).Trim());
                    bool covered = Convert.ToInt32(line.Substring(second + 1).Trim()) != 0;

                    if (!recorded.ContainsKey(path))
                        recorded.Add(path, new Dictionary<int, bool>());
                    Dictionary<int, bool> lines = recorded[path];
                    lines[lineNo] = (lines.ContainsKey(lineNo) && lines[lineNo]) || covered;
                }

                foreach (MutatedFile file in ms.ListFiles())
                {
                    string best = null;
                    int bestLength = 0;
                    foreach (string path in recorded.Keys)
                    {
                        int length = commonPart(path, file.Path.ToLower()).Length;
                        if (length > bestLength)
                        {
                            bestLength = length;
                            best = path;
                        }
                    }
                    if (best == null)
                    {
                        file.HasCoverageFile = false;
                        continue;
                    }
                    file.LineCoverage = runs(recorded[best].Where(p => p.Value).Select(p => p.Key));
                    file.LineNotCoverage = runs(recorded[best].Where(p => !p.Value).Select(p => p.Key));
                    file.HasCoverageFile = true;
                    file.HasNotCoverageFile = true;
                }
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Consecutive line numbers joined into runs: {3,4,5,9} gives (3,2) and (9,0).
        /// </summary>
        private static List<Coverage> runs(IEnumerable<int> lineNumbers)
        {
            List<Coverage> result = new List<Coverage>();
            int start = 0, previous = 0;
            bool open = false;
            foreach (int n in lineNumbers.OrderBy(x => x))
            {
                if (open && n == previous + 1)
                {
                    previous = n;
                    continue;
                }
                if (open)
                    result.Add(new Coverage(start, previous - start));
                start = previous = n;
                open = true;
            }
            if (open)
                result.Add(new Coverage(start, previous - start));
            return result;
        }
    }
}
