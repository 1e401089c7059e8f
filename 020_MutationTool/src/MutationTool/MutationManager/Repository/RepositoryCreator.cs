using System.IO;
using svnLib.Repository;

namespace MutationTool.MutationManager.Repository
{
    /// <summary>
    /// Loads or creates the repository chosen in the SVN Repository Creator and uploads a project
    /// folder into it, through RepositoryManager. A Local repository is a folder (created with
    /// svnadmin) reached as file:///; a remote one is reached as svn://.
    /// </summary>
    internal class RepositoryCreator
    {
        private string svnExecFilePath = "";
        private string repositoryPath = "";
        private string uploadedProjectPath = "";
        private RepositoryType repositoryType = RepositoryType.Local;

        public string SvnExecFilePath
        {
            set { svnExecFilePath = value; }
        }

        /// <summary>
        /// The repository folder (Local) or host and path (remote), without the protocol.
        /// </summary>
        public string RepositoryPath
        {
            set { repositoryPath = value; }
        }

        /// <summary>
        /// The local project folder; it is uploaded as a folder of the same name.
        /// </summary>
        public string UploadedProjectPath
        {
            set { uploadedProjectPath = value; }
        }

        public RepositoryType RepositoryType
        {
            get { return repositoryType; }
            set { repositoryType = value; }
        }

        private string RepositoryUrl
        {
            get
            {
                string path = repositoryPath.Replace('\\', '/').TrimEnd('/');
                if (repositoryType == RepositoryType.Local)
                    return "file:///" + path.TrimStart('/');
                return "svn://" + path;
            }
        }

        /// <summary>
        /// True when svn is set and the repository answers with its revision.
        /// </summary>
        public bool canUploadProject()
        {
            return File.Exists(svnExecFilePath) && repositoryPath != ""
                && RepositoryManager.instance().getRevisionsCount(RepositoryUrl) >= 0;
        }

        public bool existRepo()
        {
            return RepositoryManager.instance().existRepo(RepositoryUrl);
        }

        public bool createRepo()
        {
            return RepositoryManager.instance().createRepo(repositoryPath);
        }

        public bool uploadProject()
        {
            string projectName = new DirectoryInfo(uploadedProjectPath).Name;
            return RepositoryManager.instance().uploadFolder(RepositoryUrl + "/" + projectName, uploadedProjectPath);
        }
    }
}
