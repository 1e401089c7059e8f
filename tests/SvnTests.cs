/*
 * Drives the tool's svn features against real local repositories. Each test makes a fresh temp
 * folder, creates a repository and uploads a copy of the sample solution through
 * RepositoryCreator. It then exercises the repository browser, the main window's
 * load-from-repository worker, the creator form or mutant generation, and checks the outcome with
 * the svn command line. Private handlers and fields are reached through reflection. The tests
 * share the MutationManager.Me singleton, so target directories and flags set in one test remain
 * until they are reset. Each test deletes its temp folder as its last step.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using MutationTool.MutationManager;
using MutationTool.MutationManager.Properties;
using MutationTool.MutationManager.Repository;
using MutationTool.MutationManager.Visualisation;
using MutationTool.Visualisation;
using svnLib.Repository;
using Xunit;
using RepositoryBrowser = svnLib.Repository.Visualisation.RepoBrowser;

// The three svn jobs on a file:// repository made under a temp folder, with Debian's svn behind
// the stubs/svn wrappers that the default svn path setting names.
public class SvnTests
{
    /// <summary>
    /// Quotes every argument and returns only the trimmed standard output. The exit code is not
    /// read, so a failing call surfaces as an empty or unexpected string in later assertions.
    /// </summary>
    static string Svn(params string[] args)
    {
        ProcessStartInfo info = new ProcessStartInfo("/usr/bin/svn", string.Join(" ", args.Select(a => "\"" + a + "\"")));
        info.UseShellExecute = false;
        info.RedirectStandardOutput = true;
        using (Process p = Process.Start(info))
        {
            // Reading all output before WaitForExit keeps the child process from blocking on a
            // full pipe.
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output.Trim();
        }
    }

    // Tools > SVN Repository Creator: a new repository, the sample solution's folder uploaded into it.
    static string CreateAndUpload(string tmp)
    {
        string project = Path.Combine(tmp, "Sample");
        // Only these five source files are copied, so the uploaded project holds no build output.
        foreach (string f in new[] { "Sample.sln", "SampleLib/Calculator.cs", "SampleLib/SampleLib.csproj",
            "SampleLib.Tests/CalculatorTests.cs", "SampleLib.Tests/SampleLib.Tests.csproj" })
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(project, f)));
            File.Copy(Path.Combine(SampleDir(), f), Path.Combine(project, f));
        }
        // the default (the wrappers of this checkout), whatever an earlier run saved for the tests
        Settings.Default.SVNExecFilePath = (string)Settings.Default.Properties["SVNExecFilePath"].DefaultValue;
        RepositoryCreator creator = new RepositoryCreator();
        creator.SvnExecFilePath = MutationManager.Me.SVNExecFilePath;
        creator.RepositoryType = RepositoryType.Local;
        creator.RepositoryPath = Path.Combine(tmp, "repo");
        // Before createRepo nothing exists at the path, so both checks must be false. Afterwards,
        // creation and the upload check must succeed, so the order is create, then upload.
        Assert.False(creator.canUploadProject());
        Assert.False(creator.existRepo());
        Assert.True(creator.createRepo());
        Assert.True(creator.canUploadProject());
        creator.UploadedProjectPath = project;
        Assert.True(creator.uploadProject());
        // The repository root is returned, and callers append /Sample, the uploaded folder's name.
        return "file://" + Path.Combine(tmp, "repo");
    }

    static string SampleDir()
    {
        // Walks up from the test output folder to the first ancestor that holds SampleSolution.
        DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "SampleSolution")))
            dir = dir.Parent;
        return Path.Combine(dir.FullName, "SampleSolution");
    }

    static string Temp()
    {
        // A GUID-named folder keeps repeated or parallel runs apart.
        string tmp = Path.Combine(Path.GetTempPath(), "cream-svn-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(tmp);
        return tmp;
    }

    [Fact]
    public void RepositoryCreatorCreatesTheRepositoryAndUploadsTheProject()
    {
        string tmp = Temp();
        string url = CreateAndUpload(tmp);

        string log = Svn("log", "-v", url);
        Assert.Contains("r1 |", log);
        Assert.Contains("A /Sample/SampleLib/Calculator.cs", log);
        Assert.Contains("oryginal", log);
        // The committed Sample.sln must match the local copy as text once both are trimmed.
        Assert.Equal(File.ReadAllText(Path.Combine(tmp, "Sample", "Sample.sln")).Trim(), Svn("cat", url + "/Sample/Sample.sln"));
        Directory.Delete(tmp, true);
    }

    // Add from repository: the browser on the project's url at revision 1, Sample.sln chosen, then the
    // main window's loading worker (checkout, copy to the working copy, 4-argument addAction).
    static MutatedSolution AddFromRepository(string tmp, string url, GenMutantsFrame frame)
    {
        MutationManager.Me.TargetDirectory = Path.Combine(tmp, "CREAM");
        RepositoryBrowser browser = new RepositoryBrowser(url + "/Sample");
        // Fills the tree with revision 1; the file entries are read from the second root node.
        browser.getOneRevisionAndFillTree(1);
        TreeView tree = (TreeView)browser.Controls.Find("repoTreeView", true)[0];
        tree.SelectedNode = tree.Nodes[1].Nodes.Cast<TreeNode>().Single(n => n.Text == "Sample.sln");
        Assert.Equal("Sample.sln", browser.FileName);
        Assert.Equal("1", browser.CurrentRevision);

        DoWorkEventArgs e = new DoWorkEventArgs(browser);
        // The worker's DoWork handler is called directly on this thread with the browser as its
        // argument, so the checkout and copy finish before the next line. Its Result is the
        // project folder in the working copy.
        typeof(GenMutantsFrame).GetMethod("backgroundWorkerLoadProjectFromRepo_DoWork", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(frame, new object[] { null, e });
        Assert.Equal(Path.Combine(MutationManager.Me.RepositoryWorkingCopy, "Sample"), e.Result.ToString().Replace('\\', '/'));
        return (MutatedSolution)MutationManager.Me.MutatedObjectList.Last();
    }

    [Fact]
    public void AddFromRepositoryChecksOutTheChosenRevisionIntoTheWorkingCopy()
    {
        string tmp = Temp();
        string url = CreateAndUpload(tmp);
        // Removing the tests folder makes r2, so a checkout of the latest revision would lack
        // CalculatorTests.cs. Finding that file below proves revision 1 was used.
        Svn("rm", "-m", "gone", url + "/Sample/SampleLib.Tests");

        MutatedSolution ms = AddFromRepository(tmp, url, new GenMutantsFrame());

        string original = Path.Combine(MutationManager.Me.OriginalCodePath, "Sample");
        Assert.Equal(Path.Combine(original, "Sample.sln"), ms.Path);
        Assert.Equal(url + "/Sample/", ms.Repository);
        Assert.Equal(1, ms.Revision);
        Assert.Contains("Revision: 1", Svn("info", original));
        Assert.True(File.Exists(Path.Combine(original, "SampleLib.Tests", "CalculatorTests.cs")));
        string copy = Path.Combine(MutationManager.Me.RepositoryWorkingCopy, "Sample");
        Assert.Equal(File.ReadAllText(Path.Combine(original, "SampleLib", "Calculator.cs")),
            File.ReadAllText(Path.Combine(copy, "SampleLib", "Calculator.cs")));
        // The working copy is an svn checkout itself and points at the project url.
        Assert.Contains("URL: " + url + "/Sample", Svn("info", copy));
        Directory.Delete(tmp, true);
    }

    // Tools > SVN Repository Creator: the form's creator runs the configured svn, so Load finds an existing repository.
    [Fact]
    public void RepositoryCreatorFormLoadsAnExistingRepository()
    {
        string tmp = Temp();
        CreateAndUpload(tmp);
        FormSVNReposCreator form = new FormSVNReposCreator();
        // canUploadProject is true only once the repository exists, as CreateAndUpload showed, so
        // this proves the form's own creator can reach it.
        RepositoryCreator creator = (RepositoryCreator)typeof(FormSVNReposCreator)
            .GetField("repoCreator", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        creator.RepositoryPath = Path.Combine(tmp, "repo");
        Assert.True(creator.canUploadProject());
        Directory.Delete(tmp, true);
    }

    // Add from repository by hand: url and Enter, double-click a folder, select a file, add it to the
    // selection through the tree's context menu.
    [Fact]
    public void BrowsingByHandSelectsTheFileAndAddsItThroughTheContextMenu()
    {
        string tmp = Temp();
        string url = CreateAndUpload(tmp) + "/Sample";
        // Created without a url; the url is typed into the text box and Return is sent to its
        // KeyDown handler.
        RepositoryBrowser browser = new RepositoryBrowser(false);
        TreeView tree = (TreeView)browser.Controls.Find("repoTreeView", true)[0];
        browser.Controls.Find("urlTextBox", true)[0].Text = url;
        Invoke(browser, "urlTextBox_KeyDown", new KeyEventArgs(Keys.Return));
        tree.SelectedNode = tree.Nodes[1].Nodes.Cast<TreeNode>().Single(n => n.Text == "SampleLib/");
        // Double-clicking the SampleLib/ node descends into it, so the next selection finds
        // Calculator.cs and RelativePath becomes SampleLib/.
        Invoke(browser, "repoTreeView_DoubleClick", EventArgs.Empty);
        tree.SelectedNode = tree.Nodes[1].Nodes.Cast<TreeNode>().Single(n => n.Text == "Calculator.cs");
        Assert.Equal("SampleLib/", browser.RelativePath);
        Assert.Equal("Calculator.cs", browser.FileName);
        tree.ContextMenuStrip.Items["addToSelectedToolStripMenuItem"].PerformClick();
        // Each selected entry is the revision, a bar and a space, then the full url of the file.
        Assert.Equal(new[] { "1| " + url + "/SampleLib/Calculator.cs" }, browser.getSelectedProjects());
        Directory.Delete(tmp, true);
    }

    static void Invoke(RepositoryBrowser browser, string handler, EventArgs e)
    {
        // The handlers are private, so they are called by reflection with a null sender.
        typeof(RepositoryBrowser).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(browser, new object[] { null, e });
    }

    // The revisions-displayed spinner regroups the revisions: at 0, its minimum, and on a working
    // copy's path, which has no scheme (on its own thread, which a hang would keep).
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheSpinnerRegroupsTheRevisions(bool workingCopy)
    {
        string tmp = Temp();
        string url = CreateAndUpload(tmp) + "/Sample";
        if (workingCopy)
        {
            Svn("checkout", url, Path.Combine(tmp, "wc"));
            url = Path.Combine(tmp, "wc");
        }
        Task<string[]> regroup = Task.Run(() =>
        {
            RepositoryBrowser browser = new RepositoryBrowser(url);
            NumericUpDown spinner = (NumericUpDown)browser.Controls.Find("numericUpDown1", true)[0];
            // Setting 1 and then 0 makes the last change land on 0, whatever value the spinner
            // started with.
            spinner.Value = 1;
            spinner.Value = 0;
            return ((ComboBox)browser.Controls.Find("revisionCombo", true)[0]).Items.Cast<object>().Select(i => i.ToString()).ToArray();
        });
        Assert.True(regroup.Wait(60000));
        // With a single revision, the combo holds the all-revisions entry and one group spanning
        // revision 1 to 1.
        Assert.Equal(new[] { "All revisions", "1 - 1" }, regroup.Result);
        Directory.Delete(tmp, true);
    }

    [Fact]
    public void EachMutantOfARepositoryProjectIsCommittedWithItsInformation()
    {
        string tmp = Temp();
        string url = CreateAndUpload(tmp);
        MutationManager me = MutationManager.Me;
        me.loadBuiltInOperators();
        GenMutantsFrame frame = new GenMutantsFrame();
        IntPtr handle = frame.Handle;
        me.frame = frame;
        me.CompilationFlag = false;
        // With a limit of two, AOR produces r2 and r3 and ROR produces r4 and r5, as the
        // assertions below expect.
        me.MutantsLimitGeneralFlag = true;
        me.MutantsLimitGeneralMaxNumber = 2;
        MutatedSolution ms = AddFromRepository(tmp, url, frame);
        // Only this solution stays in the list, so mutate works on it alone.
        me.MutatedObjectList.RemoveAll(o => o != ms);
        CheckedListBox standard = (CheckedListBox)frame.Controls.Find("standardOpers", true)[0];
        // Checks exactly AOR and ROR and unchecks every other standard operator.
        for (int i = 0; i < standard.Items.Count; i++)
            standard.SetItemChecked(i, new[] { "AOR", "ROR" }.Contains(standard.Items[i]));

        me.mutate();   // Start, with AOR and ROR checked

        string project = url + "/Sample";
        Assert.Contains("r5 |", Svn("log", url));
        Assert.Contains("<Name>ROR</Name>", Svn("cat", project + "/mutant.mutInfo", "-r", "4"));
        Assert.Equal("AOR", Svn("propget", "--revprop", "-r", "2", "operator", url));
        Assert.Equal("ROR", Svn("propget", "--revprop", "-r", "4", "operator", url));
        // Each mutant commit carries revision properties for the operator, the number and the
        // file's path inside the repository; r5 is ROR's second mutant.
        Assert.Equal("2", Svn("propget", "--revprop", "-r", "5", "number", url));
        Assert.Equal("/Sample/SampleLib/Calculator.cs", Svn("propget", "--revprop", "-r", "5", "path", url));
        // r3 holds an AOR mutant and r4 a ROR one, so Calculator.cs differs between them.
        Assert.NotEqual(Svn("cat", project + "/SampleLib/Calculator.cs", "-r", "3"), Svn("cat", project + "/SampleLib/Calculator.cs", "-r", "4"));
        Assert.Contains("ROR|2", Svn("cat", project + "/MReadme.txt", "-r", "5"));
        // the summary on the original revision keeps both operators' mutants
        Assert.Equal("2|AOR_1\n3|AOR_2\n4|ROR_1\n5|ROR_2", Svn("propget", "--revprop", "-r", "1", "mutants", url));
        // These keys join the operator name and number without the underscore used in the revision
        // property.
        Assert.Equal(new[] { "AOR1", "AOR2", "ROR1", "ROR2" }, RepositoryManager.instance().getMutantsNameVsRev(project, 1).Keys);
        // Resets the shared singleton so later tests start without this solution, the limit or the
        // frame.
        me.MutatedObjectList.Remove(ms);
        me.MutantsLimitGeneralFlag = false;
        me.frame = null;
        Directory.Delete(tmp, true);
    }
}
