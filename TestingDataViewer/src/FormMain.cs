/*
 * Main window of a viewer for saved mutation-testing data. The left side is a tree of operators
 * whose mutant children are loaded only when a node expands; the right side is a tab control where
 * each tab holds a grid of test results. A MutationDataManager held in man owns the data and the
 * file work (open, save, merge, statistics), and the form listens for its CanSave change to mark
 * the title. PrepareMainFormView rebuilds the tree and the tabs from a DataWrapper, and
 * fillTabPage binds each grid using the tab's text as the key. The tree handlers share lastNode
 * and currentDiagnosticMutant, so the Properties dialog can restyle the node it edited.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MutationTool.MutationManager;
using System.IO;

namespace TestingDataViewer
{
    public partial class FormMain : Form
    {
        #region Fields
        /// <summary>
        /// Path of a .mut file to open when the form loads; set through FileToLoad before the form
        /// is shown.
        /// </summary>
        private string fileToLoad;
        /// <summary>
        /// DataWrapper last passed to PrepareMainFormView; fillTabPage reads grid data from it,
        /// while the tree reads from man.Dw.
        /// </summary>
        public DataWrapper dw;
        private MutationDataManager man;
        /// <summary>
        /// Mutant of the leaf last clicked, or null when the click hit any other node; passed to
        /// the Properties dialog.
        /// </summary>
        private DiagnosticMutant currentDiagnosticMutant;
        /// <summary>
        /// Node shared by several handlers: BeforeExpand sets it to the operator node being
        /// expanded, NodeMouseClick sets it to the clicked mutant leaf, and updateNodeWithDM
        /// restyles it after the Properties dialog.
        /// </summary>
        private TreeNode lastNode;
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves Man unset; the menu, tree and save handlers all dereference man, so Man must be
        /// assigned before the form is used.
        /// </summary>
        public FormMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The view is built only after InitializeComponent, because PrepareMainFormView fills the
        /// tree and tab controls that it creates.
        /// </summary>
        public FormMain(MutationDataManager man)
        {
            Man = man;
            InitializeComponent();
            PrepareMainFormView(man.Dw);
        }
        #endregion

        #region Properties
        public string FileToLoad
        {
            get { return fileToLoad; }
            set { fileToLoad = value; }
        }
        public MutationDataManager Man
        {
            get { return man; }
            // Assigning subscribes to the new manager's PropertyChanged, so the title follows its
            // CanSave flag.
            set
            {
                man = value;
                man.PropertyChanged += new PropertyChangedEventHandler(man_PropertyChanged);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Keeps a " *" suffix on the title while the manager reports unsaved changes. For example,
        /// "Saved mutation testing data viewer (a.mut)" becomes "... (a.mut) *", and removing the
        /// last two characters restores it. The EndsWith checks stop the marker being added twice
        /// and stop other text being cut.
        /// </summary>
        void man_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CanSave")
            {
                if (Man.CanSave)
                {
                    if (!Text.EndsWith(" *"))
                    {
                        Text += " *";
                    }
                }
                else
                {
                    if (Text.EndsWith(" *"))
                    {
                        Text = Text.Remove(Text.Length - 2);
                    }
                }
            }
        }
        /// <summary>
        /// Clears both views. When the data has entries, it adds one collapsed node per operator
        /// and a tab for the first totalDict entry; empty data leaves both views empty.
        /// </summary>
        public void PrepareMainFormView(DataWrapper dataWrapper)
        {
            dw = dataWrapper;
            tabControlMutants.TabPages.Clear();
            treeViewMutants.Nodes.Clear();
            if (dataWrapper.totalDict.Count > 0)
            {
                foreach (var item in dataWrapper.getOperatorsList())
                {
                    // The empty child only makes the node expandable; expandTreeView replaces it
                    // with the real mutants when the node expands.
                    treeViewMutants.Nodes.Add(new TreeNode(item, new[] { new TreeNode("") }));
                }
                // Assigning TreeViewNodeSorter sorts the nodes already added and keeps later ones
                // in order.
                treeViewMutants.TreeViewNodeSorter = new NodeSorter();
                
                
                addTabWithOriginalTestsResult(dataWrapper.totalDict.First().Key, dataWrapper.totalDict.First().Value);
            }
        }

        private void tp_Enter(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Binds a new grid to dw.getBindingList(page.Text), so the tab title is the lookup key:
        /// Name for the first tab, Name plus Number for mutant tabs. The page is inserted at the
        /// front and selected.
        /// </summary>
        private void fillTabPage(TabPage page)
        {
            DataGridView dgv = new DataGridView();
            DataGridViewTextBoxColumn dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgv.Location = new Point(3, 3);
            dgv.Name = "dataGridView1";
            
            dgv.TabIndex = 0;
            dgv.AllowUserToOrderColumns = true;
            dgv.DataSource = dw.getBindingList(page.Text);
            page.Controls.Add(dgv);
            tabControlMutants.TabPages.Insert(0, page);
            tabControlMutants.SelectedIndex = -1; // on Mono an unchanged index 0 leaves the new page hidden and its grid unbound
            tabControlMutants.SelectedTab = page;
            // These lines assume the binding produced at least two columns; the first column takes
            // the remaining width.
            dgv.RowHeadersWidth = 75;
            dgv.Columns[0].HeaderText = "TestCase";
            dgv.Columns[1].HeaderText = "Result";
            dgv.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgv.Dock = DockStyle.Fill;
            // Row numbers go into the header cells, which were widened to 75 pixels above.
            AutoNumberRowsForGridView(dgv);
        }
       

        /// <summary>
        /// Labels each row header with its 1-based position, so the third row shows "3"; a null
        /// grid is ignored.
        /// </summary>
        public void AutoNumberRowsForGridView(DataGridView dataGridView)
        {
            if (dataGridView != null)
            {
                for (int i = 0; i <= dataGridView.Rows.Count - 1; i++)
                {

                    dataGridView.Rows[i].HeaderCell.Value = string.Format((i + 1).ToString(), "0");
                }
            }
        }
        




        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Cancelling the dialog changes nothing.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialogMutFile.ShowDialog() == DialogResult.OK)
            {
                loadDataFromFile(openFileDialogMutFile.FileName);
                
            }
            
        }
        /// <summary>
        /// Retitles the window with the file name, asks the manager to open the file and rebuilds
        /// the view from man.Dw. Any exception along the way is shown in a message box instead of
        /// propagating.
        /// </summary>
        private void loadDataFromFile(string filename)
        {

            try
            {
                FileInfo fi = new FileInfo(filename);
                Text = "Saved mutation testing data viewer (" + fi.Name + ")";
                man.OpenFile(filename);
                PrepareMainFormView(man.Dw);
            }
            catch (Exception)
            {
                MessageBox.Show("Error while file loading", "File loading", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void fileToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs each time the menu bar activates, so Save, Save As and the data tools match the
        /// manager's current state rather than its state at startup.
        /// </summary>
        private void menuStrip1_MenuActivate(object sender, EventArgs e)
        {
            saveToolStripMenuItem.Enabled = man.CanSave;
            saveAsToolStripMenuItem.Enabled = man.CanSaveAs;
            mergeFilesToolStripMenuItem.Enabled = man.HasData;
            statisticsToolStripMenuItem.Enabled = man.HasData;
            checkForUncoverdAndKilledToolStripMenuItem.Enabled = man.HasData;
            timeStatisticsToolStripMenuItem.Enabled = man.HasData;
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (saveFileDialogMutFile.ShowDialog() == DialogResult.OK)
            {
                man.SaveAs(saveFileDialogMutFile.FileName);
            }
        }

        /// <summary>
        /// On OK the view is rebuilt from the merge form's OryginalDw rather than from man.Dw.
        /// </summary>
        private void margeFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormMergeData fmd = new FormMergeData(man);
            if (fmd.ShowDialog()==DialogResult.OK)
            {
                PrepareMainFormView(fmd.mm.OryginalDw);
            }
        }
        /// <summary>
        /// Orders nodes by text length first, and alphabetically only among texts of equal length.
        /// So "M9" sorts before "M10", although a plain string comparison would put "M10" first.
        /// Both arguments are taken to be TreeNodes.
        /// </summary>
        class NodeSorter : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                var nodeX = x as TreeNode;
                var nodeY = y as TreeNode;
                if (nodeX.Text.Length == nodeY.Text.Length) return string.Compare(nodeX.Text, nodeY.Text);
                return nodeX.Text.Length - nodeY.Text.Length;
            }
        }

        private void statisticsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormStatistics fs = new FormStatistics(man.calculateStats());
            fs.ShowDialog();
        }

        private void tabControlMutants_TabIndexChanged(object sender, EventArgs e)
        {
            
        }

        private void backgroundWorkerLoadingData_DoWork(object sender, DoWorkEventArgs e)
        {
            
        }

        private void backgroundWorkerLoadingData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            
        }


        /// <summary>
        /// Stores the expanding operator node in lastNode before rebuilding its children, because
        /// expandTreeView works on that field.
        /// </summary>
        private void treeViewMutants_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            lastNode = e.Node;
            expandTreeView();
        }
        /// <summary>
        /// Rebuilds the children of lastNode from man.Dw.getMutantsForOperator, with the node's
        /// text as the operator key. Clearing first removes the placeholder and any earlier
        /// children, so each expand reloads from the data.
        /// </summary>
        void expandTreeView()
        {
            
            lastNode.Nodes.Clear();
            foreach (var item in man.Dw.getMutantsForOperator(lastNode.Text))
            {
                TreeNode tn;
                 // Mutants whose StartLine and EndLine are both 0 get a "!!! " prefix.
                 if(item.Key.StartLine==0 && item.Key.EndLine==0)
                     tn= new TreeNode("!!! " + item.Key.Name + item.Key.Number);
                else
                tn= new TreeNode(item.Key.Name + item.Key.Number);
                // Style rules shared with updateNodeWithDM: equivalent mutants are struck out,
                // covered ones are bold, and mutants that are not alive are red. For example, an
                // equivalent, covered mutant that is not alive shows bold, struck out and red.
                if (item.Key.IsEquivalent)
                {
                    if (item.Key.IsCovered)
                    {
                        tn.NodeFont = new Font("Arial", 9, FontStyle.Bold | FontStyle.Strikeout);
                    }
                    else
                    {
                        tn.NodeFont = new Font("Arial", 9, FontStyle.Strikeout);
                    }
                }
                else
                {
                    if (item.Key.IsCovered)
                    {
                        tn.NodeFont = new Font("Arial", 9, FontStyle.Bold);
                    }
                    else
                    {
                        tn.NodeFont = new Font("Arial", 9, FontStyle.Regular);
                    }
                }
                
                if (item.Key.IsAlive)
                {
                }
                else
                {
                    tn.ForeColor = Color.Red;
                }
                // The tag stores the whole mutant-to-results pair. The select and click handlers
                // recognise mutant leaves by this type, and operator nodes, which have no tag,
                // fail that test.
                tn.Tag = item;
                lastNode.Nodes.Add(tn);
            }
        }
        /// <summary>
        /// Selecting a mutant leaf opens a new results tab. Each selection adds another tab, even
        /// if one for that mutant is already open.
        /// </summary>
        private void treeViewMutants_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node.Nodes.Count == 0 && e.Node.Tag is KeyValuePair<DiagnosticMutant, Dictionary<string, bool>>)
            {
                KeyValuePair<DiagnosticMutant, Dictionary<string, bool>> DM_Dict = (KeyValuePair<DiagnosticMutant, Dictionary<string, bool>>)e.Node.Tag;
                addTabWithTestsResult(DM_Dict.Key, DM_Dict.Value);
            }
            else
            {
            }
        }
        /// <summary>
        /// Titles the tab with Name only, unlike addTabWithTestsResult, which appends Number;
        /// fillTabPage looks up the rows by that title.
        /// </summary>
        private void addTabWithOriginalTestsResult(DiagnosticMutant dm, Dictionary<string, bool> dictionary)
        {
            fillTabPage(new TabPage(dm.Name));
        }
        private void addTabWithTestsResult(DiagnosticMutant dm, Dictionary<string, bool> dictionary)
        {
            fillTabPage(new TabPage(dm.Name + dm.Number));
        }

        private void toolStripMenuItemProperties_Click(object sender, EventArgs e)
        {
            
            // currentDiagnosticMutant is set by NodeMouseClick; when it is null the context menu
            // items are disabled.
            FormPropertyView fpv = new FormPropertyView(currentDiagnosticMutant, man);
            // On OK the edited mutant's node is restyled in place instead of reloading the
            // operator's children.
            if (fpv.ShowDialog() == DialogResult.OK)
            {
                updateNodeWithDM(lastNode, currentDiagnosticMutant);
            }
        }
        /// <summary>
        /// Applies the same text and style rules as expandTreeView to one node. Unlike there, an
        /// alive mutant's colour is reset to the tree's colour, because the node may have been red
        /// before the edit.
        /// </summary>
        void updateNodeWithDM(TreeNode lastNode,DiagnosticMutant dm)
        {
            if (dm.StartLine == 0 && dm.EndLine == 0)
                lastNode.Text = ("!!! " + dm.Name + dm.Number);
            else
                lastNode.Text = (dm.Name + dm.Number);
                if (dm.IsEquivalent)
                {
                    if (dm.IsCovered)
                    {
                        lastNode.NodeFont = new Font("Arial", 9, FontStyle.Bold | FontStyle.Strikeout);
                    }
                    else
                    {
                        lastNode.NodeFont = new Font("Arial", 9, FontStyle.Strikeout);
                    }
                }
                else
                {
                    if (dm.IsCovered)
                    {
                        lastNode.NodeFont = new Font("Arial", 9, FontStyle.Bold);
                    }
                    else
                    {
                        lastNode.NodeFont = new Font("Arial", 9, FontStyle.Regular);
                    }
                }
                
                if (dm.IsAlive)
                {
                    lastNode.ForeColor = treeViewMutants.ForeColor;
                }
                else
                {
                    lastNode.ForeColor = Color.Red;
                }
            
        }

        /// <summary>
        /// Tracks which mutant leaf the context menu will act on. A mutant leaf becomes lastNode
        /// and currentDiagnosticMutant and enables every menu item; any other node clears the
        /// mutant and disables the items.
        /// </summary>
        private void treeViewMutants_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {

            if (e.Node.Nodes.Count == 0 && e.Node.Tag is KeyValuePair<DiagnosticMutant, Dictionary<string, bool>>)
            {
                KeyValuePair<DiagnosticMutant, Dictionary<string, bool>> DM_Dict = (KeyValuePair<DiagnosticMutant, Dictionary<string, bool>>)e.Node.Tag;
                lastNode = e.Node;
                currentDiagnosticMutant = DM_Dict.Key;
                foreach (var item in contextMenuStripMutantsProperties.Items)
                {
                    ((ToolStripItem)item).Enabled = true;
                }
                
            }
            else
            {
                currentDiagnosticMutant = null;
                foreach (var item in contextMenuStripMutantsProperties.Items)
                {
                    ((ToolStripItem)item).Enabled = false;
                }
            }
        }

        private void toolStripMenuItemRemoveTab_Click(object sender, EventArgs e)
        {
            tabControlMutants.TabPages.Remove(tabControlMutants.SelectedTab);
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveData();            
        }
        /// <summary>
        /// Asks only when the manager reports unsaved changes, with No as the default button. A
        /// false return from man.Save is reported as a warning.
        /// </summary>
        private void saveData()
        {
            if (man.CanSave)
            {
                var answer = MessageBox.Show("Do you want to save changes?", "Saving changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (answer == DialogResult.Yes)
                {
                    if (man.Save())
                    {
                        MessageBox.Show("Data saved successfully", "Saving changes", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show("Error while data saving", "Saving changes", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }

            }
        }
        /// <summary>
        /// An empty result shows a message instead of the dialog.
        /// </summary>
        private void checkForUncoverdAndKilledToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var mutants = man.Dw.getUncoveredAndKilled();
            if (mutants.Count==0)
            {
                
                MessageBox.Show("There are no uncovered and killed mutants", "Uncovered and killed mutants", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                FormUncoveredAndKilled fak = new FormUncoveredAndKilled(mutants, man);
                fak.ShowDialog();
            }
        }

        /// <summary>
        /// Offers to save before closing. The close goes ahead whatever the answer or the save
        /// outcome, because e.Cancel is never set.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            saveData();
        }

        /// <summary>
        /// Selects the node under the cursor when the menu opens, so a right-click also raises
        /// BeforeSelect, which opens a results tab for a mutant leaf. Over empty space the node is
        /// null and the selection clears.
        /// </summary>
        private void contextMenuStripMutantsProperties_Opening(object sender, CancelEventArgs e)
        {
            Point ClickPoint = treeViewMutants.PointToClient(Cursor.Position);
            TreeNode CurrentNode = treeViewMutants.GetNodeAt(ClickPoint);
            treeViewMutants.SelectedNode = CurrentNode;
          
        }

        /// <summary>
        /// The designer hides and disables this item and the next two, so these handlers run only
        /// if that setting changes.
        /// </summary>
        private void testToolStripMenuItem_Click(object sender, EventArgs e)
        {
            man.Dw.deleteTrueTests();
        }

        private void testRemoveByNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            man.Dw.deleteDiagnosticLoggerTests();
        }

        private void testClearInvalidToolStripMenuItem_Click(object sender, EventArgs e)
        {
            man.Dw.clearInvalid();            
        }

        private void timeStatisticsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormTimeStats fs = new FormTimeStats(man.calculateTimeStats());
            fs.ShowDialog();
        }

        /// <summary>
        /// Opens FileToLoad if it was set before the form was shown; otherwise the form keeps
        /// whatever view the constructor built.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(fileToLoad))
            {
                loadDataFromFile(fileToLoad);
            }
        }
        #endregion


    }
}
