/*
 * Runs the hypothesis' minimal test set search on a background worker, shows its progress and
 * lists the sets found so one can be picked. A Find click stores the maximum set count in
 * hipo.Mtsf.AlgorithmThreshold and starts the worker with the search type. DoWork hands the worker
 * to hipo.Mtsf and calls GenerateMinTestSet. On completion the mutant count is stored and showSets
 * reads the sets back from hipo. The picked row is kept in hipo.SelectedMinTestSetIdx, which
 * TestAllPage reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Wizard.UI;
using MutationTool.MutationManager.Hypothesis;

namespace TestWizard
{
    /// <summary>
    /// Finds the minimal test sets for the mutants the hypothesis analyses (chosen operators,
    /// sample or cluster representatives) and lets one set be chosen for the next page. Next is
    /// enabled once a set is chosen.
    /// </summary>
    public class MinTestSetPage : Wizard.UI.InternalWizardPage
    {
        private GroupBox groupBoxSearch;
        private Label label1;
        private ComboBox comboBoxSearchType;
        private Label label2;
        private NumericUpDown numericUpDownMaxSets;
        private Button buttonFind;
        private ProgressBar progressBarFind;
        private Label labelResult;
        private ListView listViewSets;
        private ColumnHeader columnHeaderSet;
        private ColumnHeader columnHeaderCount;
        private ColumnHeader columnHeaderTests;
        private BackgroundWorker backgroundWorkerFind;
        private MutationTool.Hypothesis.Hypothesis hipo;
        private System.ComponentModel.IContainer components = null;

        public MinTestSetPage(MutationTool.Hypothesis.Hypothesis hypothesis)
        {
            hipo = hypothesis;
            InitializeComponent();
            // The items follow the order of MinTestSetFindType, so the index is the value.
            comboBoxSearchType.SelectedIndex = (int)MinTestSetFindType.AllMinSubset;
            // Clamped to the control's range of 1 to 1000, because a NumericUpDown throws on a
            // Value outside it: a stored threshold of 0 shows 1, and one of 5000 shows 1000.
            numericUpDownMaxSets.Value = Math.Min(Math.Max(hipo.Mtsf.AlgorithmThreshold, 1), 1000);
        }

        internal void changeHeader(string title, string subtitle)
        {
            Banner.Subtitle = subtitle;
            Banner.Title = title;
        }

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

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.groupBoxSearch = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxSearchType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDownMaxSets = new System.Windows.Forms.NumericUpDown();
            this.buttonFind = new System.Windows.Forms.Button();
            this.progressBarFind = new System.Windows.Forms.ProgressBar();
            this.labelResult = new System.Windows.Forms.Label();
            this.listViewSets = new System.Windows.Forms.ListView();
            this.columnHeaderSet = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCount = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTests = new System.Windows.Forms.ColumnHeader();
            this.backgroundWorkerFind = new System.ComponentModel.BackgroundWorker();
            this.groupBoxSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxSets)).BeginInit();
            this.SuspendLayout();
            // 
            // Banner
            // 
            this.Banner.Size = new System.Drawing.Size(486, 64);
            this.Banner.Subtitle = "Minimal test sets";
            this.Banner.Title = "Minimal test sets";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Search method:";
            // 
            // comboBoxSearchType
            // 
            this.comboBoxSearchType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSearchType.FormattingEnabled = true;
            this.comboBoxSearchType.Items.AddRange(new object[] {
            "One set (greedy)",
            "All minimal sets",
            "All minimal sets with the fewest tests"});
            this.comboBoxSearchType.Location = new System.Drawing.Point(180, 25);
            this.comboBoxSearchType.Name = "comboBoxSearchType";
            this.comboBoxSearchType.Size = new System.Drawing.Size(250, 21);
            this.comboBoxSearchType.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(17, 62);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(126, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Maximum number of sets:";
            // 
            // numericUpDownMaxSets
            // 
            this.numericUpDownMaxSets.Location = new System.Drawing.Point(180, 60);
            this.numericUpDownMaxSets.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownMaxSets.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numericUpDownMaxSets.Name = "numericUpDownMaxSets";
            this.numericUpDownMaxSets.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownMaxSets.TabIndex = 3;
            this.numericUpDownMaxSets.Value = new decimal(new int[] { 15, 0, 0, 0 });
            // 
            // buttonFind
            // 
            this.buttonFind.Location = new System.Drawing.Point(340, 58);
            this.buttonFind.Name = "buttonFind";
            this.buttonFind.Size = new System.Drawing.Size(90, 23);
            this.buttonFind.TabIndex = 4;
            this.buttonFind.Text = "Find";
            this.buttonFind.UseVisualStyleBackColor = true;
            this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
            // 
            // groupBoxSearch
            // 
            this.groupBoxSearch.Controls.Add(this.label1);
            this.groupBoxSearch.Controls.Add(this.comboBoxSearchType);
            this.groupBoxSearch.Controls.Add(this.label2);
            this.groupBoxSearch.Controls.Add(this.numericUpDownMaxSets);
            this.groupBoxSearch.Controls.Add(this.buttonFind);
            this.groupBoxSearch.Location = new System.Drawing.Point(20, 80);
            this.groupBoxSearch.Name = "groupBoxSearch";
            this.groupBoxSearch.Size = new System.Drawing.Size(450, 95);
            this.groupBoxSearch.TabIndex = 5;
            this.groupBoxSearch.TabStop = false;
            this.groupBoxSearch.Text = "Minimal test sets search";
            // 
            // progressBarFind
            // 
            this.progressBarFind.Location = new System.Drawing.Point(20, 185);
            this.progressBarFind.Name = "progressBarFind";
            this.progressBarFind.Size = new System.Drawing.Size(450, 15);
            this.progressBarFind.TabIndex = 6;
            // 
            // labelResult
            // 
            this.labelResult.AutoSize = true;
            this.labelResult.Location = new System.Drawing.Point(20, 208);
            this.labelResult.Name = "labelResult";
            this.labelResult.Size = new System.Drawing.Size(120, 13);
            this.labelResult.TabIndex = 7;
            this.labelResult.Text = "No test sets found yet.";
            // 
            // columnHeaders
            // 
            this.columnHeaderSet.Text = "Set";
            this.columnHeaderSet.Width = 40;
            this.columnHeaderCount.Text = "Tests";
            this.columnHeaderCount.Width = 50;
            this.columnHeaderTests.Text = "Test names";
            this.columnHeaderTests.Width = 340;
            // 
            // listViewSets
            // 
            this.listViewSets.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderSet,
            this.columnHeaderCount,
            this.columnHeaderTests});
            this.listViewSets.FullRowSelect = true;
            this.listViewSets.HideSelection = false;
            this.listViewSets.MultiSelect = false;
            this.listViewSets.Location = new System.Drawing.Point(20, 228);
            this.listViewSets.Name = "listViewSets";
            this.listViewSets.Size = new System.Drawing.Size(450, 230);
            this.listViewSets.TabIndex = 8;
            this.listViewSets.UseCompatibleStateImageBehavior = false;
            this.listViewSets.View = System.Windows.Forms.View.Details;
            this.listViewSets.SelectedIndexChanged += new System.EventHandler(this.listViewSets_SelectedIndexChanged);
            // 
            // backgroundWorkerFind
            // 
            this.backgroundWorkerFind.WorkerReportsProgress = true;
            this.backgroundWorkerFind.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerFind_DoWork);
            this.backgroundWorkerFind.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerFind_ProgressChanged);
            this.backgroundWorkerFind.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerFind_RunWorkerCompleted);
            // 
            // MinTestSetPage
            // 
            this.Controls.Add(this.listViewSets);
            this.Controls.Add(this.labelResult);
            this.Controls.Add(this.progressBarFind);
            this.Controls.Add(this.groupBoxSearch);
            this.Name = "MinTestSetPage";
            this.Size = new System.Drawing.Size(486, 486);
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.MiddlePage_SetActive);
            this.Controls.SetChildIndex(this.groupBoxSearch, 0);
            this.Controls.SetChildIndex(this.progressBarFind, 0);
            this.Controls.SetChildIndex(this.labelResult, 0);
            this.Controls.SetChildIndex(this.listViewSets, 0);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.groupBoxSearch.ResumeLayout(false);
            this.groupBoxSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxSets)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Shows the sets the hypothesis holds now; a settings page that changed the analysed
        /// mutants has emptied them.
        /// </summary>
        private void MiddlePage_SetActive(object sender, CancelEventArgs e)
        {
            showSets();
            checkForNextButtonEnable();
        }

        private void checkForNextButtonEnable()
        {
            // Next needs an idle worker and a picked row, so it stays off during a search and
            // after a search that found nothing.
            if (!backgroundWorkerFind.IsBusy && listViewSets.SelectedIndices.Count > 0)
                SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
            else
                SetWizardButtons(WizardButtons.Back);
        }

        private void buttonFind_Click(object sender, EventArgs e)
        {
            // RunWorkerAsync throws InvalidOperationException on a busy worker, so a second click
            // during a search does nothing.
            if (backgroundWorkerFind.IsBusy)
                return;
            hipo.Mtsf.AlgorithmThreshold = (int)numericUpDownMaxSets.Value;
            buttonFind.Enabled = false;
            progressBarFind.Value = 0;
            listViewSets.Items.Clear();
            labelResult.Text = "Searching...";
            backgroundWorkerFind.RunWorkerAsync((MinTestSetFindType)comboBoxSearchType.SelectedIndex);
            // IsBusy is already true here, so this call turns Next off for the whole search.
            checkForNextButtonEnable();
        }

        private void backgroundWorkerFind_DoWork(object sender, DoWorkEventArgs e)
        {
            // DoWork runs off the UI thread; handing the worker to the finder lets it report
            // progress, which BackgroundWorker raises as ProgressChanged on the UI thread.
            hipo.Mtsf.ActualBackgroundWorker = sender as BackgroundWorker;
            int mutantsCountUsedInAnalysis;
            hipo.GenerateMinTestSet((MinTestSetFindType)e.Argument, out mutantsCountUsedInAnalysis);
            // The count goes back through e.Result and is stored in hipo on the UI thread in
            // RunWorkerCompleted.
            e.Result = mutantsCountUsedInAnalysis;
        }

        private void backgroundWorkerFind_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // ProgressBar.Value throws outside 0 to 100, so a percentage reported out of range is
            // clamped: 120 shows 100.
            progressBarFind.Value = Math.Min(Math.Max(e.ProgressPercentage, 0), 100);
        }

        private void backgroundWorkerFind_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The finder keeps the worker; a finished one must not receive progress reports.
            hipo.Mtsf.ActualBackgroundWorker = null;
            // If the page was disposed during the search, its controls can no longer be updated.
            if (IsDisposed)
                return;
            buttonFind.Enabled = true;
            progressBarFind.Value = 0;
            // An exception thrown in DoWork arrives here; reading e.Result in that case would
            // rethrow it, so the result is read only in the else branch.
            if (e.Error != null)
            {
                MutationTool.MutationManager.Utilities.LogException(e.Error);
                labelResult.Text = "Error while searching.";
                MessageBox.Show("Error while minimal test sets searching: " + e.Error.Message, "Minimal test sets", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                hipo.MutantsCountUsedInAnalysis = (int)e.Result;
                showSets();
                if (listViewSets.Items.Count == 0)
                    labelResult.Text = "Mutants used in analysis: " + hipo.MutantsCountUsedInAnalysis + ", no test set found.";
            }
            checkForNextButtonEnable();
        }

        /// <summary>
        /// Lists the sets last found and selects the one chosen before, or the first.
        /// </summary>
        private void showSets()
        {
            // Each row shows the set's 1-based number, its count of test names (the dictionary
            // keys) and those names: a set keyed t1 and t2 gives 1 | 2 | t1, t2.
            List<Dictionary<string, List<string>>> sets = hipo.GetPrevGeneratedMinTestSet();
            listViewSets.Items.Clear();
            for (int i = 0; i < sets.Count; i++)
            {
                ListViewItem item = new ListViewItem((i + 1).ToString());
                item.SubItems.Add(sets[i].Count.ToString());
                item.SubItems.Add(string.Join(", ", sets[i].Keys));
                listViewSets.Items.Add(item);
            }
            if (sets.Count == 0)
            {
                labelResult.Text = "No test sets found yet.";
                return;
            }
            labelResult.Text = "Mutants used in analysis: " + hipo.MutantsCountUsedInAnalysis + ", test sets found: " + sets.Count;
            // A stored index past the current list, as after a search that found fewer sets, falls
            // back to 0. Selecting the row raises SelectedIndexChanged, which writes the index
            // back.
            int selected = hipo.SelectedMinTestSetIdx < sets.Count ? hipo.SelectedMinTestSetIdx : 0;
            listViewSets.Items[selected].Selected = true;
        }

        private void listViewSets_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clicking off all rows keeps the previous index in hipo but turns Next off.
            if (listViewSets.SelectedIndices.Count > 0)
                hipo.SelectedMinTestSetIdx = listViewSets.SelectedIndices[0];
            checkForNextButtonEnable();
        }
    }
}
