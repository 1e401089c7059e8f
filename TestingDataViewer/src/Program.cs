/*
 * Builds the data manager and main form, passes the first command-line argument on as the file to
 * load, and runs the form.
 */
using System;
using System.Windows.Forms;

namespace TestingDataViewer
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            MutationDataManager man = new MutationDataManager();
            FormMain form = new FormMain(man);
            if (args.Length > 0)
                form.FileToLoad = args[0];
            Application.Run(form);
        }
    }
}
