/*
 * Metadata for one mutation kept in a repository: source path, operator name, number, revision and
 * target paths. There are two storage routes. AssignPropertyFile writes the values to a text file
 * in Directory and adds it through RepositoryManager. ConfigureProperty and AssignProperty read
 * and write the same values as the revision properties "operator", "number" and "path".
 * ConfigureProperty sets RepositoryPath and Revision before reading, and AssignProperty needs both
 * to be set beforehand.
 */
using System;
using System.IO;
using svnLib.Repository.Structures;

namespace svnLib.Repository.Svn
{
    class SVNRevisionProperty
    {

        /// <summary>
        /// Gets or sets the path
        /// </summary>
        public String Path { 
            get {
                return path;
            }
            set {
                path = value;
            }
        }


        /// <summary>
        /// Gets or sets the operator name
        /// </summary>
        public String OperatorName
        {
            get
            {
                return operatorName;
            }
            set
            {
                operatorName = value;
            }
        }


        /// <summary>
        /// Gets or sets the number
        /// </summary>
        public int Number
        {
            get
            {
                return number;
            }
            set
            {
                number = value;
            }
        }

        /// <summary>
        /// Gets or sets the revision
        /// </summary>
        public int Revision
        {
            get
            {
                return revision;
            }
            set
            {
                revision = value;
            }
        }

        /// <summary>
        /// Gets or sets the repository path
        /// </summary>
        public String RepositoryPath
        {
            get
            {
                return repositoryPath;
            }
            set
            {
                repositoryPath = value;
            }
        }

  

        /// <summary>
        /// Gets or sets the assignements folder
        /// </summary>
        public String Directory
        {
            get
            {
                return directory;
            }
            set
            {
                directory = value;
            }
        }

        /// <summary>
        /// Assign properties
        /// </summary>
        public void AssignPropertyFile()
        {
            StreamWriter file = null;
            // The metadata file is always MReadme.txt inside Directory. If Directory is empty, the
            // file is MReadme.txt in the current directory.
            String fileName = System.IO.Path.Combine(Directory, FileName);
            try
            {
                // CreateText overwrites any existing file at this path.
                file = File.CreateText(fileName);
                file.WriteLine(Path);
                // The file has three lines: Path, then operator and number joined by a bar, then
                // Revision. For example, operator "AOR" with number 3 gives the line "AOR|3".
                file.WriteLine(OperatorName + "|" + Number);
                file.WriteLine(Revision);
                
            }
            finally
            {
                // Closing in finally flushes and releases the file even if a write throws; the
                // exception still propagates, and the add below is skipped.
                if (file != null)
                    file.Close();
            }

            

            // The file is added to the repository only if it exists after writing.
            if (File.Exists(fileName))
            {
                RepositoryManager.instance().add(fileName);
                
            }


        }


        /// <summary>
        /// Unset fields stay empty strings or 0, and they are written that way.
        /// </summary>
        private String path = "";
        private String operatorName = "";
        private int number = 0;
        private int revision = 0;
        private String repositoryPath = "";
        private String FileName = "MReadme.txt";
        private String directory = "";

        public void ConfigureProperty(String repository, int rev)
        {
            RepositoryPath = repository;
            Revision = rev;

            // Reads with the revision field, which was set through Revision just above, so it
            // equals rev.
            OperatorName = RepositoryManager.instance().propget("operator", revision, repository);
            // Convert.ToInt32 turns a null string into 0 and throws FormatException on non-numeric
            // text.
            Number = Convert.ToInt32(RepositoryManager.instance().propget("number", rev, repository));
            Path = RepositoryManager.instance().propget("path", revision, repository);
        }

        internal void AssignProperty()
        {
            RepositoryManager.instance().propset("operator", OperatorName, Revision, RepositoryPath);
            // The number is stored as decimal text, so ConfigureProperty can parse it back.
            RepositoryManager.instance().propset("number", Number.ToString() , Revision, RepositoryPath);
            RepositoryManager.instance().propset("path", Path, Revision, RepositoryPath);
        }
    }
}
