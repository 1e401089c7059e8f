/*
 * Shows generation statistics from the session held by MutationManager.Me. The constructor copies
 * the session's runs into the runs list, builds one row per run in the upper list, and selects the
 * last row. Selecting a row raises SelectedIndexChanged, and its handler looks up the run by row
 * index in runs and fills the lower list with that run's mutants. Refresh repeats the copy and the
 * fill. The handler indexes runs by row position, so runs and the rows must always be rebuilt
 * together.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MutationTool.MutationManager;

namespace MutationTool.Visualisation
{
    /// <summary>
    /// Statistics of the current session: one row per generation run, and the mutants of the
    /// selected run below it. The same figures go to the CSV written on closing the main window.
    /// </summary>
    public class DiagnosticFrame : Form
    {
        private System.Windows.Forms.Label labelRuns;
        private System.Windows.Forms.ListView listViewRuns;
        private System.Windows.Forms.ColumnHeader columnRun;
        private System.Windows.Forms.ColumnHeader columnBegin;
        private System.Windows.Forms.ColumnHeader columnEnd;
        private System.Windows.Forms.ColumnHeader columnInterrupted;
        private System.Windows.Forms.ColumnHeader columnGenerated;
        private System.Windows.Forms.ColumnHeader columnAlive;
        private System.Windows.Forms.ColumnHeader columnDead;
        private System.Windows.Forms.ColumnHeader columnCodeTime;
        private System.Windows.Forms.ColumnHeader columnMutantTime;
        private System.Windows.Forms.ColumnHeader columnAvgCodeTime;
        private System.Windows.Forms.ColumnHeader columnAvgMutantTime;
        private System.Windows.Forms.Label labelMutants;
        private System.Windows.Forms.ListView listViewMutants;
        private System.Windows.Forms.ColumnHeader columnMutant;
        private System.Windows.Forms.ColumnHeader columnFile;
        private System.Windows.Forms.ColumnHeader columnPlace;
        private System.Windows.Forms.ColumnHeader columnLines;
        private System.Windows.Forms.ColumnHeader columnCovered;
        private System.Windows.Forms.ColumnHeader columnState;
        private System.Windows.Forms.ColumnHeader columnMutCodeTime;
        private System.Windows.Forms.ColumnHeader columnMutMutantTime;
        private System.Windows.Forms.Button buttonRefresh;
        private System.Windows.Forms.Button buttonClose;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.labelRuns = new System.Windows.Forms.Label();
            this.listViewRuns = new System.Windows.Forms.ListView();
            this.columnRun = new System.Windows.Forms.ColumnHeader();
            this.columnBegin = new System.Windows.Forms.ColumnHeader();
            this.columnEnd = new System.Windows.Forms.ColumnHeader();
            this.columnInterrupted = new System.Windows.Forms.ColumnHeader();
            this.columnGenerated = new System.Windows.Forms.ColumnHeader();
            this.columnAlive = new System.Windows.Forms.ColumnHeader();
            this.columnDead = new System.Windows.Forms.ColumnHeader();
            this.columnCodeTime = new System.Windows.Forms.ColumnHeader();
            this.columnMutantTime = new System.Windows.Forms.ColumnHeader();
            this.columnAvgCodeTime = new System.Windows.Forms.ColumnHeader();
            this.columnAvgMutantTime = new System.Windows.Forms.ColumnHeader();
            this.labelMutants = new System.Windows.Forms.Label();
            this.listViewMutants = new System.Windows.Forms.ListView();
            this.columnMutant = new System.Windows.Forms.ColumnHeader();
            this.columnFile = new System.Windows.Forms.ColumnHeader();
            this.columnPlace = new System.Windows.Forms.ColumnHeader();
            this.columnLines = new System.Windows.Forms.ColumnHeader();
            this.columnCovered = new System.Windows.Forms.ColumnHeader();
            this.columnState = new System.Windows.Forms.ColumnHeader();
            this.columnMutCodeTime = new System.Windows.Forms.ColumnHeader();
            this.columnMutMutantTime = new System.Windows.Forms.ColumnHeader();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelRuns
            // 
            this.labelRuns.AutoSize = true;
            this.labelRuns.Location = new System.Drawing.Point(12, 9);
            this.labelRuns.Name = "labelRuns";
            this.labelRuns.Size = new System.Drawing.Size(137, 13);
            this.labelRuns.TabIndex = 0;
            this.labelRuns.Text = "Generation runs of this session:";
            // 
            // listViewRuns
            // 
            this.listViewRuns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewRuns.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnRun,
            this.columnBegin,
            this.columnEnd,
            this.columnInterrupted,
            this.columnGenerated,
            this.columnAlive,
            this.columnDead,
            this.columnCodeTime,
            this.columnMutantTime,
            this.columnAvgCodeTime,
            this.columnAvgMutantTime});
            this.listViewRuns.FullRowSelect = true;
            this.listViewRuns.HideSelection = false;
            this.listViewRuns.Location = new System.Drawing.Point(15, 25);
            this.listViewRuns.MultiSelect = false;
            this.listViewRuns.Name = "listViewRuns";
            this.listViewRuns.Size = new System.Drawing.Size(857, 130);
            this.listViewRuns.TabIndex = 1;
            this.listViewRuns.UseCompatibleStateImageBehavior = false;
            this.listViewRuns.View = System.Windows.Forms.View.Details;
            this.listViewRuns.SelectedIndexChanged += new System.EventHandler(this.listViewRuns_SelectedIndexChanged);
            // 
            // column headers of listViewRuns
            // 
            this.columnRun.Text = "Run";
            this.columnRun.Width = 35;
            this.columnBegin.Text = "Begin";
            this.columnBegin.Width = 130;
            this.columnEnd.Text = "End";
            this.columnEnd.Width = 130;
            this.columnInterrupted.Text = "Interrupted";
            this.columnInterrupted.Width = 75;
            this.columnGenerated.Text = "Mutants";
            this.columnGenerated.Width = 55;
            this.columnAlive.Text = "Alive";
            this.columnAlive.Width = 45;
            this.columnDead.Text = "Dead";
            this.columnDead.Width = 45;
            this.columnCodeTime.Text = "Code creation";
            this.columnCodeTime.Width = 90;
            this.columnMutantTime.Text = "Mutant creation";
            this.columnMutantTime.Width = 100;
            this.columnAvgCodeTime.Text = "Avg. code creation";
            this.columnAvgCodeTime.Width = 115;
            this.columnAvgMutantTime.Text = "Avg. mutant creation";
            this.columnAvgMutantTime.Width = 125;
            // 
            // labelMutants
            // 
            this.labelMutants.AutoSize = true;
            this.labelMutants.Location = new System.Drawing.Point(12, 165);
            this.labelMutants.Name = "labelMutants";
            this.labelMutants.Size = new System.Drawing.Size(137, 13);
            this.labelMutants.TabIndex = 2;
            this.labelMutants.Text = "Mutants of the selected run:";
            // 
            // listViewMutants
            // 
            this.listViewMutants.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewMutants.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnMutant,
            this.columnFile,
            this.columnPlace,
            this.columnLines,
            this.columnCovered,
            this.columnState,
            this.columnMutCodeTime,
            this.columnMutMutantTime});
            this.listViewMutants.FullRowSelect = true;
            this.listViewMutants.Location = new System.Drawing.Point(15, 181);
            this.listViewMutants.Name = "listViewMutants";
            this.listViewMutants.Size = new System.Drawing.Size(857, 240);
            this.listViewMutants.TabIndex = 3;
            this.listViewMutants.UseCompatibleStateImageBehavior = false;
            this.listViewMutants.View = System.Windows.Forms.View.Details;
            // 
            // column headers of listViewMutants
            // 
            this.columnMutant.Text = "Mutant";
            this.columnMutant.Width = 70;
            this.columnFile.Text = "File";
            this.columnFile.Width = 120;
            this.columnPlace.Text = "Namespace / class / method";
            this.columnPlace.Width = 220;
            this.columnLines.Text = "Lines";
            this.columnLines.Width = 60;
            this.columnCovered.Text = "Covered";
            this.columnCovered.Width = 60;
            this.columnState.Text = "State";
            this.columnState.Width = 50;
            this.columnMutCodeTime.Text = "Code creation";
            this.columnMutCodeTime.Width = 90;
            this.columnMutMutantTime.Text = "Mutant creation";
            this.columnMutMutantTime.Width = 100;
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRefresh.Location = new System.Drawing.Point(716, 431);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(75, 23);
            this.buttonRefresh.TabIndex = 4;
            this.buttonRefresh.Text = "Refresh";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(797, 431);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 5;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // DiagnosticFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(884, 466);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.listViewMutants);
            this.Controls.Add(this.labelMutants);
            this.Controls.Add(this.listViewRuns);
            this.Controls.Add(this.labelRuns);
            this.MinimumSize = new System.Drawing.Size(500, 400);
            this.Name = "DiagnosticFrame";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Statistics";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Runs shown in listViewRuns, in the same order as its rows.
        /// </summary>
        private List<DiagnosticRun> runs = new List<DiagnosticRun>();

        /// <summary>
        /// fillRuns must follow InitializeComponent: the lists have to exist and the selection
        /// handler must already be wired, or the last run's mutants are never listed.
        /// </summary>
        public DiagnosticFrame()
        {
            InitializeComponent();
            fillRuns();
        }

        /// <summary>
        /// Lists the session's runs; the last one is selected, which lists its mutants.
        /// </summary>
        private void fillRuns()
        {
            // A run still in progress grows on the generation thread, so the lists are copied.
            runs = new List<DiagnosticRun>(MutationManager.MutationManager.Me.Session.Runs);
            listViewRuns.BeginUpdate();
            listViewRuns.Items.Clear();
            for (int i = 0; i < runs.Count; i++)
            {
                DiagnosticRun run = runs[i];
                // The run number is the row's 1-based position in the copied list.
                ListViewItem item = new ListViewItem((i + 1).ToString());
                item.SubItems.Add(run.TimeBegin.ToString());
                // A run whose TimeEnd is still DateTime.MinValue gets an empty End cell.
                item.SubItems.Add(run.TimeEnd == DateTime.MinValue ? "" : run.TimeEnd.ToString());
                item.SubItems.Add(run.IsInterrupted ? "yes" : "no");
                item.SubItems.Add(run.Mutants.Count.ToString());
                item.SubItems.Add(run.getNumberOfAliveMutants().ToString());
                item.SubItems.Add(run.getNumberOfDeadMutants().ToString());
                item.SubItems.Add(time(run.getCodeCreationTime()));
                item.SubItems.Add(time(run.getMutantCreationTime()));
                item.SubItems.Add(time(run.getAverageTimeOfCodeCreation()));
                item.SubItems.Add(time(run.getAverageTimeOfMutantCreation()));
                listViewRuns.Items.Add(item);
            }
            listViewRuns.EndUpdate();

            // The mutant list is cleared first so it stays empty when there are no runs. Selecting
            // the last row raises SelectedIndexChanged, which refills it.
            listViewMutants.Items.Clear();
            if (listViewRuns.Items.Count > 0)
            {
                listViewRuns.Items[listViewRuns.Items.Count - 1].Selected = true;
            }
        }

        private void fillMutants(DiagnosticRun run)
        {
            listViewMutants.BeginUpdate();
            listViewMutants.Items.Clear();
            // The loop runs over a ToArray snapshot, so mutants added meanwhile do not disturb the
            // enumeration.
            foreach (DiagnosticMutant dm in run.Mutants.ToArray())
            {
                ListViewItem item = new ListViewItem(dm.ToString());
                // A null FileName becomes "", for which GetFileName returns "", leaving the cell
                // blank.
                item.SubItems.Add(System.IO.Path.GetFileName(dm.FileName ?? ""));
                item.SubItems.Add(dm.MutNamespace + " / " + dm.MutClass + " / " + dm.MutMethod);
                item.SubItems.Add(dm.StartLine + "-" + dm.EndLine);
                item.SubItems.Add(dm.IsCovered ? "yes" : "no");
                item.SubItems.Add(dm.IsAlive ? "ALIVE" : "DEAD");
                // The creation times are blank when they are absent.
                item.SubItems.Add(dm.CodeCreationTime.HasValue ? time(dm.CodeCreationTime.Value) : "");
                item.SubItems.Add(dm.MutantCreationTime.HasValue ? time(dm.MutantCreationTime.Value) : "");
                listViewMutants.Items.Add(item);
            }
            listViewMutants.EndUpdate();
        }

        private static string time(TimeSpan ts)
        {
            // 65.25 seconds shows as "00:01:05.250". The hh field holds only the hours part
            // (0–23), so whole days do not appear.
            return ts.ToString(@"hh\:mm\:ss\.fff");
        }

        private void listViewRuns_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Moving the selection also raises the event while nothing is selected. The guard
            // skips that call, and the previous mutants stay until the new row is selected.
            if (listViewRuns.SelectedIndices.Count > 0)
            {
                fillMutants(runs[listViewRuns.SelectedIndices[0]]);
            }
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            // Rebuilds both lists from a fresh copy of the session and selects the last run again,
            // so any earlier selection is dropped.
            fillRuns();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Escape reaches here too, since this button is the form's CancelButton.
            this.Close();
        }
    }
}
