namespace TestingDataViewer
{
    partial class FormStatistics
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
            this.labelOverview = new System.Windows.Forms.Label();
            this.dataGridViewOverview = new System.Windows.Forms.DataGridView();
            this.labelDetails = new System.Windows.Forms.Label();
            this.checkBoxValid = new System.Windows.Forms.CheckBox();
            this.checkBoxCovered = new System.Windows.Forms.CheckBox();
            this.checkBoxNonequivalent = new System.Windows.Forms.CheckBox();
            this.dataGridViewDetails = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOverview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDetails)).BeginInit();
            this.SuspendLayout();
            // 
            // labelOverview
            // 
            this.labelOverview.AutoSize = true;
            this.labelOverview.Location = new System.Drawing.Point(12, 9);
            this.labelOverview.Name = "labelOverview";
            this.labelOverview.Size = new System.Drawing.Size(250, 13);
            this.labelOverview.TabIndex = 0;
            this.labelOverview.Text = "Overview (valid, non-equivalent mutants)";
            // 
            // dataGridViewOverview
            // 
            this.dataGridViewOverview.AllowUserToAddRows = false;
            this.dataGridViewOverview.AllowUserToDeleteRows = false;
            this.dataGridViewOverview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewOverview.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewOverview.Location = new System.Drawing.Point(12, 28);
            this.dataGridViewOverview.Name = "dataGridViewOverview";
            this.dataGridViewOverview.ReadOnly = true;
            this.dataGridViewOverview.Size = new System.Drawing.Size(860, 200);
            this.dataGridViewOverview.TabIndex = 1;
            // 
            // labelDetails
            // 
            this.labelDetails.AutoSize = true;
            this.labelDetails.Location = new System.Drawing.Point(12, 240);
            this.labelDetails.Name = "labelDetails";
            this.labelDetails.Size = new System.Drawing.Size(42, 13);
            this.labelDetails.TabIndex = 2;
            this.labelDetails.Text = "Details";
            // 
            // checkBoxValid
            // 
            this.checkBoxValid.AutoSize = true;
            this.checkBoxValid.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.checkBoxValid.Location = new System.Drawing.Point(80, 239);
            this.checkBoxValid.Name = "checkBoxValid";
            this.checkBoxValid.Size = new System.Drawing.Size(80, 17);
            this.checkBoxValid.TabIndex = 3;
            this.checkBoxValid.Text = "Only valid";
            this.checkBoxValid.ThreeState = true;
            this.checkBoxValid.UseVisualStyleBackColor = true;
            this.checkBoxValid.CheckStateChanged += new System.EventHandler(this.fillDetails);
            // 
            // checkBoxCovered
            // 
            this.checkBoxCovered.AutoSize = true;
            this.checkBoxCovered.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.checkBoxCovered.Location = new System.Drawing.Point(190, 239);
            this.checkBoxCovered.Name = "checkBoxCovered";
            this.checkBoxCovered.Size = new System.Drawing.Size(95, 17);
            this.checkBoxCovered.TabIndex = 4;
            this.checkBoxCovered.Text = "Only covered";
            this.checkBoxCovered.ThreeState = true;
            this.checkBoxCovered.UseVisualStyleBackColor = true;
            this.checkBoxCovered.CheckStateChanged += new System.EventHandler(this.fillDetails);
            // 
            // checkBoxNonequivalent
            // 
            this.checkBoxNonequivalent.AutoSize = true;
            this.checkBoxNonequivalent.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.checkBoxNonequivalent.Location = new System.Drawing.Point(310, 239);
            this.checkBoxNonequivalent.Name = "checkBoxNonequivalent";
            this.checkBoxNonequivalent.Size = new System.Drawing.Size(130, 17);
            this.checkBoxNonequivalent.TabIndex = 5;
            this.checkBoxNonequivalent.Text = "Only non-equivalent";
            this.checkBoxNonequivalent.ThreeState = true;
            this.checkBoxNonequivalent.UseVisualStyleBackColor = true;
            this.checkBoxNonequivalent.CheckStateChanged += new System.EventHandler(this.fillDetails);
            // 
            // dataGridViewDetails
            // 
            this.dataGridViewDetails.AllowUserToAddRows = false;
            this.dataGridViewDetails.AllowUserToDeleteRows = false;
            this.dataGridViewDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewDetails.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewDetails.Location = new System.Drawing.Point(12, 262);
            this.dataGridViewDetails.Name = "dataGridViewDetails";
            this.dataGridViewDetails.ReadOnly = true;
            this.dataGridViewDetails.Size = new System.Drawing.Size(860, 200);
            this.dataGridViewDetails.TabIndex = 6;
            // 
            // FormStatistics
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 474);
            this.Controls.Add(this.dataGridViewDetails);
            this.Controls.Add(this.checkBoxNonequivalent);
            this.Controls.Add(this.checkBoxCovered);
            this.Controls.Add(this.checkBoxValid);
            this.Controls.Add(this.labelDetails);
            this.Controls.Add(this.dataGridViewOverview);
            this.Controls.Add(this.labelOverview);
            this.Name = "FormStatistics";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Statistics";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOverview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDetails)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelOverview;
        private System.Windows.Forms.DataGridView dataGridViewOverview;
        private System.Windows.Forms.Label labelDetails;
        private System.Windows.Forms.CheckBox checkBoxValid;
        private System.Windows.Forms.CheckBox checkBoxCovered;
        private System.Windows.Forms.CheckBox checkBoxNonequivalent;
        private System.Windows.Forms.DataGridView dataGridViewDetails;
    }
}
