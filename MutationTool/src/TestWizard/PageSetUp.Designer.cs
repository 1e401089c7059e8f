namespace TestWizard
{
    partial class PageSetUp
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

        #region Component Designer generated code

        private System.Windows.Forms.TextBox textBox1;
        private System.ComponentModel.BackgroundWorker backgroundWorkerProcessMutants;
        private System.Windows.Forms.Button buttonProcessMutants;
        private System.Windows.Forms.ProgressBar progressBarMutantProcess;
        private System.Windows.Forms.Label labelProgress;
        private System.Windows.Forms.Button buttonSaveData;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.OpenFileDialog openFileDialogPreviewData;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Button buttonPreview;
        private System.Windows.Forms.GroupBox groupBoxPrepareDataForm;
        private System.Windows.Forms.RadioButton radioButtonSelectedMutants;
        private System.Windows.Forms.RadioButton radioButtonAllMutants;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelProgressDesc;
        private System.ComponentModel.BackgroundWorker backgroundWorkerGetMutants;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.backgroundWorkerProcessMutants = new System.ComponentModel.BackgroundWorker();
            this.buttonProcessMutants = new System.Windows.Forms.Button();
            this.progressBarMutantProcess = new System.Windows.Forms.ProgressBar();
            this.labelProgress = new System.Windows.Forms.Label();
            this.buttonSaveData = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.openFileDialogPreviewData = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.buttonPreview = new System.Windows.Forms.Button();
            this.groupBoxPrepareDataForm = new System.Windows.Forms.GroupBox();
            this.radioButtonSelectedMutants = new System.Windows.Forms.RadioButton();
            this.radioButtonAllMutants = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.labelProgressDesc = new System.Windows.Forms.Label();
            this.backgroundWorkerGetMutants = new System.ComponentModel.BackgroundWorker();
            this.groupBoxPrepareDataForm.SuspendLayout();
            this.SuspendLayout();
            // 
            // Banner
            // 
            this.Banner.Size = new System.Drawing.Size(486, 64);
            this.Banner.Subtitle = "Here you can generate input data for future analysis.";
            this.Banner.Title = "Analysis data generator";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(-15, -15);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 20);
            this.textBox1.TabIndex = 2;
            // 
            // backgroundWorkerProcessMutants
            // 
            this.backgroundWorkerProcessMutants.WorkerReportsProgress = true;
            this.backgroundWorkerProcessMutants.WorkerSupportsCancellation = true;
            this.backgroundWorkerProcessMutants.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerProcessMutants_DoWork);
            this.backgroundWorkerProcessMutants.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerProcessMutants_ProgressChanged);
            this.backgroundWorkerProcessMutants.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerProcessMutants_RunWorkerCompleted);
            // 
            // buttonProcessMutants
            // 
            this.buttonProcessMutants.Font = new System.Drawing.Font("Microsoft Sans Serif", 18.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonProcessMutants.Location = new System.Drawing.Point(172, 290);
            this.buttonProcessMutants.Name = "buttonProcessMutants";
            this.buttonProcessMutants.Size = new System.Drawing.Size(147, 37);
            this.buttonProcessMutants.TabIndex = 0;
            this.buttonProcessMutants.Text = "Generate";
            this.buttonProcessMutants.UseVisualStyleBackColor = true;
            this.buttonProcessMutants.Click += new System.EventHandler(this.buttonProcessMutants_Click);
            // 
            // progressBarMutantProcess
            // 
            this.progressBarMutantProcess.Location = new System.Drawing.Point(17, 232);
            this.progressBarMutantProcess.Name = "progressBarMutantProcess";
            this.progressBarMutantProcess.Size = new System.Drawing.Size(443, 23);
            this.progressBarMutantProcess.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBarMutantProcess.TabIndex = 12;
            // 
            // labelProgress
            // 
            this.labelProgress.AutoSize = true;
            this.labelProgress.BackColor = System.Drawing.Color.Transparent;
            this.labelProgress.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelProgress.Location = new System.Drawing.Point(236, 195);
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Size = new System.Drawing.Size(0, 20);
            this.labelProgress.TabIndex = 13;
            // 
            // buttonSaveData
            // 
            this.buttonSaveData.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonSaveData.Location = new System.Drawing.Point(285, 358);
            this.buttonSaveData.Name = "buttonSaveData";
            this.buttonSaveData.Size = new System.Drawing.Size(81, 23);
            this.buttonSaveData.TabIndex = 15;
            this.buttonSaveData.Text = "Save";
            this.buttonSaveData.UseVisualStyleBackColor = true;
            this.buttonSaveData.Click += new System.EventHandler(this.buttonSaveData_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(378, 358);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(81, 23);
            this.buttonCancel.TabIndex = 16;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // openFileDialogPreviewData
            // 
            this.openFileDialogPreviewData.Filter = "Mut files|*.mut";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "mut";
            this.saveFileDialog1.Filter = "Mutation files | *.mut";
            this.saveFileDialog1.Title = "Save mutation file";
            // 
            // buttonPreview
            // 
            this.buttonPreview.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonPreview.Location = new System.Drawing.Point(387, 426);
            this.buttonPreview.Name = "buttonPreview";
            this.buttonPreview.Size = new System.Drawing.Size(75, 23);
            this.buttonPreview.TabIndex = 17;
            this.buttonPreview.Text = "Preview";
            this.buttonPreview.UseVisualStyleBackColor = true;
            this.buttonPreview.Click += new System.EventHandler(this.buttonPreview_Click);
            // 
            // groupBoxPrepareDataForm
            // 
            this.groupBoxPrepareDataForm.Controls.Add(this.radioButtonSelectedMutants);
            this.groupBoxPrepareDataForm.Controls.Add(this.radioButtonAllMutants);
            this.groupBoxPrepareDataForm.Location = new System.Drawing.Point(16, 70);
            this.groupBoxPrepareDataForm.Name = "groupBoxPrepareDataForm";
            this.groupBoxPrepareDataForm.Size = new System.Drawing.Size(443, 83);
            this.groupBoxPrepareDataForm.TabIndex = 19;
            this.groupBoxPrepareDataForm.TabStop = false;
            this.groupBoxPrepareDataForm.Text = "Prepare data from:";
            // 
            // radioButtonSelectedMutants
            // 
            this.radioButtonSelectedMutants.AutoSize = true;
            this.radioButtonSelectedMutants.Location = new System.Drawing.Point(223, 34);
            this.radioButtonSelectedMutants.Name = "radioButtonSelectedMutants";
            this.radioButtonSelectedMutants.Size = new System.Drawing.Size(127, 17);
            this.radioButtonSelectedMutants.TabIndex = 1;
            this.radioButtonSelectedMutants.Text = "only selected mutants";
            this.radioButtonSelectedMutants.UseVisualStyleBackColor = true;
            this.radioButtonSelectedMutants.CheckedChanged += new System.EventHandler(this.radioButtonSelectedMutants_CheckedChanged);
            // 
            // radioButtonAllMutants
            // 
            this.radioButtonAllMutants.AutoSize = true;
            this.radioButtonAllMutants.Checked = true;
            this.radioButtonAllMutants.Location = new System.Drawing.Point(19, 34);
            this.radioButtonAllMutants.Name = "radioButtonAllMutants";
            this.radioButtonAllMutants.Size = new System.Drawing.Size(75, 17);
            this.radioButtonAllMutants.TabIndex = 0;
            this.radioButtonAllMutants.TabStop = true;
            this.radioButtonAllMutants.Text = "all mutants";
            this.radioButtonAllMutants.UseVisualStyleBackColor = true;
            this.radioButtonAllMutants.CheckedChanged += new System.EventHandler(this.radioButtonAllMutants_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(236, 431);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(104, 13);
            this.label1.TabIndex = 20;
            this.label1.Text = "Preview saved data:";
            // 
            // labelProgressDesc
            // 
            this.labelProgressDesc.AutoSize = true;
            this.labelProgressDesc.Location = new System.Drawing.Point(44, 268);
            this.labelProgressDesc.Name = "labelProgressDesc";
            this.labelProgressDesc.Size = new System.Drawing.Size(0, 13);
            this.labelProgressDesc.TabIndex = 21;
            // 
            // backgroundWorkerGetMutants
            // 
            this.backgroundWorkerGetMutants.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerGetMutants_DoWork);
            this.backgroundWorkerGetMutants.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerGetMutants_RunWorkerCompleted);
            // 
            // PageSetUp
            // 
            this.Controls.Add(this.labelProgressDesc);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBoxPrepareDataForm);
            this.Controls.Add(this.buttonPreview);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelProgress);
            this.Controls.Add(this.buttonSaveData);
            this.Controls.Add(this.progressBarMutantProcess);
            this.Controls.Add(this.buttonProcessMutants);
            this.Controls.Add(this.textBox1);
            this.Name = "PageSetUp";
            this.Size = new System.Drawing.Size(486, 486);
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.MiddlePage_SetActive);
            this.Controls.SetChildIndex(this.textBox1, 0);
            this.Controls.SetChildIndex(this.buttonProcessMutants, 0);
            this.Controls.SetChildIndex(this.progressBarMutantProcess, 0);
            this.Controls.SetChildIndex(this.buttonSaveData, 0);
            this.Controls.SetChildIndex(this.labelProgress, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.Controls.SetChildIndex(this.buttonPreview, 0);
            this.Controls.SetChildIndex(this.groupBoxPrepareDataForm, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.labelProgressDesc, 0);
            this.groupBoxPrepareDataForm.ResumeLayout(false);
            this.groupBoxPrepareDataForm.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void enabledButtons(bool enabled)
        {
            groupBoxPrepareDataForm.Enabled = enabled;
            buttonPreview.Enabled = enabled;
            buttonCancel.Enabled = !enabled;
            buttonSaveData.Enabled = enabled;
            buttonProcessMutants.Enabled = enabled;
        }


        #endregion
    }
}
