/*
 * Wraps an SvnClient behind one shared instance and turns the text output of Subversion commands
 * into values the rest of the program uses. Calls that reach a repository url pass the default
 * user name and password from SvnAuthenticationManager, while working-copy calls such as add,
 * cleanup and propset on a path pass none. The parsing methods split the command output into lines
 * and pick revision numbers, log entries, list items or blame lines out of them. Several of them
 * return null or false when the output is missing or does not fit the expected shape. Revision
 * numbers are kept as strings and compared after int.Parse.
 */
using System;
using System.Collections.Generic;
using svnLib.Repository.Structures;
using svnLib.Repository.Svn;
using System.Text.RegularExpressions;

namespace svnLib.Repository
{
    class RepositoryManager
    {
        static RepositoryManager me = null;
        /// <summary>
        /// Created on the first call and returned on every later one.
        /// </summary>
        public static RepositoryManager instance()
        {
            if (me == null)
                me = new RepositoryManager();

            return me;
        }

        SvnClient client = new SvnClient();

        public void checkout(string url, string dest)
        {
            client.checkout(url, dest, SvnAuthenticationManager.getDefaultUserName(), SvnAuthenticationManager.getDefaultPassword());
        }

        public void propset(string propertyName, string propertyValue, string path)
        {
            client.propset(propertyName, propertyValue, path);
        }

        public String propset(string propertyName, string propertyValue, int revision, string url)
        {
            return client.propset(propertyName, propertyValue, revision, url);
        }

        public String propget(string propertyName, string target)
        {
            return client.propget(propertyName, target);
        }

        public String propget(string propertyName, int revision, string url)
        {
            return client.propget(propertyName, revision, url);
        }

        public void cleanup(string dir)
        {
            client.cleanup(dir);
        }

        public void checkout(string url, string dest, string revNum)
        {
            client.checkout(url, dest, revNum, SvnAuthenticationManager.getDefaultUserName(), SvnAuthenticationManager.getDefaultPassword());
        }

        public void importFolder(string destination, string source)
        {
            client.import(source, destination, SvnAuthenticationManager.getDefaultUserName(), SvnAuthenticationManager.getDefaultPassword());
        }

        public void add(string fileName)
        {
            client.add(fileName);
        }

        public void AddFolder(string url)
        {
            client.mkdir(url, SvnAuthenticationManager.getDefaultUserName(), SvnAuthenticationManager.getDefaultPassword());
        }

        public void delFolder(string url)
        {
            client.delete(url, SvnAuthenticationManager.getDefaultUserName(), SvnAuthenticationManager.getDefaultPassword());
        }

