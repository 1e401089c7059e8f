namespace TestingDataViewer
{
    partial class FormUncoveredAndKilled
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
            this.labelMutants = new System.Windows.Forms.Label();
            this.listBoxMutants = new System.Windows.Forms.ListBox();
            this.buttonProperties = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelMutants
            // 
            this.labelMutants.AutoSize = true;
            this.labelMutants.Location = new System.Drawing.Point(12, 9);
            this.labelMutants.Name = "labelMutants";
            this.labelMutants.Size = new System.Drawing.Size(230, 13);
            this.labelMutants.TabIndex = 0;
            this.labelMutants.Text = "Mutants not covered by the tests but killed:";
            // 
            // listBoxMutants
            // 
            this.listBoxMutants.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxMutants.FormattingEnabled = true;
            this.listBoxMutants.Location = new System.Drawing.Point(12, 28);
            this.listBoxMutants.Name = "listBoxMutants";
            this.listBoxMutants.Size = new System.Drawing.Size(300, 225);
            this.listBoxMutants.TabIndex = 1;
            this.listBoxMutants.DoubleClick += new System.EventHandler(this.buttonProperties_Click);
            // 
            // buttonProperties
            // 
            this.buttonProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonProperties.Location = new System.Drawing.Point(156, 263);
            this.buttonProperties.Name = "buttonProperties";
            this.buttonProperties.Size = new System.Drawing.Size(75, 23);
            this.buttonProperties.TabIndex = 2;
            this.buttonProperties.Text = "Properties";
            this.buttonProperties.UseVisualStyleBackColor = true;
            this.buttonProperties.Click += new System.EventHandler(this.buttonProperties_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(237, 263);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // FormUncoveredAndKilled
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(324, 298);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonProperties);
            this.Controls.Add(this.listBoxMutants);
            this.Controls.Add(this.labelMutants);
            this.Name = "FormUncoveredAndKilled";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Uncovered and killed mutants";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelMutants;
        private System.Windows.Forms.ListBox listBoxMutants;
        private System.Windows.Forms.Button buttonProperties;
        private System.Windows.Forms.Button buttonClose;
    }
}
