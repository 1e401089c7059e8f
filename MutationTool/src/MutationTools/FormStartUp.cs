/*
 * A borderless, screen-centred splash window that shows a logo, a title and a "Loading..." label.
 * The constructor builds the controls, then shows and paints the window at once. animateForm later
 * fades it out by lowering its opacity step by step until it is fully transparent, and only then
 * returns to the caller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using MutationTool.MutationManager.Properties;

namespace MutationTools
{
    /// <summary> 
    /// Class to handle the start-up form. 
    /// </summary> 
    public class FormStartUp : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.BackgroundWorker backgroundWorkerLoading;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Label labelTite2;        
        private System.Windows.Forms.PictureBox pictureBox1;
        
        /// <summary>Clean up any resources being used</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormStartUp));
            this.label1 = new System.Windows.Forms.Label();
            this.backgroundWorkerLoading = new System.ComponentModel.BackgroundWorker();
            this.labelVersion = new System.Windows.Forms.Label();
            this.labelTite2 = new System.Windows.Forms.Label();
            
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label1.Location = new System.Drawing.Point(296, 154);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(124, 29);
            this.label1.TabIndex = 0;
            this.label1.Text = "Loading...";
            // 
            // backgroundWorkerLoading
            // 
            this.backgroundWorkerLoading.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerLoading_DoWork);
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelVersion.Location = new System.Drawing.Point(38, 166);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(66, 13);
            this.labelVersion.TabIndex = 3;
            this.labelVersion.Text = "Version: 3.0.";
            // 
            // labelTite2
            // 
            this.labelTite2.AutoSize = true;
            this.labelTite2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelTite2.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelTite2.Location = new System.Drawing.Point(237, 134);
            this.labelTite2.Name = "labelTite2";
            this.labelTite2.Size = new System.Drawing.Size(183, 20);
            this.labelTite2.TabIndex = 4;
            this.labelTite2.Text = "CREAtor of Mutants ";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = MutationTool.MutationManager.Properties.Resources.Logo_text2;
            this.pictureBox1.Location = new System.Drawing.Point(21, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(382, 113);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // FormStartUp
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(432, 192);
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.labelTite2);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormStartUp";
            this.RightToLeftLayout = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "IP Visualizer starting...";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Initializes and shows the start-up form.
        /// </summary> 
        public FormStartUp()
        {
            InitializeComponent();
            
            // Show makes the form visible, and Refresh then paints it synchronously, so its
            // contents appear without waiting for the message loop to handle paint messages.
            this.Show();
            Refresh();
        }

        /// <summary> 
        /// Method to realise the opacity animiation of the form. 
        /// </summary> 
        public void animateForm()
        {
            // Each pass lowers Opacity by 0.01 and sleeps 5 ms. Starting from 1.0 that takes about
            // 100 passes, roughly half a second plus repaint time. All of it runs on the calling
            // thread.
            while (true)
            {
                this.Opacity -= 0.01;
                // avoid flickering
                this.Refresh(); 
                System.Threading.Thread.Sleep(5);
                // The check comes after the repaint, so the step that reaches 0 is drawn before
                // the method returns.
                if (this.Opacity <= 0) return;
            }
        }

        private void backgroundWorkerLoading_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
