/*
 * A wizard page where the user picks a clustering threshold for the H3 hypothesis it is given,
 * runs the clustering and reviews the resulting clusters before going on. Changing the threshold
 * writes it to the hypothesis at once and marks the page as not clustered.
 * checkForNextButtonEnable runs on activation and after every change. It allows Next only when a
 * Cluster run has happened since the last threshold change and produced at least one cluster.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Wizard.UI;
using MutationTool.Hypothesis.H3;

namespace TestWizard
{
    /// <summary>
    /// Mutation clustering settings: the threshold up to which clusters of mutants are merged.
    /// Cluster groups the mutants afresh; Next is enabled once clusters match the threshold shown.
    /// </summary>
    public class ClusteringSettingsPage : Wizard.UI.InternalWizardPage
    {
        private GroupBox groupBoxSettings;
        private Label label1;
        private NumericUpDown numericUpDownTreshold;
        private Button buttonCluster;
        private Label labelClusters;
        private ListView listViewClusters;
        private ColumnHeader columnHeaderNo;
        private ColumnHeader columnHeaderMutants;
        private ColumnHeader columnHeaderRepresentant;
        private ColumnHeader columnHeaderOperators;
        private MutationTool.Hypothesis.H3.H3 hipo;
        /// <summary>
        /// Set by a Cluster run and cleared by any threshold change; it gates Next together with a
        /// non-empty ClusterList.
        /// </summary>
        private bool clustered = false;
        private System.ComponentModel.IContainer components = null;

        public ClusteringSettingsPage(MutationTool.Hypothesis.Hypothesis hypothesis)
        {
            hipo = (MutationTool.Hypothesis.H3.H3)hypothesis;
            InitializeComponent();
            // The cast above throws if the hypothesis is not an H3. The stored threshold is
            // clamped to the control's range of 0 to 1000, because a value outside it would be
            // rejected. For example, a stored 1500 becomes 1000, and the ValueChanged handler,
            // already wired at this point, writes 1000 back to hipo. A stored 0 equals the
            // control's initial value, so no event fires.
            numericUpDownTreshold.Value = Math.Min(Math.Max(hipo.Treshold, 0), 1000);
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
            this.groupBoxSettings = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDownTreshold = new System.Windows.Forms.NumericUpDown();
            this.buttonCluster = new System.Windows.Forms.Button();
            this.labelClusters = new System.Windows.Forms.Label();
            this.listViewClusters = new System.Windows.Forms.ListView();
            this.columnHeaderNo = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderMutants = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderRepresentant = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderOperators = new System.Windows.Forms.ColumnHeader();
            this.groupBoxSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTreshold)).BeginInit();
            this.SuspendLayout();
            // 
            // Banner
            // 
            this.Banner.Size = new System.Drawing.Size(486, 64);
            this.Banner.Subtitle = "Mutation clustering";
            this.Banner.Title = "Clustering settings";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(206, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Threshold (distance of merged clusters):";
            // 
            // numericUpDownTreshold
            // 
            this.numericUpDownTreshold.Location = new System.Drawing.Point(250, 28);
            this.numericUpDownTreshold.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numericUpDownTreshold.Name = "numericUpDownTreshold";
            this.numericUpDownTreshold.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownTreshold.TabIndex = 1;
            this.numericUpDownTreshold.ValueChanged += new System.EventHandler(this.numericUpDownTreshold_ValueChanged);
            // 
            // buttonCluster
            // 
            this.buttonCluster.Location = new System.Drawing.Point(340, 26);
            this.buttonCluster.Name = "buttonCluster";
            this.buttonCluster.Size = new System.Drawing.Size(90, 23);
            this.buttonCluster.TabIndex = 2;
            this.buttonCluster.Text = "Cluster";
            this.buttonCluster.UseVisualStyleBackColor = true;
            this.buttonCluster.Click += new System.EventHandler(this.buttonCluster_Click);
            // 
            // groupBoxSettings
            // 
            this.groupBoxSettings.Controls.Add(this.label1);
            this.groupBoxSettings.Controls.Add(this.numericUpDownTreshold);
            this.groupBoxSettings.Controls.Add(this.buttonCluster);
            this.groupBoxSettings.Location = new System.Drawing.Point(20, 80);
            this.groupBoxSettings.Name = "groupBoxSettings";
            this.groupBoxSettings.Size = new System.Drawing.Size(450, 65);
            this.groupBoxSettings.TabIndex = 3;
            this.groupBoxSettings.TabStop = false;
            this.groupBoxSettings.Text = "Clustering settings";
            // 
            // labelClusters
            // 
            this.labelClusters.AutoSize = true;
            this.labelClusters.Location = new System.Drawing.Point(20, 160);
            this.labelClusters.Name = "labelClusters";
            this.labelClusters.Size = new System.Drawing.Size(75, 13);
            this.labelClusters.TabIndex = 4;
            this.labelClusters.Text = "Clusters: none";
            // 
            // columnHeaders
            // 
            this.columnHeaderNo.Text = "No.";
            this.columnHeaderNo.Width = 40;
            this.columnHeaderMutants.Text = "Mutants";
            this.columnHeaderMutants.Width = 60;
            this.columnHeaderRepresentant.Text = "Representative";
            this.columnHeaderRepresentant.Width = 110;
            this.columnHeaderOperators.Text = "Mutants per operator";
            this.columnHeaderOperators.Width = 220;
            // 
            // listViewClusters
            // 
            this.listViewClusters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderNo,
            this.columnHeaderMutants,
            this.columnHeaderRepresentant,
            this.columnHeaderOperators});
            this.listViewClusters.FullRowSelect = true;
            this.listViewClusters.Location = new System.Drawing.Point(20, 180);
            this.listViewClusters.Name = "listViewClusters";
            this.listViewClusters.Size = new System.Drawing.Size(450, 278);
            this.listViewClusters.TabIndex = 5;
            this.listViewClusters.UseCompatibleStateImageBehavior = false;
            this.listViewClusters.View = System.Windows.Forms.View.Details;
            // 
            // ClusteringSettingsPage
            // 
            this.Controls.Add(this.listViewClusters);
            this.Controls.Add(this.labelClusters);
            this.Controls.Add(this.groupBoxSettings);
            this.Name = "ClusteringSettingsPage";
            this.Size = new System.Drawing.Size(486, 486);
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.MiddlePage_SetActive);
            this.Controls.SetChildIndex(this.groupBoxSettings, 0);
            this.Controls.SetChildIndex(this.labelClusters, 0);
            this.Controls.SetChildIndex(this.listViewClusters, 0);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.groupBoxSettings.ResumeLayout(false);
            this.groupBoxSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTreshold)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void MiddlePage_SetActive(object sender, CancelEventArgs e)
        {
            checkForNextButtonEnable();
        }

        private void checkForNextButtonEnable()
        {
            if (clustered && hipo.ClusterList != null && hipo.ClusterList.Count > 0)
                SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
            else
                SetWizardButtons(WizardButtons.Back);
        }

        private void numericUpDownTreshold_ValueChanged(object sender, EventArgs e)
        {
            hipo.Treshold = (int)numericUpDownTreshold.Value;
            // Existing clusters were built for the old threshold, so Next is withdrawn until
            // Cluster runs again.
            clustered = false;
            checkForNextButtonEnable();
        }

        private void buttonCluster_Click(object sender, EventArgs e)
        {
            // The finally block restores the cursor even if clustering throws. The exception then
            // skips the list refresh below, leaving the list and clustered as they were.
            Cursor = Cursors.WaitCursor;
            try
            {
                // generateClusters goes on from the clusters and the distance it reached before,
                // so both are reset to group the mutants afresh for the threshold shown.
                hipo.ClusterList = null;
                hipo.actTreshold = 0;
                hipo.Treshold = (int)numericUpDownTreshold.Value;
                hipo.generateClusters();
                // Minimal test sets found for earlier clusters no longer apply.
                hipo.GetPrevGeneratedMinTestSet().Clear();
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            listViewClusters.Items.Clear();
            int mutantsCount = 0;
            // Each row shows its 1-based number, size, representative key and operator breakdown.
            // For example, clusters of 3, 5 and 2 mutants give rows 1 to 3 and the label
            // "Clusters: 3 (mutants: 10)".
            for (int i = 0; i < hipo.ClusterList.Count; i++)
            {
                Cluster cluster = hipo.ClusterList[i];
                ListViewItem item = new ListViewItem((i + 1).ToString());
                item.SubItems.Add(cluster.ClusterElements.Count.ToString());
                item.SubItems.Add(cluster.getClusterRepresentant().Key.ToString());
                item.SubItems.Add(cluster.getInfoString());
                listViewClusters.Items.Add(item);
                mutantsCount += cluster.ClusterElements.Count;
            }
            labelClusters.Text = "Clusters: " + hipo.ClusterList.Count + " (mutants: " + mutantsCount + ")";
            clustered = true;
            checkForNextButtonEnable();
        }
    }
}
