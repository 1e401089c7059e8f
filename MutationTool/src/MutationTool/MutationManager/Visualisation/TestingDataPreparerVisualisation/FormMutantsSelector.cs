/*
 * Shows mutants in a checkbox list and, when OK is pressed, copies the checked ones into a
 * dictionary that the caller reads afterwards. Mutants arrive in one of two ways. A constructor
 * can supply them directly. Otherwise the parameterless constructor disables the controls and
 * shows a "Receiving data" marquee, and a later fillListViewWithMutants call loads the items and
 * re-enables the controls. Each item shows the dictionary key and keeps the value in its Tag. The
 * storage field, set together with the items, tells buttonOK_Click whether to rebuild
 * SelectedMutsDictSVN with int tags or SelectedMutsDictLocal with string tags; the other
 * dictionary is left untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MutationTool.MutationManager.Visualisation.TestingDataPreparerVisualisation
{
    /// <summary>
    /// A form that preaps GUI for mutant selector.
    /// </summary>
    public class FormMutantsSelector : Form
    {
        private System.Windows.Forms.ListView listViewMutants;
        private System.Windows.Forms.Button buttonMarkAll;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBarReceivingData;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelReceivingData;

        /// <summary>
        /// List of selected mutants for SVN-REPOS version.
        /// </summary>
        public Dictionary<string, int> SelectedMutsDictSVN;
        /// <summary>
        /// List of selected mutants for local version.
        /// </summary>
        public Dictionary<string, string> SelectedMutsDictLocal;

        /// <summary>
        /// Chosen by whichever constructor or fill method ran last. buttonOK_Click reads it to pick
        /// the result dictionary and to cast each Tag, so it must match the type of the tags
        /// currently in the list.
        /// </summary>
        public StoringTypes storage;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMutantsSelector));
            this.listViewMutants = new System.Windows.Forms.ListView();
            this.buttonMarkAll = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBarReceivingData = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabelReceivingData = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewMutants
            // 
            this.listViewMutants.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewMutants.CheckBoxes = true;
            this.listViewMutants.Location = new System.Drawing.Point(9, 35);
            this.listViewMutants.Name = "listViewMutants";
            this.listViewMutants.Size = new System.Drawing.Size(470, 334);
            this.listViewMutants.TabIndex = 0;
            this.listViewMutants.UseCompatibleStateImageBehavior = false;
            this.listViewMutants.View = System.Windows.Forms.View.List;
            // 
            // buttonMarkAll
            // 
            this.buttonMarkAll.Location = new System.Drawing.Point(9, 6);
            this.buttonMarkAll.Name = "buttonMarkAll";
            this.buttonMarkAll.Size = new System.Drawing.Size(75, 23);
            this.buttonMarkAll.TabIndex = 1;
            this.buttonMarkAll.Text = "Mark All";
            this.buttonMarkAll.UseVisualStyleBackColor = true;
            this.buttonMarkAll.Click += new System.EventHandler(this.buttonMarkAll_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(404, 375);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBarReceivingData,
            this.toolStripStatusLabelReceivingData});
            this.statusStrip1.Location = new System.Drawing.Point(0, 404);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(491, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripProgressBarReceivingData
            // 
            this.toolStripProgressBarReceivingData.Name = "toolStripProgressBarReceivingData";
            this.toolStripProgressBarReceivingData.Size = new System.Drawing.Size(150, 16);
            this.toolStripProgressBarReceivingData.Visible = false;
            // 
            // toolStripStatusLabelReceivingData
            // 
            this.toolStripStatusLabelReceivingData.Name = "toolStripStatusLabelReceivingData";
            this.toolStripStatusLabelReceivingData.Size = new System.Drawing.Size(93, 17);
            this.toolStripStatusLabelReceivingData.Text = "Receiving data...";
            this.toolStripStatusLabelReceivingData.Visible = false;
            // 
            // FormMutantsSelector
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(491, 426);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonMarkAll);
            this.Controls.Add(this.listViewMutants);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormMutantsSelector";
            this.Text = "Mutants Selector";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Initializes class and calls setControlsVisible(false).
        /// </summary>
        public FormMutantsSelector()
        {
            InitializeComponent();
            // Leaves the form waiting for data: the list and buttons are disabled and the marquee
            // runs until a fillListViewWithMutants call enables them.
            this.setControlsVisible(false);
        }

        /// <summary>
        /// Set controls visible and not visible.
        /// </summary>
        /// <param name="visible"></param>
        public void setControlsVisible(bool visible)
        {
            // One flag drives both halves. With false the inputs are disabled while the progress
            // bar and label appear; with true the reverse happens. The busy indicator and the
            // usable list are therefore never shown at the same time.
            this.buttonMarkAll.Enabled = visible;
            this.listViewMutants.Enabled = visible;
            this.buttonOK.Enabled = visible;
            this.setProgressBar(!visible);
            this.toolStripStatusLabelReceivingData.Visible = !visible;
        }

        private void setProgressBar(bool start)
        {
            this.toolStripProgressBarReceivingData.Visible = start;
            // Marquee animates without a value while data is awaited; Blocks is restored when the
            // bar is hidden.
            if (start)
                this.toolStripProgressBarReceivingData.Style = ProgressBarStyle.Marquee;
            else
                this.toolStripProgressBarReceivingData.Style = ProgressBarStyle.Blocks;
        }

        /// <summary>
        /// Initializes class, GUI and fills list view with mutants.
        /// </summary>
        /// <param name="mutsDict">Parameter for List View.</param>
        public FormMutantsSelector(Dictionary<string, int> mutsDict)
        {
            storage = StoringTypes.SVNRepository;
            InitializeComponent();

            //Fill dictionary and sent to List View
            this.fillListViewWithMutants(mutsDict);
        }

        public FormMutantsSelector(Dictionary<string, string> mutsDict)
        {
            storage = StoringTypes.LocalDisk;
            InitializeComponent();

            //Fill dictionary and sent to List View
            this.fillListViewWithMutants(mutsDict);
        }

        public void fillListViewWithMutants(Dictionary<string, int> mutsDict)
        {
            storage = StoringTypes.SVNRepository;
            // Clearing first means a repeated call replaces the list rather than appending to it.
            // The items come from unique dictionary keys, so the Add in buttonOK_Click never meets
            // a duplicate.
            this.listViewMutants.Items.Clear();
            ListViewItem lvi;
            foreach (KeyValuePair<string, int> node in mutsDict)
            {
                lvi = new ListViewItem(node.Key);
                lvi.Tag = node.Value;
                this.listViewMutants.Items.Add(lvi);
            }
            // The inputs are enabled and the busy indicator hidden only after all items are in
            // place.
            this.setControlsVisible(true);
        }
        public void fillListViewWithMutants(Dictionary<string, string> mutsDict)
        {
            storage = StoringTypes.LocalDisk;
            this.listViewMutants.Items.Clear();
            ListViewItem lvi;
            foreach (KeyValuePair<string, string> node in mutsDict)
            {
                lvi = new ListViewItem(node.Key);
                lvi.Tag = node.Value;
                this.listViewMutants.Items.Add(lvi);
            }
            this.setControlsVisible(true);
        }
        IOrderedEnumerable<KeyValuePair<string, string>> iOrderedEnumerable;

        public FormMutantsSelector(IOrderedEnumerable<KeyValuePair<string, string>> iOrderedEnumerable)
        {
            // Takes the pairs in the caller's order. Unlike the fill methods it does not call
            // setControlsVisible, so the controls keep their designer state.
            storage = StoringTypes.LocalDisk;
            InitializeComponent();
            //Fill dictionary and sent to List View
            //sorted by old values
            this.listViewMutants.Items.Clear();
            ListViewItem lvi;
            foreach (KeyValuePair<string, string> node in iOrderedEnumerable)
            {
                lvi = new ListViewItem(node.Key);
                lvi.Tag = node.Value;
                this.listViewMutants.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Mark/Unmark all mutants by that opposite to first item.
        /// </summary>
        private void buttonMarkAll_Click(object sender, EventArgs e)
        {
            if (listViewMutants.Items.Count == 0)
                return;
            // The first item's state decides the direction. Example: if item 0 is checked and the
            // rest are mixed, every item becomes unchecked, and a second click checks them all.
            bool isFirstItemChecked = listViewMutants.Items[0].Checked;
            foreach (ListViewItem item in listViewMutants.Items)
            {
                item.Checked = !isFirstItemChecked;
            }
        }
        /// <summary>
        /// Fills mutants with checked items from listViewMutants.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Runs before the dialog closes with OK, which is set as the button's DialogResult. A
            // fresh dictionary is built each time, so it holds only the items checked now and is
            // empty, not null, when none are checked.
            if (storage == StoringTypes.SVNRepository)
            {
                SelectedMutsDictSVN = new Dictionary<string, int>();

                foreach (ListViewItem item in this.listViewMutants.Items)
                {
                    if (item.Checked)
                    {
                        // The cast holds because the int fill method stored int values as tags and
                        // set storage to SVNRepository at the same time.
                        SelectedMutsDictSVN.Add(item.Text, (int)item.Tag);
                    }
                }
            }
            else if (storage == StoringTypes.LocalDisk)
            {
                SelectedMutsDictLocal = new Dictionary<string, string>();

                foreach (ListViewItem item in this.listViewMutants.Items)
                {
                    if (item.Checked)
                    {
                        SelectedMutsDictLocal.Add(item.Text, (string)item.Tag);
                    }
                }
            }
        }
    }
}
