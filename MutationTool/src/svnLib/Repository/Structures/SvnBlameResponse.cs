namespace svnLib.Repository.Structures
{
    /// <summary>
    /// The output of svn blame for one item.
    /// </summary>
    internal class SvnBlameResponse
    {
        private string output;

        public SvnBlameResponse(string output)
        {
            this.output = output;
        }
    }
}
