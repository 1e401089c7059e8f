/*
 * Runs the Subversion command-line client and svnadmin as hidden child processes and hands back
 * what they print. Each command method builds one argument string and wraps the string values in
 * it with Quote. It starts the executable found in the folder given by SubversionPath and returns
 * the child's standard output, or null when starting or reading throws. The process and info
 * fields are replaced on every call, so calls on one instance share that state one at a time. Only
 * the property, blame and cat methods go through runProcess, which also waits for exit and turns a
 * nonzero exit code into null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using MutationTool.MutationManager;

namespace svnLib.Repository.Svn
{
    class SvnClient
    {
        /// <summary>
        /// These hold the last started process and its settings; every command method overwrites
        /// both before starting svn.
        /// </summary>
        private Process process;
        private ProcessStartInfo info;
        /// <summary>
        /// Cuts the configured executable path at its first "svn.exe" and keeps the folder with its
        /// trailing separator, e.g. C:\Tools\bin\svn.exe gives C:\Tools\bin\, to which callers
        /// append svn or svnadmin. The match is case-sensitive, and a path without "svn.exe" makes
        /// IndexOf return -1, so Remove throws.
        /// </summary>
        public string SubversionPath
        {
            get
            {
                return MutationManager.Me.SVNExecFilePath.Remove(MutationManager.Me.SVNExecFilePath.IndexOf("svn.exe"));
            }
        }

        public string propset(string propertyName, string propertyValue, string path)
        {
            // Sets a versioned property on a working-copy path or URL through runProcess, so a
            // nonzero svn exit yields null instead of output. The @ before SubversionPath is only
            // the verbatim-identifier prefix and changes nothing.
            return runProcess(@SubversionPath + "svn", "propset " + Quote(propertyName) + " " + Quote(propertyValue) + " " + Quote(path));
        }

        public string propset(string propertyName, string propertyValue, int revision, string url)
        {
            // With --revprop and -r, the property goes on the revision itself in the repository at
            // url, not on a file; the revision number is inserted unquoted.
            return runProcess(@SubversionPath + "svn", "propset " + Quote(propertyName) + " --revprop -r " + revision + " " + Quote(propertyValue) + " " + Quote(url));
        }

        public string propget(string propertyName, string target)
        {
            // Returns the property value as svn prints it, or null when svn exits with a nonzero
            // code.
            return runProcess(@SubversionPath + "svn", "propget " + Quote(propertyName) + " " + Quote(target));
        }

        public string blame(string item)
        {
            return runProcess(@SubversionPath + "svn", "blame  " + Quote(item));
        }

        /// <summary>
        /// Here -r picks the operative revision of the cat; the blame overload below uses a peg
        /// revision instead.
        /// </summary>
        public string cat(string item, int revision)
        {
            return runProcess(@SubversionPath + "svn", "cat  "+Quote(item) + " -r " + revision);
        }

        public string blame(string item, int revision)
        {
            return runProcess(@SubversionPath + "svn", "blame  " + Quote(item + "@"+ revision));
        }

        public string propget(string propertyName,int revision, string url)
        {
            // Reads a property stored on the revision itself, not on a path, mirroring the revprop
            // overload of propset.
            return runProcess(@SubversionPath + "svn", "propget " + Quote(propertyName) + " --revprop -r " + revision + " " + Quote(url));
        }

        /// <summary>
        /// Wraps one value in double quotes so the child's command-line parser rebuilds it as a
        /// single argument, even with spaces, quotes or trailing backslashes inside.
        /// </summary>
        private static string Quote(string arg)
        {
            StringBuilder sb = new StringBuilder("\"");
            int backslashes = 0;
            // A null argument is treated as empty and yields just the pair of quote characters.
            foreach (char c in arg ?? "")
            {
                // Backslashes are only counted here, because how many get written depends on the
                // character that follows them.
                if (c == '\\') { backslashes++; continue; }
                // Before a quote, the pending backslashes are doubled and one more escapes the
                // quote itself, e.g. a\"b gives three backslashes then the quote. Before any other
                // character they are written unchanged.
                if (c == '"')
                    sb.Append('\\', backslashes * 2 + 1);
                else
                    sb.Append('\\', backslashes);
                sb.Append(c);
                backslashes = 0;
            }
            // Trailing backslashes are doubled so the closing quote is not escaped, e.g. C:\dir\
            // becomes "C:\dir\\".
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }
        
        /// <summary>
        /// Starts path with arg, reads all standard output and waits for exit. It returns the text
        /// only when the exit code is 0; otherwise, and on any exception, it returns null.
        /// </summary>
        private string runProcess(string path, string arg)
        {
            try
            {
                // The using block disposes the Process on return, though the field still refers to
                // it afterwards.
                using (process = new Process())
                {
                    info = new ProcessStartInfo(path, arg);
                    info.CreateNoWindow = true;
                    // Standard error is not redirected, so svn's error messages go to this
                    // program's console rather than into the result.
                    info.RedirectStandardOutput = true;
                    info.UseShellExecute = false;
                    process.StartInfo = info;
                    process.Start();
                    // Output is read to the end before WaitForExit, because a child blocked on a
                    // full output pipe would otherwise never exit.
                    string result = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    if (process.ExitCode != 0)
                        return null;
                    else
                        return result;
                }
            }
            catch (Exception ex)
            {
                // Exceptions, e.g. a missing executable at Start, are logged and printed rather
                // than rethrown, and the caller sees null.
                Utilities.LogException(ex);
                Console.WriteLine(ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Schedules a file for addition, resolving a relative path against this program's current
        /// folder. There is no exit wait or exit-code check, so a failing svn returns whatever it
        /// wrote to standard output, not null.
        /// </summary>
        public string add(string file)
        {
            try
            {
                process = new Process();
                info = new ProcessStartInfo(@SubversionPath + "svn", "add " + Quote(file));
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                info.UseShellExecute = false;
                process.StartInfo = info;
                process.Start();
                // ReadToEnd returns only once the child closes its standard output, which normally
                // happens as it exits.
                return process.StandardOutput.ReadToEnd();
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                Console.WriteLine(ex.StackTrace);
            }
            return null;
        }

        public string list(string repoPath, string user, string pass)
        {
            try
            {
                process = new Process();
                // Credentials are added only when user and pass both differ from the empty string.
                // A null value passes this test, and Quote then sends it as an empty quoted
                // argument.
                if (user != "" && pass != "")
                    info = new ProcessStartInfo(@SubversionPath + "svn", "list " + Quote(repoPath) + " --username " + Quote(user) + " --password " + Quote(pass));
                else
                    info = new ProcessStartInfo(@SubversionPath + "svn", "list " + Quote(repoPath));
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                info.UseShellExecute = false;
                process.StartInfo = info;
                process.Start();
                return process.StandardOutput.ReadToEnd();
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                Console.WriteLine(ex.StackTrace);
            }
            return null;
        }

        public string list(string repoPath,int revision, string user, string pass)
        {
            try
            {
                process = new Process();
                // The revision given with -r selects which revision is listed; the doubled space
                // after list is harmless because arguments are split on whitespace.
                if (user != "" && pass != "")
                    info = new ProcessStartInfo(@SubversionPath + "svn", "list  -r "+revision+" " + Quote(repoPath) + " --username " + Quote(user) + " --password " + Quote(pass));
                else
                    info = new ProcessStartInfo(@SubversionPath + "svn", "list  -r "+revision+" " + Quote(repoPath));
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                info.UseShellExecute = false;
                process.StartInfo = info;
                process.Start();
                return process.StandardOutput.ReadToEnd();
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                Console.WriteLine(ex.StackTrace);
            }
            return null;
        }

        public string log(string repoPath, string user, string pass, int limit)
        {
            try
            {
                process = new Process();
                string lim = "";
                // A limit of zero or less leaves out --limit so svn prints the whole history; e.g.
                // 5 appends " --limit 5" after any credentials.
                if (limit > 0)
                    lim = " --limit " + limit;
                if (user != "" && pass != "")
                    info = new ProcessStartInfo(@SubversionPath + "svn", "log " + Quote(repoPath) + " --username " + Quote(user) + " --password " + Quote(pass) + lim);
                else
                    info = new ProcessStartInfo(@SubversionPath + "svn", "log " + Quote(repoPath) + lim);
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                info.UseShellExecute = false;
                process.StartInfo = info;
                process.Start();
                return process.StandardOutput.ReadToEnd();
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                Console.WriteLine(ex.StackTrace);
            }
            return null;
        }

        public string delete(string repoPath, string user, string pass)
        {
            try
            {
                process = new Process();
                // Uses the fixed log message "delete". On a repository URL, svn removes the item
                // and commits in one step.
                if (user != "" && pass != "")
                    info = new ProcessStartInfo(@SubversionPath + "svn", "del " + Quote(repoPath) + " --username " + Quote(user) + " --password " + Quote(pass) + " -m delete");
                else
                    info = new ProcessStartInfo(@SubversionPath + "svn", "del " + Quote(repoPath) + " -m delete");
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                info.UseShellExecute = false;
                process.StartInfo = info;
                process.Start();
                return process.StandardOutput.ReadToEnd();
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                Console.WriteLine(ex.StackTrace);
            }
            return null;
        }
        public string logWorkingCopy(string workingCopyPath, string user, string pass)
        {
            try
            {
                process = new Process();
                // No target is passed, so svn logs the working copy found at WorkingDirectory;
                // workingCopyPath therefore has to be an existing working-copy folder.
                if (user != "" && pass != "")
                    info = new ProcessStartInfo(@SubversionPath + "svn", "log --username " + Quote(user) + " --password " + Quote(pass));
                else
                    info = new ProcessStartInfo(@SubversionPath + "svn", "log");
                info.WorkingDirectory = workingCopyPath;
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                info.UseShellExecute = false;
                process.StartInfo = info;
                process.Start();
                return process.StandardOutput.ReadToEnd();
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                Console.WriteLine(ex.StackTrace);
            }
            return null;
        }
        public string add(string itemToAddPath, string workingCopyPath)
        {
            try
            {
                // The quoted value replaces the parameter, so itemToAddPath is used already quoted
                // below. It may be relative, since svn runs with workingCopyPath as its current
                // folder.
                itemToAddPath = Quote(itemToAddPath);
                process = new Process();
                info = new ProcessStartInfo(@SubversionPath + "svn", "add " + itemToAddPath);
                info.WorkingDirectory = workingCopyPath;
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                info.UseShellExecute = false;
                process.StartInfo = info;
                process.Start();
                return process.StandardOutput.ReadToEnd();
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                Console.WriteLine(ex.StackTrace);
            }
            return null;
        }
        public string cleanup(string dir)
        {
            try
            {
                process = new Process();
                // Cleanup gets no target, so the working copy cleaned is dir itself, set as the
                // working folder below.
                info = new ProcessStartInfo(@SubversionPath + "svn", "cleanup");
                info.WorkingDirectory = dir;
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                info.UseShellExecute = false;
                process.StartInfo = info;
                process.Start();
                return process.StandardOutput.ReadToEnd();
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                Console.WriteLine(ex.StackTrace);
            }
            return null;
        }
        public string import(string itemPath, string repoPath, string user, string pass)
        {
            try
            {
                // Both paths are quoted once and the quoted values replace the parameters. The
                // import commits itemPath into repoPath in one step with the fixed message
                // Mutants.
                itemPath = Quote(itemPath);
                repoPath = Quote(repoPath);
                process = new Process();

                if (user != "" && pass != "")
                    info = new ProcessStartInfo(@SubversionPath + "svn", "import -m \"Mutants\" " + itemPath + " " + repoPath + " --username " + Quote(user) + " --password " + Quote(pass));
                else
                    info = new ProcessStartInfo(@SubversionPath + "svn", "import -m \"Mutants\" " + itemPath + " " + repoPath);
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                info.UseShellExecute = false;
                process.StartInfo = info;
                process.Start();
                return process.StandardOutput.ReadToEnd();
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                Console.WriteLine(ex.StackTrace);
            }
            return null;
        }
        public string uploadProject(string itemPath, string repoPath)
        {
            try
            {
                itemPath = Quote(itemPath);
                repoPath = Quote(repoPath);
                process = new Process();
                // The same import as above, but it never sends credentials and uses its own fixed
                // message.
                info = new ProcessStartInfo(@SubversionPath + "svn", "import -m \"oryginal\" " + itemPath + " " + repoPath);
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                info.UseShellExecute = false;
                process.StartInfo = info;
                process.Start();
                return process.StandardOutput.ReadToEnd();
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                Console.WriteLine(ex.StackTrace);
            }
            return null;
        }
        public string checkout(string projectRepoPath, string projectLocalPath, string user, string pass)
        {
            try
            {
                // Creates a working copy of projectRepoPath at its head revision. No working
                // folder is set, so a relative local path resolves against this program's current
                // folder.
                projectRepoPath = Quote(projectRepoPath);
                projectLocalPath = Quote(projectLocalPath);
                process = new Process();

                if (user != "" && pass != "")
                    info = new ProcessStartInfo(@SubversionPath + "svn", "checkout " + projectRepoPath + " " + projectLocalPath + " --username " + Quote(user) + " --password " + Quote(pass));
                else
                    info = new ProcessStartInfo(@SubversionPath + "svn", "checkout " + projectRepoPath + " " + projectLocalPath);
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                info.UseShellExecute = false;
                process.StartInfo = info;
                process.Start();
                return process.StandardOutput.ReadToEnd();
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                Console.WriteLine(ex.StackTrace);
            }
            return null;
        }
        public string checkout(string projectRepoPath, string projectLocalPath, string revNum, string user, string pass)
        {
            try
            {
                process = new Process();
                // revNum is passed as a quoted string after -r, so any revision form svn accepts,
                // such as a number or HEAD, works here.
                if (user != "" && pass != "")
                    info = new ProcessStartInfo(@SubversionPath + "svn", "checkout " + Quote(projectRepoPath) + " " + Quote(projectLocalPath) + " -r " + Quote(revNum) + " --username " + Quote(user) + " --password " + Quote(pass));
                else
                    info = new ProcessStartInfo(@SubversionPath + "svn", "checkout " + Quote(projectRepoPath) + " " + Quote(projectLocalPath) + " -r " + Quote(revNum));
                // Echoes the command with the password masked. The values shown are unquoted,
                // unlike those passed to svn, and the username prints even when no credentials are
                // sent.
                Console.WriteLine(SubversionPath + "svn" + " checkout " + projectRepoPath + " " + projectLocalPath + " -r " + revNum + " --username " + user + " --password ****");
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                info.UseShellExecute = false;
                // The child starts inside projectLocalPath, so that folder must already exist;
                // otherwise Start throws, the catch logs it and null is returned.
                info.WorkingDirectory = projectLocalPath;
                process.StartInfo = info;
                process.Start();
                return process.StandardOutput.ReadToEnd();
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                Console.WriteLine(ex.StackTrace);
            }
            return null;
        }
        public string commit(string workingCopyPath, string user, string pass)
        {
            try
            {
                process = new Process();

                // Commits every change under workingCopyPath with the fixed message action.
                if (user != "" && pass != "")
                    info = new ProcessStartInfo(@SubversionPath + "svn", "commit -m \"action\" --username " + Quote(user) + " --password " + Quote(pass));
                else
                    info = new ProcessStartInfo(@SubversionPath + "svn", "commit -m \"action\"");

                info.WorkingDirectory = workingCopyPath;
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                info.UseShellExecute = false;
                process.StartInfo = info;
                process.Start();
                string output = process.StandardOutput.ReadToEnd();
                // Close releases the process resources after the output is read; the output string
                // stays valid afterwards.
                process.Close();
                return output;
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                Console.WriteLine(ex.StackTrace);
            }
            return null;
        }
        public string update(string workingCopyPath, string user, string pass)
        {
            try
            {
                process = new Process();

                // With no -r, svn brings the working copy at workingCopyPath to the head revision.
                if (user != "" && pass != "")
                    info = new ProcessStartInfo(@SubversionPath + "svn", "update --username " + Quote(user) + " --password " + Quote(pass));
                else
                    info = new ProcessStartInfo(@SubversionPath + "svn", "update");

                info.WorkingDirectory = workingCopyPath;
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                info.UseShellExecute = false;
                process.StartInfo = info;
                process.Start();
                return process.StandardOutput.ReadToEnd();
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                Console.WriteLine(ex.StackTrace);
            }
            return null;
        }
        public string mkdir(string repoPath, string user, string pass)
        {
            try
            {
                // The -m message is used when repoPath is a URL, where svn creates the folder and
                // commits it in one step.
                repoPath = Quote(repoPath);
                process = new Process();

                if (user != "" && pass != "")
                    info = new ProcessStartInfo(@SubversionPath + "svn", "mkdir " + repoPath + " -m \"action\" --username " + Quote(user) + " --password " + Quote(pass));
                else
                    info = new ProcessStartInfo(@SubversionPath + "svn", "mkdir " + repoPath + " -m \"action\"");

                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                info.UseShellExecute = false;
                process.StartInfo = info;
                process.Start();
                return process.StandardOutput.ReadToEnd();
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                Console.WriteLine(ex.StackTrace);
            }
            return null;
        }


        internal string update(string workingCopyPath, string revNum, string user, string pass)
        {
            try
            {
                process = new Process();
                // "-r" and the quoted revision are joined with no space, e.g. revNum 42 gives
                // -r"42", which the child receives as -r42.
                if (user != "" && pass != "")
                    info = new ProcessStartInfo(@SubversionPath + "svn", "update -r" + Quote(revNum) + " --username " + Quote(user) + " --password " + Quote(pass));
                else
                    info = new ProcessStartInfo(@SubversionPath + "svn", "update -r" + Quote(revNum));
                info.WorkingDirectory = workingCopyPath;
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                info.UseShellExecute = false;
                process.StartInfo = info;

                process.Start();
                return process.StandardOutput.ReadToEnd();
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                Console.WriteLine(ex.StackTrace);
            }
            return null;

        }

        internal string repoInfo(string repositoryPath)
        {
            try
            {
                process = new Process();
                // Returns svn info's text for a URL or working-copy path. As with the other
                // non-runProcess methods, the exit code is ignored.
                info = new ProcessStartInfo(@SubversionPath + "svn", "info " + Quote(repositoryPath));
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                info.UseShellExecute = false;
                process.StartInfo = info;

                process.Start();
                return process.StandardOutput.ReadToEnd();
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                Console.WriteLine(ex.StackTrace);
            }
            return null;
        }

        internal string createRepo(string fullRepositoryPath)
        {
            try
            {
                process = new Process();
                // Calls svnadmin from the same folder as svn to create a new repository at a local
                // filesystem path, not a URL.
                info = new ProcessStartInfo(@SubversionPath + "svnadmin", "create "+Quote(fullRepositoryPath));
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                info.UseShellExecute = false;
                process.StartInfo = info;
                process.Start();
                return process.StandardOutput.ReadToEnd();
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                Console.WriteLine(ex.StackTrace);
            }
            return null;
        }
    }
}
