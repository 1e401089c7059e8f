// Stand-in for the Windows command-line tools svn.exe and svnadmin.exe: the program's svn path
// setting must name a file called svn.exe, with svnadmin beside it. This wrapper replaces itself
// (execv) with the real /usr/bin/svn or /usr/bin/svnadmin, chosen by its own file name, with the
// same arguments, so stdin, stdout, stderr and the exit code are the real tool's.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

static class SvnWrapper
{
    [DllImport("libc", SetLastError = true)]
    static extern int execv(string path, string[] argv);

    static int Main(string[] args)
    {
        string name = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location);
        string tool = "/usr/bin/" + name;
        string[] argv = new string[args.Length + 2];
        argv[0] = tool;
        args.CopyTo(argv, 1);
        execv(tool, argv);
        Console.Error.WriteLine(name + " wrapper: cannot run " + tool + " (errno " + Marshal.GetLastWin32Error() + ")");
        return 127;
    }
}
