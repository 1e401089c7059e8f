namespace MutationTool.MutationManager.Visualisation
{
    partial class FormSVNReposCreator
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSVNReposCreator));
            this.groupBoxTip = new System.Windows.Forms.GroupBox();
            this.linkLabelSVNWWW = new System.Windows.Forms.LinkLabel();
            this.labelTipDesc = new System.Windows.Forms.Label();
            this.openFileDialogSVNLocation = new System.Windows.Forms.OpenFileDialog();
            this.groupBoxSVNLocation = new System.Windows.Forms.GroupBox();
            this.buttonLoadRemoteSVNRepo = new System.Windows.Forms.Button();
            this.buttonBrowseLocalRepo = new System.Windows.Forms.Button();
            this.textBoxRepoPath = new System.Windows.Forms.TextBox();
            this.labelRepoProtocol = new System.Windows.Forms.Label();
            this.radioButtonRemoteRepo = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.radioButtonLocalRepo = new System.Windows.Forms.RadioButton();
            this.groupBoxSVNProject = new System.Windows.Forms.GroupBox();
            this.buttonUploadProject = new System.Windows.Forms.Button();
            this.buttonBrowseUploadProject = new System.Windows.Forms.Button();
            this.textBoxUploadFolder = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.labelInfoBeforeUpload = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.folderBrowserDialogLocalSVNRepo = new System.Windows.Forms.FolderBrowserDialog();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.folderBrowserDialogUploadProject = new System.Windows.Forms.FolderBrowserDialog();
            this.backgroundWorkerUploadProject = new System.ComponentModel.BackgroundWorker();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBarUploadProject = new System.Windows.Forms.ToolStripProgressBar();
            this.groupBoxTip.SuspendLayout();
            this.groupBoxSVNLocation.SuspendLayout();
            this.groupBoxSVNProject.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxTip
            // 
            this.groupBoxTip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxTip.Controls.Add(this.linkLabelSVNWWW);
            this.groupBoxTip.Controls.Add(this.labelTipDesc);
            this.groupBoxTip.Location = new System.Drawing.Point(12, 27);
            this.groupBoxTip.Name = "groupBoxTip";
            this.groupBoxTip.Size = new System.Drawing.Size(759, 37);
            this.groupBoxTip.TabIndex = 0;
            this.groupBoxTip.TabStop = false;
            this.groupBoxTip.Text = "Tip";
            // 
            // linkLabelSVNWWW
            // 
            this.linkLabelSVNWWW.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.linkLabelSVNWWW.AutoSize = true;
            this.linkLabelSVNWWW.Location = new System.Drawing.Point(372, 16);
            this.linkLabelSVNWWW.Name = "linkLabelSVNWWW";
            this.linkLabelSVNWWW.Size = new System.Drawing.Size(136, 13);
            this.linkLabelSVNWWW.TabIndex = 1;
            this.linkLabelSVNWWW.TabStop = true;
            this.linkLabelSVNWWW.Tag = "http://subversion.tigris.org/";
            this.linkLabelSVNWWW.Text = "http://subversion.tigris.org/";
            this.linkLabelSVNWWW.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSVNWWW_LinkClicked);
            // 
            // labelTipDesc
            // 
            this.labelTipDesc.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelTipDesc.AutoSize = true;
            this.labelTipDesc.Location = new System.Drawing.Point(64, 16);
            this.labelTipDesc.Name = "labelTipDesc";
            this.labelTipDesc.Size = new System.Drawing.Size(302, 13);
            this.labelTipDesc.TabIndex = 0;
            this.labelTipDesc.Text = "If you don't have SVN tool on your computer, download it from:";
            // 
            // openFileDialogSVNLocation
            // 
            this.openFileDialogSVNLocation.FileName = "openFileDialog1";
            // 
            // groupBoxSVNLocation
            // 
            this.groupBoxSVNLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxSVNLocation.Controls.Add(this.buttonLoadRemoteSVNRepo);
            this.groupBoxSVNLocation.Controls.Add(this.buttonBrowseLocalRepo);
            this.groupBoxSVNLocation.Controls.Add(this.textBoxRepoPath);
            this.groupBoxSVNLocation.Controls.Add(this.labelRepoProtocol);
            this.groupBoxSVNLocation.Controls.Add(this.radioButtonRemoteRepo);
            this.groupBoxSVNLocation.Controls.Add(this.label1);
            this.groupBoxSVNLocation.Controls.Add(this.radioButtonLocalRepo);
            this.groupBoxSVNLocation.Location = new System.Drawing.Point(12, 71);
            this.groupBoxSVNLocation.Name = "groupBoxSVNLocation";
            this.groupBoxSVNLocation.Size = new System.Drawing.Size(759, 117);
            this.groupBoxSVNLocation.TabIndex = 1;
            this.groupBoxSVNLocation.TabStop = false;
            this.groupBoxSVNLocation.Text = "SVN Repository Location:";
            // 
            // buttonLoadRemoteSVNRepo
            // 
            this.buttonLoadRemoteSVNRepo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonLoadRemoteSVNRepo.Enabled = false;
            this.buttonLoadRemoteSVNRepo.Location = new System.Drawing.Point(585, 85);
            this.buttonLoadRemoteSVNRepo.Name = "buttonLoadRemoteSVNRepo";
            this.buttonLoadRemoteSVNRepo.Size = new System.Drawing.Size(75, 23);
            this.buttonLoadRemoteSVNRepo.TabIndex = 7;
            this.buttonLoadRemoteSVNRepo.Text = "Load";
            this.buttonLoadRemoteSVNRepo.UseVisualStyleBackColor = true;
            this.buttonLoadRemoteSVNRepo.Click += new System.EventHandler(this.buttonLoadRemoteSVNRepo_Click);
            // 
            // buttonBrowseLocalRepo
            // 
            this.buttonBrowseLocalRepo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonBrowseLocalRepo.Location = new System.Drawing.Point(585, 56);
            this.buttonBrowseLocalRepo.Name = "buttonBrowseLocalRepo";
            this.buttonBrowseLocalRepo.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseLocalRepo.TabIndex = 5;
            this.buttonBrowseLocalRepo.Text = "Browse";
            this.buttonBrowseLocalRepo.UseVisualStyleBackColor = true;
            this.buttonBrowseLocalRepo.Click += new System.EventHandler(this.buttonBrowseLocalRepo_Click);
            // 
            // textBoxRepoPath
            // 
            this.textBoxRepoPath.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.textBoxRepoPath.Location = new System.Drawing.Point(190, 59);
            this.textBoxRepoPath.Name = "textBoxRepoPath";
            this.textBoxRepoPath.Size = new System.Drawing.Size(379, 20);
            this.textBoxRepoPath.TabIndex = 4;
            this.textBoxRepoPath.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxRepoPath_Validating);
            // 
            // labelRepoProtocol
            // 
            this.labelRepoProtocol.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelRepoProtocol.AutoSize = true;
            this.labelRepoProtocol.Location = new System.Drawing.Point(129, 61);
            this.labelRepoProtocol.Name = "labelRepoProtocol";
            this.labelRepoProtocol.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelRepoProtocol.Size = new System.Drawing.Size(72, 13);
            this.labelRepoProtocol.TabIndex = 3;
            this.labelRepoProtocol.Text = "RepoProtocol";
            // 
            // radioButtonRemoteRepo
            // 
            this.radioButtonRemoteRepo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.radioButtonRemoteRepo.AutoSize = true;
            this.radioButtonRemoteRepo.Location = new System.Drawing.Point(379, 19);
            this.radioButtonRemoteRepo.Name = "radioButtonRemoteRepo";
            this.radioButtonRemoteRepo.Size = new System.Drawing.Size(62, 17);
            this.radioButtonRemoteRepo.TabIndex = 1;
            this.radioButtonRemoteRepo.TabStop = true;
            this.radioButtonRemoteRepo.Text = "Remote";
            this.radioButtonRemoteRepo.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(50, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(110, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "SVN Repository Path:";
            // 
            // radioButtonLocalRepo
            // 
            this.radioButtonLocalRepo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.radioButtonLocalRepo.AutoSize = true;
            this.radioButtonLocalRepo.Location = new System.Drawing.Point(263, 19);
            this.radioButtonLocalRepo.Name = "radioButtonLocalRepo";
            this.radioButtonLocalRepo.Size = new System.Drawing.Size(51, 17);
            this.radioButtonLocalRepo.TabIndex = 0;
            this.radioButtonLocalRepo.TabStop = true;
            this.radioButtonLocalRepo.Text = "Local";
            this.radioButtonLocalRepo.UseVisualStyleBackColor = true;
            this.radioButtonLocalRepo.CheckedChanged += new System.EventHandler(this.radioButtonLocalRepo_CheckedChanged);
            // 
            // groupBoxSVNProject
            // 
            this.groupBoxSVNProject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxSVNProject.Controls.Add(this.buttonUploadProject);
            this.groupBoxSVNProject.Controls.Add(this.buttonBrowseUploadProject);
            this.groupBoxSVNProject.Controls.Add(this.textBoxUploadFolder);
            this.groupBoxSVNProject.Controls.Add(this.label2);
            this.groupBoxSVNProject.Enabled = false;
            this.groupBoxSVNProject.Location = new System.Drawing.Point(12, 224);
            this.groupBoxSVNProject.Name = "groupBoxSVNProject";
            this.groupBoxSVNProject.Size = new System.Drawing.Size(759, 85);
            this.groupBoxSVNProject.TabIndex = 2;
            this.groupBoxSVNProject.TabStop = false;
            this.groupBoxSVNProject.Text = "SVN Reposotory Project:";
            // 
            // buttonUploadProject
            // 
            this.buttonUploadProject.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonUploadProject.Enabled = false;
            this.buttonUploadProject.Location = new System.Drawing.Point(585, 56);
            this.buttonUploadProject.Name = "buttonUploadProject";
            this.buttonUploadProject.Size = new System.Drawing.Size(75, 23);
            this.buttonUploadProject.TabIndex = 3;
            this.buttonUploadProject.Text = "Upload";
            this.buttonUploadProject.UseVisualStyleBackColor = true;
            this.buttonUploadProject.Click += new System.EventHandler(this.buttonUploadProject_Click);
            // 
            // buttonBrowseUploadProject
            // 
            this.buttonBrowseUploadProject.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonBrowseUploadProject.Location = new System.Drawing.Point(585, 27);
            this.buttonBrowseUploadProject.Name = "buttonBrowseUploadProject";
            this.buttonBrowseUploadProject.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseUploadProject.TabIndex = 2;
            this.buttonBrowseUploadProject.Text = "Browse";
            this.buttonBrowseUploadProject.UseVisualStyleBackColor = true;
            this.buttonBrowseUploadProject.Click += new System.EventHandler(this.buttonBrowseUploadProject_Click);
            // 
            // textBoxUploadFolder
            // 
            this.textBoxUploadFolder.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.textBoxUploadFolder.Location = new System.Drawing.Point(190, 30);
            this.textBoxUploadFolder.Name = "textBoxUploadFolder";
            this.textBoxUploadFolder.Size = new System.Drawing.Size(379, 20);
            this.textBoxUploadFolder.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(63, 33);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Local Project Path:";
            // 
            // labelInfoBeforeUpload
            // 
            this.labelInfoBeforeUpload.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.labelInfoBeforeUpload.AutoSize = true;
            this.labelInfoBeforeUpload.Location = new System.Drawing.Point(199, 208);
            this.labelInfoBeforeUpload.Name = "labelInfoBeforeUpload";
            this.labelInfoBeforeUpload.Size = new System.Drawing.Size(345, 13);
            this.labelInfoBeforeUpload.TabIndex = 3;
            this.labelInfoBeforeUpload.Text = "Load exisiting repository or create new one for project uploading enable!";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Enabled = false;
            this.buttonOK.Location = new System.Drawing.Point(695, 324);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.button3_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(783, 24);
            this.menuStrip1.TabIndex = 5;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
            this.fileToolStripMenuItem.Text = "Action";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(92, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // backgroundWorkerUploadProject
            // 
            this.backgroundWorkerUploadProject.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerUploadProject_DoWork);
            this.backgroundWorkerUploadProject.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerUploadProject_RunWorkerCompleted);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBarUploadProject});
            this.statusStrip.Location = new System.Drawing.Point(0, 350);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(783, 22);
            this.statusStrip.TabIndex = 6;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStripProgressBarUploadProject
            // 
            this.toolStripProgressBarUploadProject.Name = "toolStripProgressBarUploadProject";
            this.toolStripProgressBarUploadProject.Size = new System.Drawing.Size(100, 16);
            this.toolStripProgressBarUploadProject.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.toolStripProgressBarUploadProject.Visible = false;
            // 
            // FormSVNReposCreator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(783, 372);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelInfoBeforeUpload);
            this.Controls.Add(this.groupBoxSVNProject);
            this.Controls.Add(this.groupBoxSVNLocation);
            this.Controls.Add(this.groupBoxTip);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(799, 410);
            this.Name = "FormSVNReposCreator";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SVN Repository Creator";
            this.groupBoxTip.ResumeLayout(false);
            this.groupBoxTip.PerformLayout();
            this.groupBoxSVNLocation.ResumeLayout(false);
            this.groupBoxSVNLocation.PerformLayout();
            this.groupBoxSVNProject.ResumeLayout(false);
            this.groupBoxSVNProject.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.GroupBox groupBoxTip;
        private System.Windows.Forms.Label labelTipDesc;
        private System.Windows.Forms.LinkLabel linkLabelSVNWWW;
        private System.Windows.Forms.OpenFileDialog openFileDialogSVNLocation;
        private System.Windows.Forms.GroupBox groupBoxSVNLocation;
        private System.Windows.Forms.Button buttonLoadRemoteSVNRepo;
        private System.Windows.Forms.Button buttonBrowseLocalRepo;
        private System.Windows.Forms.TextBox textBoxRepoPath;
        private System.Windows.Forms.Label labelRepoProtocol;
        private System.Windows.Forms.RadioButton radioButtonRemoteRepo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton radioButtonLocalRepo;
        private System.Windows.Forms.GroupBox groupBoxSVNProject;
        private System.Windows.Forms.Button buttonUploadProject;
        private System.Windows.Forms.Button buttonBrowseUploadProject;
        private System.Windows.Forms.TextBox textBoxUploadFolder;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelInfoBeforeUpload;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialogLocalSVNRepo;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialogUploadProject;
        private System.ComponentModel.BackgroundWorker backgroundWorkerUploadProject;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBarUploadProject;
    }
}
