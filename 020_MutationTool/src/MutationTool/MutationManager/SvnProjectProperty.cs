using System.Collections.Generic;
using System.Text;
using svnLib.Repository;

namespace MutationTool.MutationManager
{
    /// <summary>
    /// The mutants committed to a repository for one original revision: the summary is kept as
    /// the revision property "mutants" of that original revision, one "revision|mutant" per line.
    /// </summary>
    public class SvnProjectProperty
    {
        private List<RevisionDescriptor> revisionSummary = new List<RevisionDescriptor>();

        public SvnProjectProperty()
        {
        }

        public List<RevisionDescriptor> RevisionSummary
        {
            get { return revisionSummary; }
        }

        /// <summary>
        /// Writes the summary onto the original revision of the repository.
        /// </summary>
        public void AssignProperty(string repository, int revision)
        {
            StringBuilder sb = new StringBuilder();
            foreach (RevisionDescriptor rd in revisionSummary)
            {
                if (sb.Length > 0)
                    sb.Append("\n");
                sb.Append(rd.ToString());
            }
            RepositoryManager.instance().propset("mutants", sb.ToString(), revision, repository);
        }
    }
}
