/*
 * Holds the fixed details of one mutant in an SVN repository, set once by the constructor and
 * exposed read-only. The constructor turns the path's backslashes into forward slashes, and
 * ToString joins project and mutant name with an underscore. A private helper drops a file path's
 * leading segments that match the repository's segments read from its end.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace svnLib.Repository.Structures
{
    public class SvnMutantInfo
    {
        private string repository;
        public string Repository
        {
            get
            {
                return repository;
            }
        }

        private int revision;
        public int Revision
        {
            get
            {
                return revision;
            }
        }

        private string filePath;
        public string FilePath
        {
            get
            {
                return filePath;
            }
        }

        private int originalRevision;
        public int OriginalRevision
        {
            get
            {
                return originalRevision;
            }
        }

        private string projectName;
        public string ProjectName
        {
            get
            {
                return projectName;
            }
        }

        private string mutantName;
        public string MutantName
        {
            get
            {
                return mutantName;
            }
        }

        public SvnMutantInfo(string repository, int revision, string filePath, int originalRevision, string projectName, string mutantName)
        {
            this.repository = repository;
            this.revision = revision;
            // Backslashes become '/', so the path uses the separator getCorrectFilePath splits on;
            // a null filePath throws here.
            this.filePath = filePath.Replace('\\', '/');
            this.originalRevision = originalRevision;
            this.projectName = projectName;
            this.mutantName = mutantName;
        }

        private string getCorrectFilePath(string filePath, string repository)
        {
            bool shortest = false;
            int position = 0;

            string[] fileParts = filePath.Split('/');
            string[] repositoryParts = repository.Split('/');

            // Empty parts from leading, trailing or doubled slashes are left out before comparing.
            List<string> fileSegments = new List<string>();
            List<string> repositorySegments = new List<string>();

            foreach (string s in fileParts)
            {
                if (s != "")
                {
                    fileSegments.Add(s);
                }
            }

            foreach (string s in repositoryParts)
            {
                if (s != "")
                {
                    repositorySegments.Add(s);
                }
            }

            while (!shortest)
            {
                if (fileSegments.Count <= position || repositorySegments.Count <= position) break;

                // Pairs the file's first segment with the repository's last, its second with the
                // second-last, and so on; e.g. repository a/b/c and file c/b/x match twice, so
                // position ends at 2.
                if (repositorySegments[repositorySegments.Count - 1 - position] == fileSegments[position])
                {
                    position++;
                }
                else
                {
                    break;
                }
            }

            StringBuilder sb = new StringBuilder();

            // Rebuilds the unmatched rest with a slash before each segment, giving /x in that
            // example, or an empty string when every file segment matched.
            for (int i = position; i < fileSegments.Count; i++)
            {
                sb.Append('/');
                sb.Append(fileSegments[i]);
            }

            return sb.ToString();
        }

        public override string ToString()
        {
            // A null name is concatenated as empty text, so the result is never null.
            return projectName + "_" + mutantName;
        }
    }
}
