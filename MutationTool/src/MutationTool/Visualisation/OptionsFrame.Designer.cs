namespace MutationTool.Visualisation {
    partial class OptionsFrame {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsFrame));
            this.allObjectList = new System.Windows.Forms.ListBox();
            this.label5 = new System.Windows.Forms.Label();
            this.projectList = new System.Windows.Forms.ListBox();
            this.solutionsList = new System.Windows.Forms.ListBox();
            this.groupBoxCurrentFile = new System.Windows.Forms.GroupBox();
            this.curFileName = new System.Windows.Forms.Label();
            this.button6 = new System.Windows.Forms.Button();
            this.maxMutCheck = new System.Windows.Forms.CheckBox();
            this.showTree = new System.Windows.Forms.Button();
            this.maxMutNum = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBoxProgramInfo = new System.Windows.Forms.GroupBox();
            this.checkBoxHasCorrectCovFile = new System.Windows.Forms.CheckBox();
            this.covMutantsCheckBox = new System.Windows.Forms.CheckBox();
            this.button7 = new System.Windows.Forms.Button();
            this.codeCoverage = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.repository = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.button5 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.filesList = new System.Windows.Forms.CheckedListBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.status = new System.Windows.Forms.StatusStrip();
            this.statuslabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.coverageFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.groupBoxCurrentFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxMutNum)).BeginInit();
            this.groupBoxProgramInfo.SuspendLayout();
            this.status.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // allObjectList
            // 
            this.allObjectList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.allObjectList.FormattingEnabled = true;
            this.allObjectList.Location = new System.Drawing.Point(15, 19);
            this.allObjectList.Name = "allObjectList";
            this.allObjectList.Size = new System.Drawing.Size(173, 342);
            this.allObjectList.TabIndex = 1;
            this.allObjectList.SelectedIndexChanged += new System.EventHandler(this.allObjectList_SelectedIndexChanged);
            this.allObjectList.MouseEnter += new System.EventHandler(this.MyszkaNad);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 39);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(45, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Projects";
            // 
            // projectList
            // 
            this.projectList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.projectList.FormattingEnabled = true;
            this.projectList.Location = new System.Drawing.Point(6, 58);
            this.projectList.Name = "projectList";
            this.projectList.Size = new System.Drawing.Size(200, 303);
            this.projectList.TabIndex = 3;
            this.projectList.SelectedIndexChanged += new System.EventHandler(this.projectList_SelectedIndexChanged);
            this.projectList.MouseEnter += new System.EventHandler(this.MyszkaNad);
            // 
            // solutionsList
            // 
            this.solutionsList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.solutionsList.FormattingEnabled = true;
            this.solutionsList.Location = new System.Drawing.Point(6, 19);
            this.solutionsList.Name = "solutionsList";
            this.solutionsList.Size = new System.Drawing.Size(200, 17);
            this.solutionsList.TabIndex = 1;
            this.solutionsList.MouseEnter += new System.EventHandler(this.MyszkaNad);
            // 
            // groupBoxCurrentFile
            // 
            this.groupBoxCurrentFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))); 
            this.groupBoxCurrentFile.Controls.Add(this.curFileName);
            this.groupBoxCurrentFile.Controls.Add(this.button6);
            this.groupBoxCurrentFile.Controls.Add(this.maxMutCheck);
            this.groupBoxCurrentFile.Controls.Add(this.showTree);
            this.groupBoxCurrentFile.Controls.Add(this.maxMutNum);
            this.groupBoxCurrentFile.Controls.Add(this.label2);
            this.groupBoxCurrentFile.Location = new System.Drawing.Point(14, 386);
            this.groupBoxCurrentFile.Name = "groupBoxCurrentFile";
            this.groupBoxCurrentFile.Size = new System.Drawing.Size(414, 74);
            this.groupBoxCurrentFile.TabIndex = 0;
            this.groupBoxCurrentFile.TabStop = false;
            this.groupBoxCurrentFile.Text = "Current File";
            this.groupBoxCurrentFile.Enter += new System.EventHandler(this.groupBoxCurrentFile_Enter);
            this.groupBoxCurrentFile.MouseHover += new System.EventHandler(this.groupBoxCurrentFile_Enter);
            // 
            // curFileName
            // 
            this.curFileName.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.curFileName.AutoSize = true;
            this.curFileName.Location = new System.Drawing.Point(128, 16);
            this.curFileName.Name = "curFileName";
            this.curFileName.Size = new System.Drawing.Size(0, 13);
            this.curFileName.TabIndex = 1;
            // 
            // button6
            // 
            this.button6.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.button6.Location = new System.Drawing.Point(207, 40);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(99, 23);
            this.button6.TabIndex = 4;
            this.button6.Text = "Code coverage";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click_1);
            this.button6.MouseHover += new System.EventHandler(this.groupBoxCurrentFile_Enter);
            // 
            // maxMutCheck
            // 
            this.maxMutCheck.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.maxMutCheck.AutoSize = true;
            this.maxMutCheck.Location = new System.Drawing.Point(20, 44);
            this.maxMutCheck.Name = "maxMutCheck";
            this.maxMutCheck.Size = new System.Drawing.Size(87, 17);
            this.maxMutCheck.TabIndex = 2;
            this.maxMutCheck.Text = "Mutation limit";
            this.maxMutCheck.UseVisualStyleBackColor = true;
            this.maxMutCheck.CheckedChanged += new System.EventHandler(this.maxMutCheck_CheckedChanged);
            this.maxMutCheck.MouseHover += new System.EventHandler(this.groupBoxCurrentFile_Enter);
            // 
            // showTree
            // 
            this.showTree.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.showTree.Location = new System.Drawing.Point(313, 40);
            this.showTree.Name = "showTree";
            this.showTree.Size = new System.Drawing.Size(78, 23);
            this.showTree.TabIndex = 5;
            this.showTree.Text = "Parse tree";
            this.showTree.UseVisualStyleBackColor = true;
            this.showTree.Click += new System.EventHandler(this.showTree_Click);
            this.showTree.MouseHover += new System.EventHandler(this.groupBoxCurrentFile_Enter);
            // 
            // maxMutNum
            // 
            this.maxMutNum.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.maxMutNum.Enabled = false;
            this.maxMutNum.Location = new System.Drawing.Point(113, 41);
            this.maxMutNum.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.maxMutNum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.maxMutNum.Name = "maxMutNum";
            this.maxMutNum.Size = new System.Drawing.Size(70, 20);
            this.maxMutNum.TabIndex = 3;
            this.maxMutNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.maxMutNum.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.maxMutNum.ValueChanged += new System.EventHandler(this.maxMutNum_ValueChanged);
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "File Name:";
            this.label2.MouseHover += new System.EventHandler(this.groupBoxCurrentFile_Enter);
            // 
            // groupBoxProgramInfo
            // 
            this.groupBoxProgramInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))); 
            this.groupBoxProgramInfo.Controls.Add(this.checkBoxHasCorrectCovFile);
            this.groupBoxProgramInfo.Controls.Add(this.covMutantsCheckBox);
            this.groupBoxProgramInfo.Controls.Add(this.button7);
            this.groupBoxProgramInfo.Controls.Add(this.codeCoverage);
            this.groupBoxProgramInfo.Controls.Add(this.label7);
            this.groupBoxProgramInfo.Controls.Add(this.repository);
            this.groupBoxProgramInfo.Controls.Add(this.label4);
            this.groupBoxProgramInfo.Controls.Add(this.button5);
            this.groupBoxProgramInfo.Location = new System.Drawing.Point(15, 466);
            this.groupBoxProgramInfo.Name = "groupBoxProgramInfo";
            this.groupBoxProgramInfo.Size = new System.Drawing.Size(413, 130);
            this.groupBoxProgramInfo.TabIndex = 1;
            this.groupBoxProgramInfo.TabStop = false;
            this.groupBoxProgramInfo.Text = "Program";
            this.groupBoxProgramInfo.Enter += new System.EventHandler(this.groupBoxProgramInfo_Enter);
            // 
            // checkBoxHasCorrectCovFile
            // 
            this.checkBoxHasCorrectCovFile.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.checkBoxHasCorrectCovFile.AutoSize = true;
            this.checkBoxHasCorrectCovFile.Enabled = false;
            this.checkBoxHasCorrectCovFile.Location = new System.Drawing.Point(209, 74);
            this.checkBoxHasCorrectCovFile.Name = "checkBoxHasCorrectCovFile";
            this.checkBoxHasCorrectCovFile.Size = new System.Drawing.Size(145, 17);
            this.checkBoxHasCorrectCovFile.TabIndex = 11;
            this.checkBoxHasCorrectCovFile.Text = "Has correct coverage file";
            this.checkBoxHasCorrectCovFile.UseVisualStyleBackColor = true;
            this.checkBoxHasCorrectCovFile.MouseHover += new System.EventHandler(this.groupBoxProgramInfo_Enter);
            // 
            // covMutantsCheckBox
            // 
            this.covMutantsCheckBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.covMutantsCheckBox.AutoSize = true;
            this.covMutantsCheckBox.Location = new System.Drawing.Point(22, 74);
            this.covMutantsCheckBox.Name = "covMutantsCheckBox";
            this.covMutantsCheckBox.Size = new System.Drawing.Size(150, 17);
            this.covMutantsCheckBox.TabIndex = 10;
            this.covMutantsCheckBox.Text = "Mutate only covered code";
            this.covMutantsCheckBox.UseVisualStyleBackColor = true;
            this.covMutantsCheckBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.covMutantsCheckBox_MouseClick);
            this.covMutantsCheckBox.MouseHover += new System.EventHandler(this.groupBoxProgramInfo_Enter);
            // 
            // button7
            // 
            this.button7.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.button7.Location = new System.Drawing.Point(22, 97);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(127, 23);
            this.button7.TabIndex = 8;
            this.button7.Text = "Assign coverage file";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            this.button7.MouseHover += new System.EventHandler(this.groupBoxProgramInfo_Enter);
            // 
            // codeCoverage
            // 
            this.codeCoverage.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.codeCoverage.Location = new System.Drawing.Point(108, 52);
            this.codeCoverage.Name = "codeCoverage";
            this.codeCoverage.ReadOnly = true;
            this.codeCoverage.Size = new System.Drawing.Size(283, 20);
            this.codeCoverage.TabIndex = 7;
            this.codeCoverage.MouseHover += new System.EventHandler(this.groupBoxProgramInfo_Enter);
            // 
            // label7
            // 
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(19, 55);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(83, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "Code coverage:";
            this.label7.MouseHover += new System.EventHandler(this.groupBoxProgramInfo_Enter);
            // 
            // repository
            // 
            this.repository.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.repository.Location = new System.Drawing.Point(108, 21);
            this.repository.Name = "repository";
            this.repository.ReadOnly = true;
            this.repository.Size = new System.Drawing.Size(283, 20);
            this.repository.TabIndex = 5;
            this.repository.MouseHover += new System.EventHandler(this.groupBoxProgramInfo_Enter);
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(19, 26);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Repository:";
            this.label4.MouseHover += new System.EventHandler(this.groupBoxProgramInfo_Enter);
            // 
            // button5
            // 
            this.button5.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.button5.Location = new System.Drawing.Point(286, 97);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(113, 23);
            this.button5.TabIndex = 0;
            this.button5.Text = "Class hierarchies";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            this.button5.MouseHover += new System.EventHandler(this.groupBoxProgramInfo_Enter);
            // 
            // button4
            // 
            this.button4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button4.Location = new System.Drawing.Point(249, 528);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(75, 23);
            this.button4.TabIndex = 4;
            this.button4.Text = "Mark all";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click_1);
            // 
            // button3
            // 
            this.button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))); 
            this.button3.Location = new System.Drawing.Point(30, 528);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.TabIndex = 2;
            this.button3.Text = "Reset All";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // filesList
            // 
            this.filesList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.filesList.FormattingEnabled = true;
            this.filesList.HorizontalScrollbar = true;
            this.filesList.Location = new System.Drawing.Point(18, 23);
            this.filesList.Name = "filesList";
            this.filesList.Size = new System.Drawing.Size(320, 499);
            this.filesList.TabIndex = 1;
            this.filesList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.filesList_ItemCheck);
            this.filesList.SelectedIndexChanged += new System.EventHandler(this.filesList_SelectedIndexChanged);
            this.filesList.MouseEnter += new System.EventHandler(this.filesList_MouseEnter);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); 
            this.button1.Location = new System.Drawing.Point(694, 573);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(69, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button2.Location = new System.Drawing.Point(134, 528);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(90, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "Reset current";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // status
            // 
            this.status.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statuslabel,
            this.toolStripStatusLabel1});
            this.status.Location = new System.Drawing.Point(0, 608);
            this.status.Name = "status";
            this.status.Size = new System.Drawing.Size(809, 22);
            this.status.TabIndex = 0;
            this.status.Text = "statusStrip1";
            // 
            // statuslabel
            // 
            this.statuslabel.Name = "statuslabel";
            this.statuslabel.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // coverageFileDialog
            // 
            this.coverageFileDialog.Filter = "Testet Coverage|*.txt|NCover Coverage|*.xml|VS Coverage|*.coverage";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.filesList);
            this.groupBox3.Controls.Add(this.button4);
            this.groupBox3.Controls.Add(this.button2);
            this.groupBox3.Controls.Add(this.button3);
            this.groupBox3.Location = new System.Drawing.Point(440, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(357, 563);
            this.groupBox3.TabIndex = 50;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Files";
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.projectList);
            this.groupBox4.Controls.Add(this.solutionsList);
            this.groupBox4.Location = new System.Drawing.Point(216, 3);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(212, 377);
            this.groupBox4.TabIndex = 51;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Solution";
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox5.Controls.Add(this.allObjectList);
            this.groupBox5.Location = new System.Drawing.Point(14, 3);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(200, 377);
            this.groupBox5.TabIndex = 52;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Mutated Objects";
            // 
            // OptionsFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(809, 630);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBoxCurrentFile);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBoxProgramInfo);
            this.Controls.Add(this.status);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(806, 668);
            this.Name = "OptionsFrame";
            this.Text = "Advanced options";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OptionsFrame_FormClosing);
            this.groupBoxCurrentFile.ResumeLayout(false);
            this.groupBoxCurrentFile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxMutNum)).EndInit();
            this.groupBoxProgramInfo.ResumeLayout(false);
            this.groupBoxProgramInfo.PerformLayout();
            this.status.ResumeLayout(false);
            this.status.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.CheckedListBox filesList;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.StatusStrip status;
        private System.Windows.Forms.ToolStripStatusLabel statuslabel;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.GroupBox groupBoxCurrentFile;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.CheckBox maxMutCheck;
        private System.Windows.Forms.Button showTree;
        private System.Windows.Forms.NumericUpDown maxMutNum;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBoxProgramInfo;
        private System.Windows.Forms.TextBox repository;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.ListBox allObjectList;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ListBox projectList;
        private System.Windows.Forms.ListBox solutionsList;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.TextBox codeCoverage;
        private System.Windows.Forms.OpenFileDialog coverageFileDialog;
        private System.Windows.Forms.Label curFileName;
        private System.Windows.Forms.CheckBox covMutantsCheckBox;
        private System.Windows.Forms.CheckBox checkBoxHasCorrectCovFile;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
    }
}
