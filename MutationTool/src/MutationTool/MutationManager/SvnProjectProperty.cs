using System;
using System.Collections.Generic;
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
        /// Writes the summary onto the original revision of the repository, after the lines the
        /// property already holds (those of other operators and runs), each line once.
        /// </summary>
        public void AssignProperty(string repository, int revision)
        {
            string old = RepositoryManager.instance().propget("mutants", revision, repository);
            List<string> lines = new List<string>((old ?? "").Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
            foreach (RevisionDescriptor rd in revisionSummary)
            {
                if (!lines.Contains(rd.ToString()))
                    lines.Add(rd.ToString());
            }
            RepositoryManager.instance().propset("mutants", string.Join("\n", lines.ToArray()), revision, repository);
        }
    }
}
