namespace TestingDataViewer
{
    partial class FormTimeStats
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
            this.dataGridViewTime = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTime)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewTime
            // 
            this.dataGridViewTime.AllowUserToAddRows = false;
            this.dataGridViewTime.AllowUserToDeleteRows = false;
            this.dataGridViewTime.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewTime.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewTime.Name = "dataGridViewTime";
            this.dataGridViewTime.ReadOnly = true;
            this.dataGridViewTime.Size = new System.Drawing.Size(884, 362);
            this.dataGridViewTime.TabIndex = 0;
            // 
            // FormTimeStats
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 362);
            this.Controls.Add(this.dataGridViewTime);
            this.Name = "FormTimeStats";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Time statistics";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTime)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridViewTime;
    }
}
