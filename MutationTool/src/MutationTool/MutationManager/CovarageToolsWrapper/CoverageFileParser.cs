using System;
using System.Collections.Generic;

namespace MutationTool.MutationManager.CovarageToolsWrapper
{
    /// <summary>
    /// Reads one kind of coverage file and gives the files of a solution their covered and
    /// uncovered lines.
    /// </summary>
    public abstract class CoverageFileParser
    {
        public CoverageFileParser()
        {
        }

        /// <summary>
        /// True when the file was read; the solution's files then hold the lines found for them.
        /// </summary>
        public abstract bool parseFile(string fileName, MutatedSolution ms);

        /// <summary>
        /// The trailing path segments two paths share, compared without regard to the separator
        /// ('\' or '/'), e.g. "lib\calc.cs" for "c:\a\lib\calc.cs" and "/home/b/lib/calc.cs";
        /// "" when even the file names differ. The coverage file is recorded at another root,
        /// so the longest common part names the matching file.
        /// </summary>
        protected string commonPart(string a, string b)
        {
            char[] separators = new char[] { '\\', '/' };
            string[] pa = a.Split(separators, StringSplitOptions.RemoveEmptyEntries);
            string[] pb = b.Split(separators, StringSplitOptions.RemoveEmptyEntries);
            List<string> common = new List<string>();
            for (int i = pa.Length - 1, j = pb.Length - 1; i >= 0 && j >= 0 && pa[i] == pb[j]; i--, j--)
            {
                common.Insert(0, pa[i]);
            }
            return string.Join("\\", common.ToArray());
        }
    }
}
