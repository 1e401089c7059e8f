/*
 * Picks a coverage-file parser from the path's extension and passes it the path together with the
 * MutatedSolution given to the constructor. The parser's own result is returned. An unknown
 * extension, or any exception while parsing, is logged and shown as a warning box, and the method
 * then returns false instead of throwing.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace MutationTool.MutationManager.CovarageToolsWrapper
{
    public class CoverageToolsWrapper
    {
        private MutatedSolution ms;

        #region Constructors

        public CoverageToolsWrapper(MutatedSolution ms)
        {
            this.ms = ms;
        }

        #endregion
        
        #region Members

        /// <summary>
        /// Parse coverage file depending of the file type. 
        /// </summary>
        /// <param name="value">Path to coverage file.</param>
        /// <returns>True if parsing completed successfully. 
        /// False if parsing completed with an error.</returns>
        public bool parseCoverageFile(string value)
        {
            try
            {
                CoverageFileParser parser = null;

                // The extension test is case-sensitive, so "run.XML" matches no branch and ends in
                // the catch with a false result.
                if (value.EndsWith(".txt"))
                    parser = new TesterCoverageFileParser();
                else if (value.EndsWith(".xml"))
                    parser = new NCoverCoverageFileParser();
                else if (value.EndsWith(".coverage"))
                    parser = new VSCoverageFileParser();
                else
                    throw new Exception("Invalid coverage file!");

                return parser.parseFile(value, this.ms);
            }
            catch (Exception ex)
            {
                // Errors never reach the caller, which only sees false.
                Utilities.LogException(ex);
                MessageBox.Show(@"An error in coverage file occured", "Coverage", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }
        #endregion
    }
}
