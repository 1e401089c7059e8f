// Stand-in for the IDE's command-line build, run as devenv.exe "<solution>" /Rebuild <configuration>:
// no IDE exists here, so the build is handed to Mono's xbuild (or msbuild when xbuild is absent)
// with the switch as the target, and its exit code is returned (0 = built).
namespace Devenv
{
    using System;
    using System.Diagnostics;
    using System.IO;

    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 3 || !args[1].StartsWith("/"))
            {
                Console.Error.WriteLine("usage: devenv.exe \"<solution>\" /Rebuild <configuration>");
                return 1;
            }
            string builder = FindOnPath("xbuild") ?? FindOnPath("msbuild");
            if (builder == null)
            {
                Console.Error.WriteLine("devenv: neither xbuild nor msbuild is on the PATH.");
                return 1;
            }
            // xbuild's Clean deletes every file named in the project's record of earlier writes
            // (obj/<config>/<project>.FilesWrittenAbsolute.txt), wherever it lies; a copied solution
            // (a mutant) carries the record of the folder it was copied from, so the build keeps a
            // record of its own instead.
            ProcessStartInfo startInfo = new ProcessStartInfo(builder,
                "/nologo /t:" + args[1].Substring(1) + " \"/p:Configuration=" + args[2] + "\" /p:CleanFile=devenv.FilesWrittenAbsolute.txt \"" + args[0] + "\"");
            startInfo.UseShellExecute = false;
            using (Process process = Process.Start(startInfo))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        private static string FindOnPath(string program)
        {
            foreach (string folder in (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator))
            {
                if (folder.Length > 0 && File.Exists(Path.Combine(folder, program)))
                {
                    return Path.Combine(folder, program);
                }
            }
            return null;
        }
    }
}