        public string commit(string destination, string source)
        {
            string outp = client.commit(source, SvnAuthenticationManager.getDefaultUserName(), SvnAuthenticationManager.getDefaultPassword());
            if (outp != null)
            {
                // Output is split on CR and LF with empty pieces removed, and the first run of
                // digits on the last remaining line is returned; "Committed revision 42." gives
                // "42", while no lines or no digits give null.
                string[] lines = outp.Split(new char[2] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                if (lines.Length == 0)
                    return null;
                string last = lines[lines.Length - 1];
                Regex numPattern = new Regex(@"[0-9]+");
                if (!numPattern.IsMatch(last))
                    return null;
                return numPattern.Match(last).Value;            
            }
            else
                return null;
        }

        public List<SvnProject> getProjectList(string projectRepoPath, Revision start, Revision end)
        {
            // All revisions are fetched (limit 0) and filtered to the inclusive range start..end
            // by numeric value; each revision that passes costs one list call.
            List<Revision> revs = getRevisionsList(projectRepoPath, 0);
            List<SvnProject> projects = new List<SvnProject>();
            foreach (Revision r in revs)
                if (int.Parse(r.number) >= int.Parse(start.number) && int.Parse(r.number) <= int.Parse(end.number))
                    projects.Add(getProject(projectRepoPath, r));

            return projects;
        }
        public List<SvnProject> getProjectsList(string projectRepoPath)
        {
            List<Revision> revs = getRevisionsList(projectRepoPath, 0);
            List<SvnProject> projects = new List<SvnProject>();
            foreach (Revision r in revs)
                projects.Add(getProject(projectRepoPath, r));

            return projects;
        }

        public SvnProject getProject(string projectRepoPath, Revision r)
        {
            if (r == null)
            {
                // A null revision shows an error dialog and returns null instead of a project.
                System.Windows.Forms.MessageBox.Show("Unexpected repository response. Check if SVN server is running and corectness of an url", "SVN Connection", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return null;
            }
            
            // The path is made to end with '/', which the ShortName steps below rely on.
            if (projectRepoPath[projectRepoPath.Length - 1] != '/')
                projectRepoPath += '/';
            string outp = client.list(projectRepoPath, int.Parse(r.number), SvnAuthenticationManager.getDefaultUserName(), SvnAuthenticationManager.getDefaultPassword());            

            SvnProject p = new SvnProject();
            string[] items = outp.Split('\n');
            p.Items = new List<string>();
            // The last piece after splitting on '\n' is skipped, which is empty when the output
            // ends with a newline; Trim also removes the '\r' of CRLF endings.
            for (int i = 0; i < items.Length-1; i++ )
                p.Items.Add(items[i].Trim());
            p.Revision = r;
            p.Name = projectRepoPath;
            string pathWithoutSlash = projectRepoPath;
            if(projectRepoPath[projectRepoPath.Length-1]=='/')
                pathWithoutSlash = projectRepoPath.Substring(0, projectRepoPath.Length-1);
            // ShortName is the last path segment plus '/': "a/b/proj/" gives "proj/".
            p.ShortName = pathWithoutSlash.Substring(pathWithoutSlash.LastIndexOf('/')+1) + '/';

            // Items are sorted with String.Compare, which is culture-sensitive and case-aware.
            p.Items.Sort(new StringComparer());
            return p;
        }

        public List<Revision> getRevisionsList(string repoPath, int limit)
        {
            // limit is forwarded to the log call; the callers in this class pass 0.
            string outp = client.log(repoPath, SvnAuthenticationManager.getDefaultUserName(), SvnAuthenticationManager.getDefaultPassword(), limit);

            List<string> lines = new List<string>(outp.Split('\n'));
            List<Revision> revList = new List<Revision>();
            foreach(string line in lines)
                if (line.StartsWith("r"))
                {
                    // Only lines starting with "r" that split into at least four '|' fields count
                    // as entries; "r12 | user | date | 1 line" gives number "12" once the leading
                    // 'r' is dropped, while changes keeps its surrounding spaces.
                    string[] elements = line.Split(new char[1] { '|' });
                    if (elements.Length < 4)
                        continue;
                    Revision rev = new Revision();
                    rev.number = elements[0].Substring(1).Trim();
                    rev.user = elements[1].Trim();
                    rev.date = elements[2].Trim();
                    rev.changes = elements[3];
                    revList.Add(rev);
                }

            // Sorting by parsed number puts r9 before r10, which plain string order would not.
            revList.Sort(new RevisionNumberComparer());
            return revList;
        }

        /// <summary>
        /// Walks revisions upward from startRevNo+1 and reads mutant.mutInfo at each one. It stops
        /// at the first revision where the file cannot be read or lacks a three-capital-letter Name
        /// or a Number tag. Each hit maps operator name plus the number as an integer to that
        /// revision; Name "ABC" with Number "007" gives key "ABC7".
        /// </summary>
        public Dictionary<String,int> getMutantsNameVsRev(string repoPath, int startRevNo)
        {
            Dictionary<String,int> result = new Dictionary<string,int>();

            Int32 counter = startRevNo + 1;

            while (true)
            {
                Regex opNamePattern = new Regex(@"<Name>(?<opName>[A-Z]{3})</Name>");
                Regex mutNumberPattern = new Regex(@"<Number>(?<mutNumber>[0-9]*)</Number>");
                string fileText = client.cat(repoPath + "/mutant.mutInfo", counter);
                
                if (fileText == null)
                    break;

                string opName, mutNumber;
                Match mOp, mMut;
                mOp = opNamePattern.Match(fileText);
                mMut = mutNumberPattern.Match(fileText);

                if (mOp.Success && mMut.Success)
                {
                    result.Add(mOp.Groups["opName"].Value + Convert.ToInt32(mMut.Groups["mutNumber"].Value), counter);
                }
                else
                {
                    break;
                }

                counter++;
            }
            return result;
        }

        public SvnBlameResponse blame(string item)
        {
            string outp = client.blame(item);
            // Blame output is accepted only when exactly three lines match the pattern: optional
            // spaces, a revision number, spaces, a '-' and text up to CRLF; anything else gives
            // null.
            Regex blameLinePattern = new Regex(@"[\s]*[\d]+[\s]+-[^\r]+\r\n");

            if (outp != null)
            {
                MatchCollection m = blameLinePattern.Matches(outp);
                if (m.Count == 3)
                {
                    return new SvnBlameResponse(outp);
                }
                else
                    return null;
            }
            else
                return null;
        }

        public SvnBlameResponse blame(string item, int revision)
        {
            // Same three-line check as the overload without a revision.
            string outp = client.blame(item, revision);
            Regex blameLinePattern = new Regex(@"[\s]*[\d]+[\s]+-[^\r]+\r\n");

            if (outp != null)
            {
                MatchCollection m = blameLinePattern.Matches(outp);
                if (m.Count == 3)
                {
                    return new SvnBlameResponse(outp);
                }
                else
                    return null;
            }
            else
                return null;
        }

        public String cat(string item, int revision)
        {
            return client.cat(item,revision);            
        }

        internal void update(string workingCopy, string revNum)
        {
            client.update(workingCopy, revNum, SvnAuthenticationManager.getDefaultUserName(), SvnAuthenticationManager.getDefaultPassword());
        }

        internal bool existRepo(string repositoryPath)
        {
            string output = client.repoInfo(repositoryPath);
            // More than two non-empty lines of info output count as an existing repository.
            string[] lines = output.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length > 2)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Reads the latest revision from the info output, matching the label "Wersja:" (Polish)
        /// or "Revision:". Returns -1 when the label is absent or the number does not parse.
        /// </summary>
        internal int getRevisionsCount(string repositoryPath)
        {
            int maxRevisionNumber = -1;
            string output = client.repoInfo(repositoryPath);
            string pattern = "(Wersja|Revision): (?<Version>[0-9]*)";
            Regex rv = new Regex(pattern);
            Match mv = rv.Match(output);
            if (mv.Success)
            {
                // When the label matches with no digits, TryParse fails and sets the result to 0,
                // so -1 remains only when no label is found.
                int.TryParse(mv.Groups["Version"].Value, out maxRevisionNumber);
            }
            return maxRevisionNumber;
        }

        internal bool uploadFolder(string fullRepositoryPath, string uploadedProjectPath)
        {
            string outp = client.uploadProject(uploadedProjectPath, fullRepositoryPath);
            // Any non-null output from the client counts as success.
            if (outp != null)
                return true;
            else
                return false;
        }

        internal bool createRepo(string fullRepositoryPath)
        {
            string outp = client.createRepo(fullRepositoryPath);
            if (outp != null)
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// Orders strings with String.Compare; used for sorting the items of a listed project.
    /// </summary>
    class StringComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            return String.Compare(x, y);
        }
    }
    class RevisionNumberComparer : IComparer<Revision>
    {
        /// <summary>
        /// Compares revision numbers numerically; a number that is not an integer makes int.Parse
        /// throw.
        /// </summary>
        public int Compare(Revision x, Revision y)
        {
            int xNum = int.Parse(x.number);
            int yNum = int.Parse(y.number);
            if (xNum < yNum)
                return -1;
            else if (xNum > yNum)
                return 1;
            else
                return 0;
        }
    }
}
