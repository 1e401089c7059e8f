using System.IO;

namespace MutationTool.MutationManager.Utilites
{
    public static class IOUtilities
    {
        /// <summary>
        /// Copies the contents of source, recursively and including .svn folders, into target
        /// (created when missing), overwriting files of the same name. Unlike
        /// MutatedObject.CopyDirectory, source itself does not become a subfolder.
        /// </summary>
        public static void copyDirectory(string source, string target)
        {
            DirectoryInfo src = new DirectoryInfo(source);
            Directory.CreateDirectory(target);
            foreach (FileInfo fi in src.GetFiles())
            {
                fi.CopyTo(Path.Combine(target, fi.Name), true);
            }
            foreach (DirectoryInfo di in src.GetDirectories())
            {
                copyDirectory(di.FullName, Path.Combine(target, di.Name));
            }
        }
    }
}
