namespace MutationTool.MutationManager
{
    /// <summary>
    /// A run of source lines with the same coverage: a start line and the extra lines after it,
    /// so Coverage(3, 2) stands for lines 3, 4 and 5.
    /// </summary>
    public class Coverage
    {
        private int startLine;
        private int extraLines;

        public Coverage(int startLine, int extraLines)
        {
            this.startLine = startLine;
            this.extraLines = extraLines;
        }

        public int EndLine
        {
            get { return startLine + extraLines; }
        }

        /// <summary>
        /// True when the run shares at least one line with [begin, end].
        /// </summary>
        public bool overlaps(int begin, int end)
        {
            return begin <= EndLine && end >= startLine;
        }
    }
}
