/*
 * Wizard page where the user enters an SVN repository address, picks a solution file and one or
 * more test .dll files through RepositoryBrowser dialogs, and chooses a test runner. Each choice
 * is written straight into the shared TestWizardSheetPrepareData.tdp object, mostly from
 * TextChanged and SelectedIndexChanged handlers, so setting a text box in code also updates tdp.
 * Four private flags record which steps are done. checkForNextButtonEnable is called after each
 * step and offers Next only when all four flags are set. Picked repository files are mapped to
 * local paths under MutationManager.Me.RepositoryWorkingCopy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Wizard.UI;
using MutationTool.MutationManager;
using System.Diagnostics;
using System.IO;
using MutationTool.Visualisation;
using MutationTool.TestRunner;

namespace TestWizard
{
    /// <summary>
    /// Wizard middle page component for svn connection. Displays input forms for svn repository,
    /// project selection with .sln and files with tests.
    /// </summary>
    public class SVNLoadProjectPagePrepareData : InternalWizardPage
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxSVNRepo;
        private System.Windows.Forms.ComboBox comboBoxTestingTool;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button loadProjectButton;
        private System.Windows.Forms.TextBox actProjectTextBox;

        BackgroundWorker backgroundWorkerInitSvnForm;
        private ListView listViewTestFiles;
        private Button buttonAddTestFile;
        private Label label4;
        private ColumnHeader columnHeaderFilesWithTests;
        private ToolTip toolTipPaths;
        private ContextMenuStrip contextMenuStripFilesWitTests;
        private ToolStripMenuItem addToolStripMenuItem;
        private ToolStripMenuItem removeToolStripMenuItem;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Progress flags for the Next button, set only by the handlers below. testingToolSelected
        /// is the only one that can go back to false.
        /// </summary>
        private bool repositoryLoaded = false;
        private bool projectLoaded = false;
        private bool testsFileLoaded = false;
        private bool testingToolSelected = false;

        /// <summary>
        /// Initializes UI components and performs some additional initializing.
        /// </summary>
        public SVNLoadProjectPagePrepareData()
        {
            InitializeComponent();

             // The combo box is a DropDownList, so the user can only pick one of these runner
             // names. SelectedIndexChanged then passes the chosen name to tdp.
             foreach (TestRunner testRunner in MutationManager.Me.TestRunnerList)
             {
                 this.comboBoxTestingTool.Items.Add(testRunner.ToolName);
             }
        }

        /// <summary>
        /// Changes wizard buttons active status. 
        /// </summary>
        private void checkForNextButtonEnable()
        {
            // All four steps are required. Missing any one leaves only Back, so the page cannot
            // move on half-filled.
            if ((repositoryLoaded && projectLoaded && testsFileLoaded && testingToolSelected))
                SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
            else
                SetWizardButtons(WizardButtons.Back);
        }

        /// <summary>
        /// Disposes components.
        /// </summary>
        /// <param name="disposing"></param>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxSVNRepo = new System.Windows.Forms.TextBox();
            this.comboBoxTestingTool = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.loadProjectButton = new System.Windows.Forms.Button();
            this.actProjectTextBox = new System.Windows.Forms.TextBox();
            this.backgroundWorkerInitSvnForm = new System.ComponentModel.BackgroundWorker();
            this.listViewTestFiles = new System.Windows.Forms.ListView();
            this.columnHeaderFilesWithTests = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStripFilesWitTests = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonAddTestFile = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.toolTipPaths = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStripFilesWitTests.SuspendLayout();
            this.SuspendLayout();
            // 
            // Banner
            // 
            this.Banner.Size = new System.Drawing.Size(486, 64);
            this.Banner.Subtitle = "Here you can generate input data for future analysis.";
            this.Banner.Title = "Analysis data generator";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(53, 103);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(125, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "SVN Repository location:";
            // 
            // textBoxSVNRepo
            // 
            this.textBoxSVNRepo.Location = new System.Drawing.Point(56, 128);
            this.textBoxSVNRepo.Name = "textBoxSVNRepo";
            this.textBoxSVNRepo.Size = new System.Drawing.Size(346, 20);
            this.textBoxSVNRepo.TabIndex = 2;
            this.textBoxSVNRepo.TextChanged += new System.EventHandler(this.textBoxSVNRepo_TextChanged);
            this.textBoxSVNRepo.MouseEnter += new System.EventHandler(this.textBoxSVNRepo_MouseEnter);
            // 
            // comboBoxTestingTool
            // 
            this.comboBoxTestingTool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTestingTool.FormattingEnabled = true;
            this.comboBoxTestingTool.Location = new System.Drawing.Point(56, 440);
            this.comboBoxTestingTool.Name = "comboBoxTestingTool";
            this.comboBoxTestingTool.Size = new System.Drawing.Size(121, 21);
            this.comboBoxTestingTool.TabIndex = 21;
            this.comboBoxTestingTool.SelectedIndexChanged += new System.EventHandler(this.comboBoxTestingTool_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(53, 424);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 13);
            this.label3.TabIndex = 20;
            this.label3.Text = "Testing tool:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(53, 171);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(171, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "Visual Studio project path (file .sln):";
            // 
            // loadProjectButton
            // 
            this.loadProjectButton.Location = new System.Drawing.Point(56, 223);
            this.loadProjectButton.Name = "loadProjectButton";
            this.loadProjectButton.Size = new System.Drawing.Size(66, 23);
            this.loadProjectButton.TabIndex = 14;
            this.loadProjectButton.Text = "Browse";
            this.loadProjectButton.UseVisualStyleBackColor = true;
            this.loadProjectButton.Click += new System.EventHandler(this.loadProjectButton_Click);
            // 
            // actProjectTextBox
            // 
            this.actProjectTextBox.Enabled = false;
            this.actProjectTextBox.Location = new System.Drawing.Point(56, 197);
            this.actProjectTextBox.Name = "actProjectTextBox";
            this.actProjectTextBox.ReadOnly = true;
            this.actProjectTextBox.Size = new System.Drawing.Size(346, 20);
            this.actProjectTextBox.TabIndex = 16;
            this.actProjectTextBox.TextChanged += new System.EventHandler(this.actProjectTextBox_TextChanged);
            this.actProjectTextBox.MouseEnter += new System.EventHandler(this.actProjectTextBox_MouseEnter);
            // 
            // backgroundWorkerInitSvnForm
            // 
            this.backgroundWorkerInitSvnForm.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerInitSvnForm_DoWork);
            this.backgroundWorkerInitSvnForm.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerInitSvnForm_RunWorkerCompleted);
            // 
            // listViewTestFiles
            // 
            this.listViewTestFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderFilesWithTests});
            this.listViewTestFiles.ContextMenuStrip = this.contextMenuStripFilesWitTests;
            this.listViewTestFiles.Location = new System.Drawing.Point(56, 293);
            this.listViewTestFiles.Name = "listViewTestFiles";
            this.listViewTestFiles.Size = new System.Drawing.Size(346, 114);
            this.listViewTestFiles.TabIndex = 24;
            this.listViewTestFiles.UseCompatibleStateImageBehavior = false;
            this.listViewTestFiles.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderFilesWithTests
            // 
            this.columnHeaderFilesWithTests.Text = "Files with test cases";
            this.columnHeaderFilesWithTests.Width = 339;
            // 
            // contextMenuStripFilesWitTests
            // 
            this.contextMenuStripFilesWitTests.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.removeToolStripMenuItem});
            this.contextMenuStripFilesWitTests.Name = "contextMenuStripFilesWitTests";
            this.contextMenuStripFilesWitTests.Size = new System.Drawing.Size(153, 70);
            this.contextMenuStripFilesWitTests.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripFilesWitTests_Opening);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.addToolStripMenuItem.Text = "Add";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.removeToolStripMenuItem.Text = "Remove";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // buttonAddTestFile
            // 
            this.buttonAddTestFile.Location = new System.Drawing.Point(267, 258);
            this.buttonAddTestFile.Name = "buttonAddTestFile";
            this.buttonAddTestFile.Size = new System.Drawing.Size(75, 23);
            this.buttonAddTestFile.TabIndex = 23;
            this.buttonAddTestFile.Text = "Add";
            this.buttonAddTestFile.UseVisualStyleBackColor = true;
            this.buttonAddTestFile.Click += new System.EventHandler(this.buttonAddTestFile_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(53, 263);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(183, 13);
            this.label4.TabIndex = 22;
            this.label4.Text = "The relative path to the file with tests:";
            // 
            // SVNLoadProjectPagePrepareData
            // 
            this.Controls.Add(this.listViewTestFiles);
            this.Controls.Add(this.buttonAddTestFile);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.comboBoxTestingTool);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.loadProjectButton);
            this.Controls.Add(this.actProjectTextBox);
            this.Controls.Add(this.textBoxSVNRepo);
            this.Controls.Add(this.label1);
            this.Name = "SVNLoadProjectPagePrepareData";
            this.Size = new System.Drawing.Size(486, 486);
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.MiddlePage_SetActive);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.textBoxSVNRepo, 0);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.Controls.SetChildIndex(this.actProjectTextBox, 0);
            this.Controls.SetChildIndex(this.loadProjectButton, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.comboBoxTestingTool, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.buttonAddTestFile, 0);
            this.Controls.SetChildIndex(this.listViewTestFiles, 0);
            this.contextMenuStripFilesWitTests.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Setups GUI when showing.
        /// </summary>
        private void MiddlePage_SetActive(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs on every activation. Returning to the page resets the repository box to its
            // default, and the Next state is recomputed from the flags kept from earlier visits.
            this.fillTextBoxesWithDefaultValues();
            checkForNextButtonEnable();
        }

        /// <summary>
        /// Setups GUI when showing:
        /// Fills textboxes with deafult paths.
        /// </summary>
        private void fillTextBoxesWithDefaultValues()
        {
            string repositoryPath = "", repositoryUrl = "";

            if (MutationManager.Me.MutatedObjectList != null)
            {
                // The first mutated object with a non-empty Repository supplies the URL; if there
                // is none, the manager's default path is used. When the list itself is null the
                // box keeps its current text. Setting Text fires textBoxSVNRepo_TextChanged, which
                // passes the value on to tdp.
                var mutatedObjectsWithProject = MutationManager.Me.MutatedObjectList.Where(o => !String.IsNullOrEmpty(o.Repository));
                if (mutatedObjectsWithProject.Count() > 0)
                {
                    repositoryUrl = mutatedObjectsWithProject.First().RepositoryUrl;
                    textBoxSVNRepo.Text = repositoryUrl;
                }
                else
                {
                    textBoxSVNRepo.Text = MutationManager.Me.DefaultRepositoryPath;
                }
            }
        }

        #region Background worker

        /// <summary>
        /// Background worker handler; does no work.
        /// </summary>
        private void backgroundWorkerInitSvnForm_DoWork(object sender, DoWorkEventArgs e)
        {

        }

        /// <summary>
        /// Occurs when the background operation is complete.
        /// </summary>
        private void backgroundWorkerInitSvnForm_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }
        #endregion

        #region Button Events

        /// <summary>
        /// Loads project data and asks for file. (browseButton)
        /// </summary>
        private void loadProjectButton_Click(object sender, EventArgs e)
        {
            try
            {
                //Load project
                RepositoryBrowser repositoryBrowser = new RepositoryBrowser(textBoxSVNRepo.Text);
                repositoryBrowser.FileFilter = ".sln";
                // The browser opens at the typed repository address and is filtered to .sln files.
                // Any exception, including a failed connection, is logged and reported, and the
                // flags stay as they were.
                repositoryBrowser.getOneRevisionAndFillTree(1);
                if (repositoryBrowser.ShowDialog() == DialogResult.OK)
                {
                    this.repositoryLoaded = true;
                    this.projectLoaded = true;
                    // Maps the chosen repository file to its place in the local working copy.
                    // Example: working copy C:\wc, relative path trunk/ and file App.sln give
                    // C:\wc\trunk\App.sln. Setting the text fires actProjectTextBox_TextChanged.
                    this.actProjectTextBox.Text = (MutationManager.Me.RepositoryWorkingCopy + '\\' + repositoryBrowser.RelativePath + repositoryBrowser.FileName).Replace('/', '\\');
                }
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                MessageBox.Show("Error while SVN Repository connecting!", "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Placed after the try block so the button state is refreshed on success, cancel and
            // error alike.
            checkForNextButtonEnable();
        }
        /// <summary>
        /// Asks for a test file. (browseButton)
        /// </summary>
        private void testFileButton_Click(object sender, EventArgs e)
        {
            try
            {
                RepositoryBrowser repositoryBrowser = new RepositoryBrowser(textBoxSVNRepo.Text);
                repositoryBrowser.getRevisionAndFillTree(1);
                repositoryBrowser.FileFilter = ".dll";
                if (repositoryBrowser.ShowDialog() == DialogResult.OK)
                {
                }
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                MessageBox.Show("Error while SVN Repository connecting!", "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sends path to .sln project.
        /// </summary>
        private void actProjectTextBox_TextChanged(object sender, EventArgs e)
        {
            TestWizardSheetPrepareData.tdp.ActProjectSlnPath = (sender as TextBox).Text;
            TestWizardSheetPrepareData.tdp.MutantsDirectory = MutationManager.Me.RepositoryWorkingCopy;
            // Cuts the working-copy prefix off, leaving the path inside the repository; the
            // example above gives \trunk\App.sln. The text must be at least as long as that
            // prefix, as the paths built by loadProjectButton_Click are, or Remove throws.
            TestWizardSheetPrepareData.tdp.ServerRelativeProjectSlnPath =
                (sender as TextBox).Text.Remove(0, MutationManager.Me.RepositoryWorkingCopy.Length);
        }

        private void testFileTextBox_TextChanged(object sender, EventArgs e)
        {
            List<string> testFiles = new List<string>();
            testFiles.Add((sender as TextBox).Text);
            TestWizardSheetPrepareData.tdp.TestFiles = testFiles;
        }

        /// <summary>
        /// Sends path to svn repository.
        /// </summary>
        private void textBoxSVNRepo_TextChanged(object sender, EventArgs e)
        {
            TestWizardSheetPrepareData.tdp.SvnServerLocation = (sender as TextBox).Text;
        }
        /// <summary>
        /// Sends name of testing tool.
        /// </summary>
        private void comboBoxTestingTool_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty text means nothing is selected, which clears the flag and withdraws Next.
            TestWizardSheetPrepareData.tdp.TestingTool = (sender as ComboBox).Text;

            if ((sender as ComboBox).Text == "")
            {
                testingToolSelected = false;
            }
            else
            {
                testingToolSelected = true;
            }
            checkForNextButtonEnable();
        }
        #endregion

        private void buttonAddTestFile_Click(object sender, EventArgs e)
        {
            this.addFileWithTests(); 
        }

        private void addFileWithTests()
        {
            bool fileAlreadyIn = false;
            try
            {
                RepositoryBrowser repositoryBrowser = new RepositoryBrowser(textBoxSVNRepo.Text);
                repositoryBrowser.getRevisionAndFillTree(1);
                repositoryBrowser.FileFilter = ".dll";
                if (repositoryBrowser.ShowDialog() == DialogResult.OK)
                {
                    // Uses the same working-copy mapping as the solution path. The list shows only
                    // the file name and keeps the full path in Tag, which removeTestFiles uses to
                    // find the entry in tdp.TestFiles.
                    string path = (MutationManager.Me.RepositoryWorkingCopy + '\\' + repositoryBrowser.RelativePath + repositoryBrowser.FileName).Replace('/', '\\');
                    FileInfo fileInfo = new FileInfo(path);
                    ListViewItem listViewItem = new ListViewItem(fileInfo.Name);
                    listViewItem.Tag = path;
                    // Paths are compared exactly, so the same path cannot be listed twice. A
                    // duplicate pick still sets testsFileLoaded, and its message is shown after
                    // the try block.
                    if (TestWizardSheetPrepareData.tdp.TestFiles.Contains(path))
                        fileAlreadyIn = true;
                    else
                    {
                        listViewTestFiles.Items.Add(listViewItem);
                        TestWizardSheetPrepareData.tdp.TestFiles.Add(path);
                    }
                    this.testsFileLoaded = true;
                }
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                MessageBox.Show("Error while SVN Repository connecting!", "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (fileAlreadyIn)
                MessageBox.Show("You can't add the same file more then once", "File adding", MessageBoxButtons.OK, MessageBoxIcon.Information);
            checkForNextButtonEnable();
        }


        private void textBoxSVNRepo_MouseEnter(object sender, EventArgs e)
        {
            // A tooltip with the full text is attached only when the text is longer than the box
            // can show.
            if (GetMaxChars(sender as TextBox) < (sender as TextBox).Text.Length)
            {
                this.toolTipPaths.SetToolTip(sender as TextBox, (sender as TextBox).Text);
            }
        }
        private void actProjectTextBox_MouseEnter(object sender, EventArgs e)
        {
            if (GetMaxChars(sender as TextBox) < (sender as TextBox).Text.Length)
            {
                this.toolTipPaths.SetToolTip(sender as TextBox, (sender as TextBox).Text);
            }
        }
        
        public int GetMaxChars(TextBox tb)
        {
            using (Graphics g = base.CreateGraphics())
            {
                // Estimates capacity from the average digit width, which is the ten-digit string's
                // width divided by 10. Example: a 346-pixel box where the digits measure 60 pixels
                // gives floor(346 / 6) = 57 characters.
                return (int)Math.Floor(tb.Width / (g.MeasureString("0123456789", tb.Font).Width / 10));
            }
        }

        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.addFileWithTests();
        }

        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            removeTestFiles(this.listViewTestFiles.SelectedItems);
        }
        void removeTestFiles(ListView.SelectedListViewItemCollection selectedListViewItemCollection)
        {
            // Each selected item is removed from both tdp.TestFiles, matched by its full-path Tag,
            // and the list, keeping the two in step.
            foreach (ListViewItem selectedItem in selectedListViewItemCollection)
            {
                TestWizardSheetPrepareData.tdp.TestFiles.Remove(selectedItem.Tag.ToString());
                this.listViewTestFiles.Items.Remove(selectedItem);
            }
        }

        private void contextMenuStripFilesWitTests_Opening(object sender, CancelEventArgs e)
        {
            // Items[1] is Remove, the second entry added to the menu. It is enabled only when at
            // least one file is selected, while Add stays available.
            if(this.listViewTestFiles.SelectedItems.Count == 0)
                (sender as ContextMenuStrip).Items[1].Enabled=false;
            else
                (sender as ContextMenuStrip).Items[1].Enabled = true;
        }
    }
}
