namespace TestingDataViewer
{
    partial class FormMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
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
        /// Method required for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.tabControlMutants = new System.Windows.Forms.TabControl();
            this.contextMenuStripTabs = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemRemoveTab = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mergeFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statisticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUncoverdAndKilledToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testRemoveByNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testClearInvalidToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timeStatisticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialogMutFile = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialogMutFile = new System.Windows.Forms.SaveFileDialog();
            this.backgroundWorkerLoadingData = new System.ComponentModel.BackgroundWorker();
            this.treeViewMutants = new System.Windows.Forms.TreeView();
            this.contextMenuStripMutantsProperties = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.contextMenuStripTabs.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.contextMenuStripMutantsProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlMutants
            // 
            this.tabControlMutants.ContextMenuStrip = this.contextMenuStripTabs;
            this.tabControlMutants.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlMutants.Location = new System.Drawing.Point(0, 0);
            this.tabControlMutants.Name = "tabControlMutants";
            this.tabControlMutants.SelectedIndex = 0;
            this.tabControlMutants.Size = new System.Drawing.Size(635, 470);
            this.tabControlMutants.TabIndex = 0;
            this.tabControlMutants.TabIndexChanged += new System.EventHandler(this.tabControlMutants_TabIndexChanged);
            // 
            // contextMenuStripTabs
            // 
            this.contextMenuStripTabs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemRemoveTab});
            this.contextMenuStripTabs.Name = "contextMenuStripTabs";
            this.contextMenuStripTabs.Size = new System.Drawing.Size(141, 26);
            // 
            // toolStripMenuItemRemoveTab
            // 
            this.toolStripMenuItemRemoveTab.Name = "toolStripMenuItemRemoveTab";
            this.toolStripMenuItemRemoveTab.Size = new System.Drawing.Size(140, 22);
            this.toolStripMenuItemRemoveTab.Text = "Remove Tab";
            this.toolStripMenuItemRemoveTab.Click += new System.EventHandler(this.toolStripMenuItemRemoveTab_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(762, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.MenuActivate += new System.EventHandler(this.menuStrip1_MenuActivate);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripMenuItem2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            this.fileToolStripMenuItem.Click += new System.EventHandler(this.fileToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this.saveAsToolStripMenuItem.Text = "Save As";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(111, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mergeFilesToolStripMenuItem,
            this.statisticsToolStripMenuItem,
            this.checkForUncoverdAndKilledToolStripMenuItem,
            this.testToolStripMenuItem,
            this.testRemoveByNameToolStripMenuItem,
            this.testClearInvalidToolStripMenuItem,
            this.timeStatisticsToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // mergeFilesToolStripMenuItem
            // 
            this.mergeFilesToolStripMenuItem.Name = "mergeFilesToolStripMenuItem";
            this.mergeFilesToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
            this.mergeFilesToolStripMenuItem.Text = "Merge Files";
            this.mergeFilesToolStripMenuItem.Click += new System.EventHandler(this.margeFilesToolStripMenuItem_Click);
            // 
            // statisticsToolStripMenuItem
            // 
            this.statisticsToolStripMenuItem.Name = "statisticsToolStripMenuItem";
            this.statisticsToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
            this.statisticsToolStripMenuItem.Text = "Statistics";
            this.statisticsToolStripMenuItem.Click += new System.EventHandler(this.statisticsToolStripMenuItem_Click);
            // 
            // checkForUncoverdAndKilledToolStripMenuItem
            // 
            this.checkForUncoverdAndKilledToolStripMenuItem.Name = "checkForUncoverdAndKilledToolStripMenuItem";
            this.checkForUncoverdAndKilledToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
            this.checkForUncoverdAndKilledToolStripMenuItem.Text = "Check for Uncoverd And Killed";
            this.checkForUncoverdAndKilledToolStripMenuItem.Click += new System.EventHandler(this.checkForUncoverdAndKilledToolStripMenuItem_Click);
            // 
            // testToolStripMenuItem
            // 
            this.testToolStripMenuItem.Enabled = false;
            this.testToolStripMenuItem.Name = "testToolStripMenuItem";
            this.testToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
            this.testToolStripMenuItem.Text = "Test - remove true";
            this.testToolStripMenuItem.Visible = false;
            this.testToolStripMenuItem.Click += new System.EventHandler(this.testToolStripMenuItem_Click);
            // 
            // testRemoveByNameToolStripMenuItem
            // 
            this.testRemoveByNameToolStripMenuItem.Enabled = false;
            this.testRemoveByNameToolStripMenuItem.Name = "testRemoveByNameToolStripMenuItem";
            this.testRemoveByNameToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
            this.testRemoveByNameToolStripMenuItem.Text = "Test - remove by name";
            this.testRemoveByNameToolStripMenuItem.Visible = false;
            this.testRemoveByNameToolStripMenuItem.Click += new System.EventHandler(this.testRemoveByNameToolStripMenuItem_Click);
            // 
            // testClearInvalidToolStripMenuItem
            // 
            this.testClearInvalidToolStripMenuItem.Enabled = false;
            this.testClearInvalidToolStripMenuItem.Name = "testClearInvalidToolStripMenuItem";
            this.testClearInvalidToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
            this.testClearInvalidToolStripMenuItem.Text = "Test - clear invalid";
            this.testClearInvalidToolStripMenuItem.Visible = false;
            this.testClearInvalidToolStripMenuItem.Click += new System.EventHandler(this.testClearInvalidToolStripMenuItem_Click);
            // 
            // timeStatisticsToolStripMenuItem
            // 
            this.timeStatisticsToolStripMenuItem.Name = "timeStatisticsToolStripMenuItem";
            this.timeStatisticsToolStripMenuItem.Size = new System.Drawing.Size(236, 22);
            this.timeStatisticsToolStripMenuItem.Text = "Time statistics";
            this.timeStatisticsToolStripMenuItem.Click += new System.EventHandler(this.timeStatisticsToolStripMenuItem_Click);
            // 
            // openFileDialogMutFile
            // 
            this.openFileDialogMutFile.DefaultExt = "*.mut";
            this.openFileDialogMutFile.Filter = "Mut file|*.mut";
            // 
            // saveFileDialogMutFile
            // 
            this.saveFileDialogMutFile.Filter = "Mut file|*.mut";
            // 
            // backgroundWorkerLoadingData
            // 
            this.backgroundWorkerLoadingData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerLoadingData_DoWork);
            this.backgroundWorkerLoadingData.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerLoadingData_RunWorkerCompleted);
            // 
            // treeViewMutants
            // 
            this.treeViewMutants.ContextMenuStrip = this.contextMenuStripMutantsProperties;
            this.treeViewMutants.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewMutants.Location = new System.Drawing.Point(0, 0);
            this.treeViewMutants.Name = "treeViewMutants";
            this.treeViewMutants.Size = new System.Drawing.Size(123, 470);
            this.treeViewMutants.TabIndex = 4;
            this.treeViewMutants.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewMutants_BeforeExpand);
            this.treeViewMutants.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewMutants_BeforeSelect);
            this.treeViewMutants.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewMutants_NodeMouseClick);
            // 
            // contextMenuStripMutantsProperties
            // 
            this.contextMenuStripMutantsProperties.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemProperties});
            this.contextMenuStripMutantsProperties.Name = "contextMenuStripMutantsProperties";
            this.contextMenuStripMutantsProperties.Size = new System.Drawing.Size(128, 26);
            this.contextMenuStripMutantsProperties.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripMutantsProperties_Opening);
            // 
            // toolStripMenuItemProperties
            // 
            this.toolStripMenuItemProperties.Name = "toolStripMenuItemProperties";
            this.toolStripMenuItemProperties.Size = new System.Drawing.Size(127, 22);
            this.toolStripMenuItemProperties.Text = "Properties";
            this.toolStripMenuItemProperties.Click += new System.EventHandler(this.toolStripMenuItemProperties_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 24);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeViewMutants);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabControlMutants);
            this.splitContainer1.Size = new System.Drawing.Size(762, 470);
            this.splitContainer1.SplitterDistance = 123;
            this.splitContainer1.TabIndex = 5;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(762, 494);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FormMain";
            this.Text = "Saved mutation testing data viewer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.contextMenuStripTabs.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.contextMenuStripMutantsProperties.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mergeFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem statisticsToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openFileDialogMutFile;
        private System.Windows.Forms.SaveFileDialog saveFileDialogMutFile;
        private System.ComponentModel.BackgroundWorker backgroundWorkerLoadingData;
        public System.Windows.Forms.TabControl tabControlMutants;
        private System.Windows.Forms.TreeView treeViewMutants;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripMutantsProperties;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemProperties;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripTabs;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRemoveTab;
        private System.Windows.Forms.ToolStripMenuItem checkForUncoverdAndKilledToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStripMenuItem testToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testRemoveByNameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testClearInvalidToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem timeStatisticsToolStripMenuItem;
    }
}
