/*
 * Shows a wizard start page with a bold title, an introduction text and a fixed prompt beside the
 * inherited sidebar. The hosting sheet fills the title and introduction through the two setters.
 * Whenever the page becomes active, it offers only the Next button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Wizard.UI;

namespace TestWizard
{
    /// <summary>
    /// Welcome page of the hypothesis wizards: the sheet sets the title and the introduction
    /// text; only Next is offered.
    /// </summary>
    public class WelcomePage : Wizard.UI.ExternalWizardPage
    {
        private Label titleLabel;
        private Label introductionLabel;
        private Label promptLabel;
        private System.ComponentModel.IContainer components = null;

        public WelcomePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Can be called any time after construction, because the constructor has already created
        /// the labels.
        /// </summary>
        internal void setTitleText(string text)
        {
            titleLabel.Text = text;
        }

        internal void setIntroductionText(string text)
        {
            introductionLabel.Text = text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Each SetChildIndex call moves its control to index 0, so the Sidebar, moved last, ends
        /// up at the front of the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.titleLabel = new System.Windows.Forms.Label();
            this.introductionLabel = new System.Windows.Forms.Label();
            this.promptLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Sidebar
            // 
            this.Sidebar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Sidebar.Size = new System.Drawing.Size(165, 486);
            // 
            // titleLabel
            // 
            this.titleLabel.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Location = new System.Drawing.Point(176, 29);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(300, 28);
            this.titleLabel.TabIndex = 1;
            // 
            // introductionLabel
            // 
            this.introductionLabel.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.introductionLabel.Location = new System.Drawing.Point(177, 80);
            this.introductionLabel.Name = "introductionLabel";
            this.introductionLabel.Size = new System.Drawing.Size(300, 360);
            this.introductionLabel.TabIndex = 2;
            // 
            // promptLabel
            // 
            this.promptLabel.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right);
            this.promptLabel.Location = new System.Drawing.Point(176, 462);
            this.promptLabel.Name = "promptLabel";
            this.promptLabel.Size = new System.Drawing.Size(300, 16);
            this.promptLabel.TabIndex = 3;
            this.promptLabel.Text = "Press Next to continue.";
            // 
            // WelcomePage
            // 
            this.Controls.Add(this.promptLabel);
            this.Controls.Add(this.introductionLabel);
            this.Controls.Add(this.titleLabel);
            this.Name = "WelcomePage";
            this.Size = new System.Drawing.Size(486, 486);
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.WelcomePage_SetActive);
            this.Controls.SetChildIndex(this.titleLabel, 0);
            this.Controls.SetChildIndex(this.introductionLabel, 0);
            this.Controls.SetChildIndex(this.promptLabel, 0);
            this.Controls.SetChildIndex(this.Sidebar, 0);
            this.ResumeLayout(false);
        }
        #endregion

        private void WelcomePage_SetActive(object sender, CancelEventArgs e)
        {
            // The first page: there is nothing to go back to.
            SetWizardButtons(Wizard.UI.WizardButtons.Next);
        }
    }
}
