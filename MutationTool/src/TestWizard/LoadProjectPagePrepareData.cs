/*
 * A wizard page that collects four inputs for generating analysis data: a .sln solution path, a
 * mutants directory, one or more test DLLs, and a testing tool taken from
 * MutationManager.Me.TestRunnerList. Each handler writes its value into the shared
 * TestWizardSheetPrepareData.tdp object and sets a matching flag. checkForNextButtonEnable offers
 * Next only when all four flags are true. When the page becomes active, it pre-fills the project
 * and mutants fields from MutationManager.Me. The path boxes show the full path as a tooltip when
 * it is longer than the box can display.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Wizard.UI;
using MutationTool.TestRunner;
using MutationTool.MutationManager;

namespace TestWizard
{
    public class LoadProjectPagePrepareData : InternalWizardPage
    {
        private System.Windows.Forms.Button loadProjectButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.OpenFileDialog loadProjectOpenFileDialog;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox actProjectTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button changeDirectoryButton;
        private System.Windows.Forms.TextBox mutantsDirectoryTextBox;
        private System.Windows.Forms.FolderBrowserDialog mutatanDirectoryFolderBrowserDialog;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBoxTestingTool;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.OpenFileDialog testFileOpenFileDialog;
        private System.Windows.Forms.Button buttonAddTestFile;
        private System.Windows.Forms.ListView listViewTestFiles;
        private System.Windows.Forms.ColumnHeader columnHeaderFilesWithTests;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripFileWithTests;
        private ToolStripMenuItem addToolStripMenuItem;
        private ToolStripMenuItem removeToolStripMenuItem;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// These four flags record which inputs are present, and checkForNextButtonEnable reads
        /// them. testsFileLoaded and testingToolSelected can become false again; the other two are
        /// only ever set to true.
        /// </summary>
        private bool projectLoaded = false;
        private bool mutantsDirectoryLoaded = false;
        private bool testsFileLoaded = false;
        private bool testingToolSelected = false;
        private ToolTip toolTipPaths;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.loadProjectButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.loadProjectOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.actProjectTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.changeDirectoryButton = new System.Windows.Forms.Button();
            this.mutantsDirectoryTextBox = new System.Windows.Forms.TextBox();
            this.mutatanDirectoryFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxTestingTool = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.testFileOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.buttonAddTestFile = new System.Windows.Forms.Button();
            this.listViewTestFiles = new System.Windows.Forms.ListView();
            this.columnHeaderFilesWithTests = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStripFileWithTests = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTipPaths = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStripFileWithTests.SuspendLayout();
            this.SuspendLayout();
            // 
            // Banner
            // 
            this.Banner.Size = new System.Drawing.Size(486, 64);
            this.Banner.Subtitle = "Here you can generate input data for future analysis.";
            this.Banner.Title = "Analysis data generator";
            // 
            // loadProjectButton
            // 
            this.loadProjectButton.Location = new System.Drawing.Point(63, 127);
            this.loadProjectButton.Name = "loadProjectButton";
            this.loadProjectButton.Size = new System.Drawing.Size(72, 23);
            this.loadProjectButton.TabIndex = 1;
            this.loadProjectButton.Text = "Browse";
            this.loadProjectButton.UseVisualStyleBackColor = true;
            this.loadProjectButton.Click += new System.EventHandler(this.loadProjectButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(63, 76);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(171, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Visual Studio project path (file .sln):";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(-15, -15);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 20);
            this.textBox1.TabIndex = 3;
            // 
            // actProjectTextBox
            // 
            this.actProjectTextBox.Location = new System.Drawing.Point(63, 101);
            this.actProjectTextBox.Name = "actProjectTextBox";
            this.actProjectTextBox.ReadOnly = true;
            this.actProjectTextBox.Size = new System.Drawing.Size(346, 20);
            this.actProjectTextBox.TabIndex = 4;
            this.actProjectTextBox.WordWrap = false;
            this.actProjectTextBox.TextChanged += new System.EventHandler(this.actProjectTextBox_TextChanged);
            this.actProjectTextBox.MouseEnter += new System.EventHandler(this.actProjectTextBox_MouseEnter);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(60, 178);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(135, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Directory with mutans path:";
            // 
            // changeDirectoryButton
            // 
            this.changeDirectoryButton.Location = new System.Drawing.Point(63, 229);
            this.changeDirectoryButton.Name = "changeDirectoryButton";
            this.changeDirectoryButton.Size = new System.Drawing.Size(72, 23);
            this.changeDirectoryButton.TabIndex = 6;
            this.changeDirectoryButton.Text = "Browse";
            this.changeDirectoryButton.UseVisualStyleBackColor = true;
            this.changeDirectoryButton.Click += new System.EventHandler(this.changeDirectoryButton_Click);
            // 
            // mutantsDirectoryTextBox
            // 
            this.mutantsDirectoryTextBox.Location = new System.Drawing.Point(63, 203);
            this.mutantsDirectoryTextBox.Name = "mutantsDirectoryTextBox";
            this.mutantsDirectoryTextBox.ReadOnly = true;
            this.mutantsDirectoryTextBox.Size = new System.Drawing.Size(346, 20);
            this.mutantsDirectoryTextBox.TabIndex = 7;
            this.mutantsDirectoryTextBox.WordWrap = false;
            this.mutantsDirectoryTextBox.TextChanged += new System.EventHandler(this.mutantsDirectoryTextBox_TextChanged);
            this.mutantsDirectoryTextBox.MouseEnter += new System.EventHandler(this.mutantsDirectoryTextBox_MouseEnter);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(60, 421);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Testing tool:";
            // 
            // comboBoxTestingTool
            // 
            this.comboBoxTestingTool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTestingTool.FormattingEnabled = true;
            this.comboBoxTestingTool.Location = new System.Drawing.Point(63, 437);
            this.comboBoxTestingTool.Name = "comboBoxTestingTool";
            this.comboBoxTestingTool.Size = new System.Drawing.Size(121, 21);
            this.comboBoxTestingTool.TabIndex = 9;
            this.comboBoxTestingTool.SelectedIndexChanged += new System.EventHandler(this.comboBoxTestingTool_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(60, 277);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(183, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "The relative path to the file with tests:";
            // 
            // testFileOpenFileDialog
            // 
            this.testFileOpenFileDialog.Filter = "Dynamic Library files | *.dll";
            this.testFileOpenFileDialog.Multiselect = true;
            // 
            // buttonAddTestFile
            // 
            this.buttonAddTestFile.Location = new System.Drawing.Point(274, 272);
            this.buttonAddTestFile.Name = "buttonAddTestFile";
            this.buttonAddTestFile.Size = new System.Drawing.Size(75, 23);
            this.buttonAddTestFile.TabIndex = 14;
            this.buttonAddTestFile.Text = "Add";
            this.buttonAddTestFile.UseVisualStyleBackColor = true;
            this.buttonAddTestFile.Click += new System.EventHandler(this.buttonAddTestFile_Click);
            // 
            // listViewTestFiles
            // 
            this.listViewTestFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderFilesWithTests});
            this.listViewTestFiles.ContextMenuStrip = this.contextMenuStripFileWithTests;
            this.listViewTestFiles.Location = new System.Drawing.Point(70, 301);
            this.listViewTestFiles.Name = "listViewTestFiles";
            this.listViewTestFiles.Size = new System.Drawing.Size(346, 111);
            this.listViewTestFiles.TabIndex = 15;
            this.listViewTestFiles.UseCompatibleStateImageBehavior = false;
            this.listViewTestFiles.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderFilesWithTests
            // 
            this.columnHeaderFilesWithTests.Text = "Files with test cases";
            this.columnHeaderFilesWithTests.Width = 342;
            // 
            // contextMenuStripFileWithTests
            // 
            this.contextMenuStripFileWithTests.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.removeToolStripMenuItem});
            this.contextMenuStripFileWithTests.Name = "contextMenuStripFileWithTests";
            this.contextMenuStripFileWithTests.Size = new System.Drawing.Size(153, 70);
            this.contextMenuStripFileWithTests.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripFileWithTests_Opening);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.addToolStripMenuItem.Text = "Add";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.removeToolStripMenuItem.Text = "Remove";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // LoadProjectPagePrepareData
            // 
            this.CausesValidation = false;
            this.Controls.Add(this.listViewTestFiles);
            this.Controls.Add(this.buttonAddTestFile);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.comboBoxTestingTool);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.changeDirectoryButton);
            this.Controls.Add(this.mutantsDirectoryTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.loadProjectButton);
            this.Controls.Add(this.actProjectTextBox);
            this.Name = "LoadProjectPagePrepareData";
            this.Size = new System.Drawing.Size(486, 486);
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.MiddlePage_SetActive);
            this.Controls.SetChildIndex(this.actProjectTextBox, 0);
            this.Controls.SetChildIndex(this.loadProjectButton, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.mutantsDirectoryTextBox, 0);
            this.Controls.SetChildIndex(this.changeDirectoryButton, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.textBox1, 0);
            this.Controls.SetChildIndex(this.comboBoxTestingTool, 0);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.buttonAddTestFile, 0);
            this.Controls.SetChildIndex(this.listViewTestFiles, 0);
            this.contextMenuStripFileWithTests.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public LoadProjectPagePrepareData()
        {
            InitializeComponent();
            // The combo lists tool names in TestRunnerList order, and the chosen text later goes
            // to tdp.TestingTool.
            foreach(MutationTool.TestRunner.TestRunner testRunner in MutationManager.Me.TestRunnerList)
            {
                comboBoxTestingTool.Items.Add(testRunner.ToolName);
            }
        }

        private void MiddlePage_SetActive(object sender, CancelEventArgs e)
        {
            // Defaults are filled first, so flags they set already count in the Next check that
            // follows.
            fillTextBoxesWithDefaultValues();
            checkForNextButtonEnable();
        }

        /// <summary>
        /// Fill the textboxex with deafault values taken from the DeveloperTestProyect
        /// </summary>
        private void fillTextBoxesWithDefaultValues()
        {
            string projectFilePath = "";
            string mutantsPath = "";

            // Check if the Mutants directory have been loaded
            if (!string.IsNullOrEmpty(MutationManager.Me.MutatedCodePath))
            {
                mutantsPath = MutationManager.Me.MutatedCodePath;
                mutantsDirectoryTextBox.Text = mutantsPath;
                mutantsDirectoryLoaded = true;
            }

            // Check if a project have been loaded
            if (MutationManager.Me.MutatedObjectList != null)
            {
                // The project is the first mutated object whose Repository is null or empty. If
                // none qualifies, the project field and flag stay as they were. Setting the text
                // also updates tdp.ActProjectSlnPath through actProjectTextBox_TextChanged.
                var solutions = MutationManager.Me.MutatedObjectList.Where(o => string.IsNullOrEmpty(o.Repository));
                if (solutions.Count() > 0)
                {
                    projectFilePath = solutions.First().Path;
                    actProjectTextBox.Text = projectFilePath;
                    projectLoaded = true;
                }
            }
        }

        private void checkForNextButtonEnable()
        {
            // Back is always offered; Next only once the project, mutants directory, test files
            // and tool are all set.
            if (projectLoaded && mutantsDirectoryLoaded && testsFileLoaded && testingToolSelected)
                SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
            else
                SetWizardButtons(WizardButtons.Back);
        }

        private void loadProjectButton_Click(object sender, EventArgs e)
        {
            loadProjectOpenFileDialog.Filter = "VS Solution (*.sln)|*.sln"; 

            if (loadProjectOpenFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                actProjectTextBox.Text = loadProjectOpenFileDialog.FileName;
                // Update the data for the next pages
                TestWizardSheetPrepareData.tdp.ActProjectSlnPath = loadProjectOpenFileDialog.FileName;
                projectLoaded = true;
                Refresh();
            }

            // This runs even when the dialog is cancelled, so the buttons always reflect the
            // current flags.
            checkForNextButtonEnable();
        }

        private void changeDirectoryButton_Click(object sender, EventArgs e)
        {
            if (mutatanDirectoryFolderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The target directory is the parent of the chosen folder: the last
                // separated segment is dropped. Example: "C:\Work\Mutants" gives "C:\Work".
                string[] mutantsDirectoryArray = mutatanDirectoryFolderBrowserDialog.SelectedPath.Split('\\', '/');
                string mutantsParentDirectory = "";

                // All segments but the last are joined with Path.DirectorySeparatorChar, so any
                // "/" in the selection becomes the platform separator. A trailing separator leaves
                // an empty last segment: "C:\Work\" splits to ["C:","Work",""] and gives
                // "C:\Work". A single segment gives "".
                for (int i = 0; i <= mutantsDirectoryArray.Length - 2; i++)
                {
                    if (i > 0)
                        mutantsParentDirectory += Path.DirectorySeparatorChar;
                    mutantsParentDirectory += mutantsDirectoryArray[i];
                }

                // Only the parent goes to TargetDirectory. The text box, and through its
                // TextChanged handler tdp.MutantsDirectory, keeps the full selected path.
                MutationManager.Me.TargetDirectory = mutantsParentDirectory;

                mutantsDirectoryTextBox.Text = mutatanDirectoryFolderBrowserDialog.SelectedPath;
                mutantsDirectoryLoaded = true;
                Refresh();
            }

            checkForNextButtonEnable();
        }

        private void comboBoxTestingTool_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With the DropDownList style, Text is the selected item's name, or "" when nothing is
            // selected. The empty value is still stored, but it clears the flag.
            TestWizardSheetPrepareData.tdp.TestingTool = ((ComboBox)sender).Text;

            if(((ComboBox)sender).Text == "")
            {
                testingToolSelected = false;
            }
            else
            {
                testingToolSelected = true;
            }

            checkForNextButtonEnable();
        }

        private void actProjectTextBox_TextChanged(object sender, EventArgs e)
        {
            TestWizardSheetPrepareData.tdp.ActProjectSlnPath = ((TextBox)sender).Text;
        }

        private void mutantsDirectoryTextBox_TextChanged(object sender, EventArgs e)
        {
            TestWizardSheetPrepareData.tdp.MutantsDirectory = ((TextBox)sender).Text;
        }

        private void testFileButton_Click(object sender, EventArgs e)
        {
            // Unlike addTestFile, this replaces the whole TestFiles list with the dialog's
            // selection instead of appending to it.
            testFileOpenFileDialog.InitialDirectory = TestWizardSheetPrepareData.tdp.ActProjectPath;
            if (testFileOpenFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                TestWizardSheetPrepareData.tdp.TestFiles = testFileOpenFileDialog.FileNames.ToList<string>();
                this.Refresh();
            }
        }

        private void buttonAddTestFile_Click(object sender, EventArgs e)
        {
            addTestFile();
        }

        private void addTestFile()
        {
            var sameFileAddedMultipleTimes = false;
            // The dialog opens in the project folder and allows several .dll files to be chosen at
            // once.
            testFileOpenFileDialog.InitialDirectory = TestWizardSheetPrepareData.tdp.ActProjectPath;

            if (testFileOpenFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                foreach (string filePath in testFileOpenFileDialog.FileNames)
                {
                    // The list shows only the file name, while Tag keeps the full path so
                    // removeTestFiles can find the entry in tdp.TestFiles.
                    FileInfo file = new FileInfo(filePath);
                    ListViewItem item = new ListViewItem(file.Name);
                    item.Tag = filePath;
                    // A path already in TestFiles is skipped and noted; the others are added to
                    // both the list view and TestFiles.
                    if (TestWizardSheetPrepareData.tdp.TestFiles.Contains(filePath))
                        sameFileAddedMultipleTimes = true;
                    else
                    {
                        listViewTestFiles.Items.Add(item);
                        TestWizardSheetPrepareData.tdp.TestFiles.Add(filePath);
                    }
                }
                // This is set on OK even if every chosen file was a duplicate. In that case those
                // paths are already in TestFiles, so the list is not empty.
                testsFileLoaded = true;
                Refresh();
            }

            // One message is shown however many duplicates were skipped.
            if (sameFileAddedMultipleTimes)
                MessageBox.Show("You can't add the same file more then once", "File adding", MessageBoxButtons.OK, MessageBoxIcon.Information);

            checkForNextButtonEnable();
        }

        private void contextMenuStripFileWithTests_Opening(object sender, CancelEventArgs e)
        {
            // Items[1] is Remove, following the AddRange order, so Remove is disabled when nothing
            // is selected. Add stays enabled.
            if (listViewTestFiles.SelectedItems.Count == 0)
                ((ContextMenuStrip)sender).Items[1].Enabled = false;
            else
                ((ContextMenuStrip)sender).Items[1].Enabled = true;

        }

        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            addTestFile();
        }

        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            removeTestFiles(listViewTestFiles.SelectedItems);
        }

        private void removeTestFiles(ListView.SelectedListViewItemCollection selectedListViewItemCollection)
        {
            foreach (ListViewItem selectedItem in selectedListViewItemCollection)
            {
                // The full path from Tag is removed from the shared list, and the row is removed
                // from the view.
                TestWizardSheetPrepareData.tdp.TestFiles.Remove(selectedItem.Tag.ToString());
                listViewTestFiles.Items.Remove(selectedItem);
            }
            // The flag is recomputed from the remaining count, so removing the last file disables
            // Next.
            testsFileLoaded = TestWizardSheetPrepareData.tdp.TestFiles.Count > 0;
            checkForNextButtonEnable();
        }

        private void actProjectTextBox_MouseEnter(object sender, EventArgs e)
        {
            // The tooltip is set only when the text has more characters than the box's estimated
            // capacity.
            if (GetMaxChars(sender as TextBox) < (sender as TextBox).Text.Length)
            {
                toolTipPaths.SetToolTip(sender as TextBox, (sender as TextBox).Text);
            }
        }

        /// <summary>
        /// Gets maximum number of characer that fit into the texbox.
        /// </summary>
        /// <param name="tb">Textbox for computation</param>
        /// <returns>Returns the maximum number of characer that fit into the texbox.</returns>
        public int GetMaxChars(TextBox tb)
        {
            using (Graphics g = this.CreateGraphics())
            {
                // The width of one character is estimated as a tenth of the measured width of
                // "0123456789". For example, a 346 px box with digits measuring 70 px gives 7 px
                // per character, and floor(346 / 7) = 49 characters.
                return (int)Math.Floor(tb.Width / (g.MeasureString("0123456789", tb.Font).Width / 10f));
            }
        }

        private void mutantsDirectoryTextBox_MouseEnter(object sender, EventArgs e)
        {
            // Same check as for the project box: the full mutants path becomes the tooltip only
            // when it is too long to fit.
            if (GetMaxChars(sender as TextBox) < (sender as TextBox).Text.Length)
            {
                toolTipPaths.SetToolTip(sender as TextBox, (sender as TextBox).Text);
            }
        }
    }
}
