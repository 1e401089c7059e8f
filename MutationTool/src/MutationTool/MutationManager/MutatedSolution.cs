/*
 * Loads a .sln file by finding each quoted .csproj path in its text and building a MutatedProject
 * for it, then serves as the root for mutation. The solution flattens the files of every project,
 * in project order. It pushes coverage settings down to each of those files and reports whether
 * any mutable file has its compilation flag set. SelfCopyToDirectory copies the solution folder to
 * a target. With SELF_UPDATE it also rewrites the paths of the solution, its projects and their
 * files so that later work uses the copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ICSharpCode.NRefactory.Ast;
using MutationTool.MutationManager.CovarageToolsWrapper;

namespace MutationTool.MutationManager
{
    /// <summary>
    /// Obiekt dziki i mutowalny - moze zawierac wiele mutowalnych i niemutowalnych projektow
    /// </summary>
    public class MutatedSolution : MutatedObject
    {
        /// <summary>
        /// Backing field; the setter below also pushes the value to each file.
        /// </summary>
        private bool mutateOnlyCoveredCode = false;
        private bool hasCorrectCovFile = false;

        /// <summary>
        /// Tryb mutowania - mutuj kod wykonany w testach (true) lub caly kod (false)
        /// </summary>
        public bool MutateOnlyCoveredCode
        {
            get { return mutateOnlyCoveredCode; }
            // Only files listed at the time of the call get the value; files of projects added
            // later keep their own setting.
            set { mutateOnlyCoveredCode = value; foreach (MutatedFile f in ListFiles()) f.MutateOnlyCoveredFile = value; }
        }

        /// <summary>
        /// Czy skompilowano poprawnie plik coverage
        /// </summary>
        public bool HasCorrectCovFile
        {
            // Set from the result of parsing the coverage file in the CoverageFilePath setter.
            get { return hasCorrectCovFile; }
            set { hasCorrectCovFile = value; }
        }

        /// <summary>
        /// Projects in the order their paths appear in the .sln text.
        /// </summary>
        public List<MutatedProject> projects = new List<MutatedProject>();

        /// <summary>
        /// Reset to zero by ClearCounts.
        /// </summary>
        public int totalMutantsCount = 0;

        /// <summary>
        /// Changed only through the CoverageFilePath setter.
        /// </summary>
        private bool hasCoverageFile = false;
        /// <summary>
        /// Czy svlnka ma przypisany plik coverage
        /// </summary>
        public bool HasCoverageFile
        {
            get { return hasCoverageFile; }
        }

        /// <summary>
        /// Folder of the .sln file, assigned even when the extension check fails; SELF_UPDATE
        /// replaces it with the copy target.
        /// </summary>
        private string originalDirectory = "";
        /// <summary>
        /// Folder w którym zapisze się zmutowane rozwiązanie.
        /// </summary>
        public string OriginalDirectory
        {
            get { return originalDirectory; }
        }

        private string coverageFilePath = "";
        /// <summary>
        /// Ściezka do pliku coverage
        /// </summary>
        public string CoverageFilePath
        {
            get { return coverageFilePath; }
            set
            {
                // ListFiles builds a fresh list, but the file objects in it are the projects' own.
                List<MutatedFile> liscie = ListFiles();
                if (value == "")
                {
                    hasCoverageFile = false;
                    foreach (MutatedFile f in liscie)
                    {
                        f.HasCoverageFile = false;
                        f.LineCoverage.Clear();
                    }
                }
                else
                {
                    hasCoverageFile = true;
                    foreach (MutatedFile f in liscie)
                    {
                        f.HasCoverageFile = true;
                        // Old coverage lines are cleared first, so results from an earlier
                        // coverage file do not mix with the new ones.
                        f.LineCoverage.Clear();     // clear previous entries
                    }
                    // Parsing fills the files' coverage data; the path is stored even when parsing
                    // fails, and only HasCorrectCovFile records the failure.
                    CoverageToolsWrapper cbtw = new CoverageToolsWrapper(this);
                    if (cbtw.parseCoverageFile(value))
                        HasCorrectCovFile = true;
                    else
                        HasCorrectCovFile = false;
                    coverageFilePath = value;
                }
            }
        }

        /// <summary>
        /// A new list on each call, so adding to or removing from it does not change any project.
        /// </summary>
        public override List<MutatedFile> ListFiles()
        {
            List<MutatedFile> res = new List<MutatedFile>();
            foreach (MutatedProject p in projects)
            {
                res.AddRange(p.ListFiles());
            }
            return res;
        }

        /// <summary>
        /// Clears the solution's total, then each project's files through
        /// MutatedProject.ClearCounts.
        /// </summary>
        public override void ClearCounts()
        {
            totalMutantsCount = 0;
            foreach (MutatedProject p in projects)
            {
                p.ClearCounts();
            }
        }


        public MutatedSolution(System.IO.FileInfo fi)
        {
            originalDirectory = fi.Directory.FullName;
            if (fi.Extension != ".sln")
                MessageBox.Show("Konstruktor MutatedSolution(FileInfo) otrzymał plik o innym rozszerzeniu niż sln!");
            else
            {
                file = fi;
                string content = fi.OpenText().ReadToEnd();
                // For a line such as Project("{...}") = "App", "App\App.csproj", "{...}", group 1
                // is "App\App.csproj". The match runs from the first comma and quote to the last
                // "csproj" on that line.
                MatchCollection mc = Regex.Matches(content, ", \"(.+.csproj)");
                // relative to absolute paths - finding first '..'
                Regex rr = new Regex("\\.\\.\\\\");
                for (int i = 0; i < mc.Count; i++)
                {
                    Match m = mc[i];
                    DirectoryInfo di = fi.Directory;
                    // Counts "..\" anywhere in the path: "..\..\Lib\Lib.csproj" gives count 2,
                    // topFolder "..\..\" and filePath "Lib\Lib.csproj".
                    int count = rr.Matches(m.Groups[1].Value).Count;
                    string topFolder = "";
                    string filePath = "";
                    for (int j = 0; j < count; j++)
                    {
                        topFolder += "..\\";
                    }
                    if (count > 0)
                        filePath = m.Groups[1].Value.Replace(topFolder, "");
                    else
                        filePath = m.Groups[1].Value;

                    FileInfo fileInfo = new FileInfo(di.FullName + "\\" + filePath);
                    // The path as written in the .sln is kept as the project's relatedPath.
                    string relativePath = m.Groups[1].Value;

                    // Each project constructor parses its .csproj and loads referenced assemblies
                    // right away, so opening a solution can be slow.
                    MutatedProject mp = new MutatedProject(fileInfo, relativePath);
                    projects.Add(mp);
                }
            }
        }

        /// <summary>
        /// State flag (true/false) informs whether MutatedObject is
        /// recognized by the compiler. Default MutatedObject state
        /// is set to false.
        /// </summary>
        public bool CompilationFlag
        {
            // True as soon as any mutable file in any project has its flag set. False when there
            // are no projects or no such file.
            get 
            {
                foreach (MutatedProject p in projects)
                {
                    foreach (MutatedFile f in p.files)
                        if (f.Mutable && f.CompilationFlag) 
                            return true;
                }
                return false;
            }
        }


        /// <summary>
        /// Metoda kopiuje plik(i) rozwiazania do zadanej lokalizacji
        /// </summary>
        /// <param name="tarDir">Docelowy folder</param>
        /// <param name="cm">Tryb kopiowania</param>
        public override void SelfCopyToDirectory(DirectoryInfo tarDir, CopyMode cm)
        {
            try
            {
                FileInfo fi = file;
                DirectoryInfo mainDir = fi.Directory;
                // Top-level files are copied only when the solution is not already in the target
                // folder, so files are never copied onto themselves.
                if (!fi.FullName.Equals(tarDir + "\\" + fi.Name))
                {
                    foreach (FileInfo f in mainDir.GetFiles())
                    {
                        // File.Copy without overwrite throws when the target exists, so an old
                        // copy is deleted first.
                        if (File.Exists(tarDir + "\\" + f.Name))
                            File.Delete(tarDir + "\\" + f.Name);
                        File.Copy(f.FullName, tarDir + "\\" + f.Name);
                    }
                }

                // Each subfolder is replaced as a whole: an existing target folder of that name is
                // deleted recursively before CopyDirectory runs.
                foreach (DirectoryInfo d in mainDir.GetDirectories())
                {
                    if (!d.FullName.Equals(tarDir + "\\" + d.Name))
                    {
                        if (Directory.Exists(tarDir + "\\" + d.Name))
                            new DirectoryInfo(tarDir + "\\" + d.Name).Delete(true);
                        CopyDirectory(d, tarDir.FullName);
                    }
                }
                #region SELFUPDATE
                // Points the solution, its projects and their files at the copy by replacing the
                // source folder text in each full path.
                if (cm == CopyMode.SELF_UPDATE)
                {
                    file = new FileInfo(file.FullName.Replace(mainDir.FullName, tarDir.FullName));
                    originalDirectory = tarDir.FullName;
                    foreach (MutatedProject p in projects)
                    {
                        p.file = new FileInfo(p.file.FullName.Replace(mainDir.FullName, tarDir.FullName));
                        foreach (MutatedFile f in p.files)
                        {
                            f.file = new FileInfo(f.file.FullName.Replace(mainDir.FullName, tarDir.FullName));
                        }
                    }
                }
                #endregion
            }
            catch (Exception e)
            {
                // Files copied before the failure stay in the target; the error is logged and
                // shown, not rethrown.
                Utilities.LogException(e);
                MessageBox.Show(
                    "An error occured while copying Solution " + file.Name + " to directory: " + tarDir.FullName + "\n" +
                    e.Message, 
                    "File copying", 
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Copies one project or file into di, recreating the folders in its relatedPath. Solutions
        /// and assemblies are rejected with an exception.
        /// </summary>
        private void prepareDirectoryAndCopy(MutatedObject f, DirectoryInfo di)
        {
            if (f is MutatedSolution || f is MutatedAssembly )
            {
                throw new Exception("prepareDirectory");
            }

            // sprawdzanie folderu docelowego
            if (f.file.Directory.FullName.Equals(di.FullName))
                return;
            string path = "";
            if (f is MutatedFile)
                path = (f as MutatedFile).relatedPath;
            if (f is MutatedProject)
                path = (f as MutatedProject).relatedPath;


            /*
             * Relative path example:
             * ..\..\ClassLibrary1\Class1.cs
             */
            // finds first "..\" pattern
            Regex r = new Regex("\\.\\.\\\\");
            // Each "..\" stands for one level above di; the loop below assumes they all come at
            // the start of the path.
            int count = r.Matches(path).Count;

            Stack<string> s = new Stack<string>();

            // searching for topmost directory
            DirectoryInfo currentDir = di;
            string pFolderName = "";
            // For example, "..\Lib\Lib.csproj" with di C:\Out\App moves to C:\Out and leaves
            // "Lib\Lib.csproj".
            for (int i = 0; i < count && currentDir != null; i++)
            {
                currentDir = currentDir.Parent;
                path = path.Remove(0, 3);
            }
            // There are more "..\" steps than parent folders.
            if (currentDir == null)
                throw new DirectoryNotFoundException();


            // CREATION of necessary subfolders
            // when file falls directly in root (..\plik.cs) skip entire block, otherwise pFolders are out of bounds
            if (path.LastIndexOf('\\') > -1)
            {
                // if necessary path exists - don't create new one, use it
                DirectoryInfo prospectDi = new DirectoryInfo(currentDir.FullName + "\\" + path.Remove(path.LastIndexOf('\\')));
                // An existing folder is reused as the copy target.
                if (Directory.Exists(prospectDi.FullName))
                {
                    currentDir = prospectDi;
                }
                else
                {
                    // standard path - create necessary folders, push them into stack and combine them later
                    while (prospectDi != null && !prospectDi.FullName.Equals(di.FullName))
                    {
                        // Folder names are pushed up to di and then created top-down. For example,
                        // "Sub\A.cs" under C:\Out creates C:\Out\Sub.
                        s.Push(prospectDi.Name);
                        prospectDi = prospectDi.Parent;
                    }
                    // Reaching the drive root without meeting di means the folder cannot be placed
                    // under di.
                    if (prospectDi == null)
                        throw new DirectoryNotFoundException();
                    while (s.Count > 0)
                    {
                        Directory.CreateDirectory(currentDir.FullName + "\\" + s.Peek());
                        currentDir = new DirectoryInfo(currentDir.FullName + "\\" + s.Peek());
                        s.Pop();
                    }
                }
            }
            // The existing copy is deleted first, because File.Copy without overwrite would throw.
            if (File.Exists(currentDir.FullName + "\\" + f.Name))
                File.Delete(currentDir.FullName + "\\" + f.Name);
            File.Copy(f.file.FullName, currentDir.FullName + "\\" + f.Name);
        }
    }
}
