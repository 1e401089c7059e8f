/*
 * Pairs a revision number with the mutant committed in it, fixed at construction;
 * SvnProjectProperty writes these pairs as lines of its "mutants" property.
 */
namespace MutationTool.MutationManager
{
    /// <summary>
    /// A repository revision holding one committed mutant, e.g. revision 5 for "ROR_3".
    /// </summary>
    public class RevisionDescriptor
    {
        private int revision;
        private string mutantName;

        public RevisionDescriptor(int revision, string mutantName)
        {
            this.revision = revision;
            this.mutantName = mutantName;
        }

        public int Revision
        {
            get { return revision; }
        }

        public string MutantName
        {
            get { return mutantName; }
        }

        public override string ToString()
        {
            // Revision 5 with "ROR_3" gives "5|ROR_3", the exact text AssignProperty compares
            // against existing lines to skip duplicates.
            return revision + "|" + mutantName;
        }
    }
}
