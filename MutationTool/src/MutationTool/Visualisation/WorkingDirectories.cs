/*
 * A settings dialog that copies four values from the shared MutationManager.Me instance into
 * public controls and lets the user edit them. Reading them back is left to the caller once the
 * dialog returns OK. Both folder boxes share one picker through browse, which starts from the
 * box's current text and writes back only an accepted choice. The target folder and its Browse
 * button are disabled while a mutated object is loaded.
 */
using System;
using System.Windows.Forms;

namespace MutationTool.Visualisation
{
    /// <summary>
    /// Program settings: the folder the Add dialog opens in, the folder the mutants are written to,
    /// the default repository path and the automatic statistics on closing. The caller stores the
    /// values when the dialog ends with OK.
    /// </summary>
    public class WorkingDirectories : Form
    {
        private System.Windows.Forms.Label labelInput;
        /// <summary>
        /// Public so the caller can read the edited text after OK; nothing in this class writes it
        /// back to the manager.
        /// </summary>
        public System.Windows.Forms.TextBox input;
        private System.Windows.Forms.Button buttonInput;
        private System.Windows.Forms.Label labelTarget;
        public System.Windows.Forms.TextBox target;
        private System.Windows.Forms.Button buttonTarget;
        private System.Windows.Forms.Label labelSvnPath;
        public System.Windows.Forms.TextBox tbSvnPath;
        public System.Windows.Forms.CheckBox cbStatistics;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;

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
            this.labelInput = new System.Windows.Forms.Label();
            this.input = new System.Windows.Forms.TextBox();
            this.buttonInput = new System.Windows.Forms.Button();
            this.labelTarget = new System.Windows.Forms.Label();
            this.target = new System.Windows.Forms.TextBox();
            this.buttonTarget = new System.Windows.Forms.Button();
            this.labelSvnPath = new System.Windows.Forms.Label();
            this.tbSvnPath = new System.Windows.Forms.TextBox();
            this.cbStatistics = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // labelInput
            // 
            this.labelInput.AutoSize = true;
            this.labelInput.Location = new System.Drawing.Point(12, 15);
            this.labelInput.Name = "labelInput";
            this.labelInput.Size = new System.Drawing.Size(88, 13);
            this.labelInput.TabIndex = 0;
            this.labelInput.Text = "Source directory:";
            // 
            // input
            // 
            this.input.Location = new System.Drawing.Point(15, 31);
            this.input.Name = "input";
            this.input.Size = new System.Drawing.Size(360, 20);
            this.input.TabIndex = 1;
            // 
            // buttonInput
            // 
            this.buttonInput.Location = new System.Drawing.Point(381, 29);
            this.buttonInput.Name = "buttonInput";
            this.buttonInput.Size = new System.Drawing.Size(75, 23);
            this.buttonInput.TabIndex = 2;
            this.buttonInput.Text = "Browse";
            this.buttonInput.UseVisualStyleBackColor = true;
            this.buttonInput.Click += new System.EventHandler(this.buttonInput_Click);
            // 
            // labelTarget
            // 
            this.labelTarget.AutoSize = true;
            this.labelTarget.Location = new System.Drawing.Point(12, 62);
            this.labelTarget.Name = "labelTarget";
            this.labelTarget.Size = new System.Drawing.Size(173, 13);
            this.labelTarget.TabIndex = 3;
            this.labelTarget.Text = "Target directory (generated mutants):";
            // 
            // target
            // 
            this.target.Location = new System.Drawing.Point(15, 78);
            this.target.Name = "target";
            this.target.Size = new System.Drawing.Size(360, 20);
            this.target.TabIndex = 4;
            // 
            // buttonTarget
            // 
            this.buttonTarget.Location = new System.Drawing.Point(381, 76);
            this.buttonTarget.Name = "buttonTarget";
            this.buttonTarget.Size = new System.Drawing.Size(75, 23);
            this.buttonTarget.TabIndex = 5;
            this.buttonTarget.Text = "Browse";
            this.buttonTarget.UseVisualStyleBackColor = true;
            this.buttonTarget.Click += new System.EventHandler(this.buttonTarget_Click);
            // 
            // labelSvnPath
            // 
            this.labelSvnPath.AutoSize = true;
            this.labelSvnPath.Location = new System.Drawing.Point(12, 109);
            this.labelSvnPath.Name = "labelSvnPath";
            this.labelSvnPath.Size = new System.Drawing.Size(125, 13);
            this.labelSvnPath.TabIndex = 6;
            this.labelSvnPath.Text = "Default repository path:";
            // 
            // tbSvnPath
            // 
            this.tbSvnPath.Location = new System.Drawing.Point(15, 125);
            this.tbSvnPath.Name = "tbSvnPath";
            this.tbSvnPath.Size = new System.Drawing.Size(441, 20);
            this.tbSvnPath.TabIndex = 7;
            // 
            // cbStatistics
            // 
            this.cbStatistics.AutoSize = true;
            this.cbStatistics.Location = new System.Drawing.Point(15, 158);
            this.cbStatistics.Name = "cbStatistics";
            this.cbStatistics.Size = new System.Drawing.Size(295, 17);
            this.cbStatistics.TabIndex = 8;
            this.cbStatistics.Text = "Save the session statistics to the target directory on exit";
            this.cbStatistics.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(300, 190);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 9;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(381, 190);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // WorkingDirectories
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(468, 225);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.cbStatistics);
            this.Controls.Add(this.tbSvnPath);
            this.Controls.Add(this.labelSvnPath);
            this.Controls.Add(this.buttonTarget);
            this.Controls.Add(this.target);
            this.Controls.Add(this.labelTarget);
            this.Controls.Add(this.buttonInput);
            this.Controls.Add(this.input);
            this.Controls.Add(this.labelInput);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WorkingDirectories";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public WorkingDirectories()
        {
            InitializeComponent();

            // These assignments must follow InitializeComponent, because the controls they fill
            // are created there.
            input.Text = MutationManager.MutationManager.Me.SourceDirectory;
            target.Text = MutationManager.MutationManager.Me.TargetDirectory;
            tbSvnPath.Text = MutationManager.MutationManager.Me.DefaultRepositoryPath;
            cbStatistics.Checked = MutationManager.MutationManager.Me.GenerateAutomaticStatistics;

            // The loaded solutions were copied under the target directory, and the mutants' paths
            // are derived from that copy, so the target stays fixed while anything is loaded.
            target.Enabled = buttonTarget.Enabled = !MutationManager.MutationManager.Me.HasMutatedObject;
        }

        private void buttonInput_Click(object sender, EventArgs e)
        {
            browse(input);
        }

        private void buttonTarget_Click(object sender, EventArgs e)
        {
            browse(target);
        }

        /// <summary>
        /// Both Browse handlers use this method: the box passed in gives the starting folder and
        /// receives the picked path, so Cancel leaves its text unchanged.
        /// </summary>
        private void browse(TextBox box)
        {
            folderBrowserDialog.SelectedPath = box.Text;
            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                box.Text = folderBrowserDialog.SelectedPath;
            }
        }
    }
}
