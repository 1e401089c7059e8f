/*
 * Abstract base for a code entity under mutation, wrapped around a FileInfo that must be set
 * before Path, Name or ToString are used. Mutant limits are read live from the MutationManager.Me
 * singleton, and repository data sits in plain properties. PathInRepository maps the local path
 * onto RepositoryUrl. The class hierarchy is built lazily on first access and cached,
 * CopyDirectory gives subclasses a recursive replace-and-copy, and ClearParsed marks every file
 * returned by ListFiles as unparsed.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MutationTool.MutationManager
{
    public abstract class MutatedObject
    {
        #region abstract & virtual methods

        public abstract List<MutatedFile> ListFiles();
        public abstract void ClearCounts();
        public FileInfo file;

        public decimal GeneralMaxMutantNumber
        {
            get { return MutationManager.Me.MutantsLimitGeneralMaxNumber; }
        }

        /// <summary>
        /// Read once at construction from MutationManager.Me; the GeneralMaxMutantNumber property
        /// reads the current value on every call instead.
        /// </summary>
        private decimal generalMaxMutantNumber = MutationManager.Me.MutantsLimitGeneralMaxNumber;
        private string repository = null;
        public string Repository
        {
            get { return repository; }
            set { repository = value; }
        }
        private int revision = 0;
        public int Revision
        {
            get { return revision; }
            set { revision = value; }
        }

        public bool GeneralLimitFlag
        {
            // Like GeneralMaxMutantNumber, this reads the singleton's current setting on every
            // access.
            get { return MutationManager.Me.MutantsLimitGeneralFlag; }
        }	


        /// <summary>
        /// Returns The most-mutated but still the actual entity's path
        /// </summary>
        public string Path
        {
            get
            {
                return file.FullName;
            }
        }

        public string PathInRepository
        {
            get
            {
                // Repository only decides between null and a result; the mapping itself uses
                // RepositoryUrl, which defaults to empty. Example: OriginalCodePath C:\orig,
                // RepositoryUrl R and file C:\orig\src\A.cs give R\src\A.cs, then R\src\, then
                // R/src/. Every occurrence of Name is removed, not only the last segment.
                if (this.repository != null)
                {
                    return
                    file.FullName.Replace(
                        MutationManager.Me.OriginalCodePath, RepositoryUrl)
                        .Replace(Name, "")
                        .Replace("\\", "/");

                }
                else 
                {
                    return null;
                }
            }

        }

        public override string ToString()
        {
            return Name;
        }

        public string Name
        {
            get { return file.Name; }
        }
        #endregion
        public MutationTool.TreeAnalizer.InheritanceStructure ClassHierarchies
        {
            get
            {
                // The hierarchy is built once per object, and ClearParsed does not reset
                // _classHierarchies.
                if (_classHierarchies == null)
                {
                    MutationTool.TreeAnalizer.ClassHierarchyBuilder chb = new MutationTool.TreeAnalizer.ClassHierarchyBuilder();
                    this._classHierarchies = chb.buildClassHierarchy(this);
                }
                return _classHierarchies;
            }
        }

        public abstract void SelfCopyToDirectory(DirectoryInfo di, CopyMode cm);

        protected void CopyDirectory(DirectoryInfo sourceDir, string tarDir)
        {
            // Example: sourceDir lib and tarDir D:\out give D:\out\lib. Any existing tree there is
            // deleted first, so File.Copy never meets an existing file and the result replaces the
            // old tree instead of merging with it.
            string targetPath = tarDir + "\\" + sourceDir.Name;
            if (Directory.Exists(targetPath)) 
                Directory.Delete(targetPath, true);
            DirectoryInfo targetDir = new DirectoryInfo(tarDir).CreateSubdirectory(sourceDir.Name);

            foreach (FileInfo fi in sourceDir.GetFiles())
            {
                File.Copy(fi.FullName, targetPath + "\\" + fi.Name);
            }
            // Each subdirectory recurses with the new target directory as tarDir, which rebuilds
            // the whole tree below it.
            foreach (DirectoryInfo di in sourceDir.GetDirectories())
                CopyDirectory(di, tarDir + "\\" + sourceDir.Name);

        }
        public string RepositoryUrl=""; 
        protected MutationTool.TreeAnalizer.InheritanceStructure _classHierarchies = null;
        internal void ClearParsed()
        {
            // ListFiles is abstract, so what happens with an empty list or a failing listing
            // depends on the subclass.
            foreach (var mf in this.ListFiles())
            {
                mf.IsParsed = false;
            }
        }

    }
}
