using System;
using System.IO;
using System.Runtime.InteropServices;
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

        /// <summary>
        /// Creates the repository folder with svnadmin. Each mutant committed into it gets revision
        /// properties, which svn lets change only when the repository's pre-revprop-change hook
        /// exits with 0; a new repository has no such hook, so one that allows every change is
        /// installed.
        /// </summary>
        public bool createRepo()
        {
            if (!RepositoryManager.instance().createRepo(repositoryPath))
                return false;
            string hook = Path.Combine(Path.Combine(repositoryPath, "hooks"), "pre-revprop-change");
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                File.WriteAllText(hook, "#!/bin/sh\nexit 0\n");
                return chmod(hook, 0x1ED) == 0; // rwxr-xr-x
            }
            File.WriteAllText(hook + ".bat", "@exit 0\r\n");
            return true;
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int chmod(string path, uint mode);

        public bool uploadProject()
        {
            string projectName = new DirectoryInfo(uploadedProjectPath).Name;
            return RepositoryManager.instance().uploadFolder(RepositoryUrl + "/" + projectName, uploadedProjectPath);
        }
    }
}
