/*
 * Wizard welcome page for the testing data generator. It shows a title, an introduction read from
 * resources and a prompt, and each time it is shown it enables only the Next button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Wizard.UI;
using MutationTool.Hypothesis;

namespace TestWizard
{
    public class WelcomePagePrepareData : Wizard.UI.ExternalWizardPage
    {
        private Label titleLabel;
        private Label introductionLabel;
        private Label promptLabel;

        private MutationTool.Hypothesis.H1.H1 hipo;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Initializes a new instance
        /// </summary>
        public WelcomePagePrepareData()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
        /// <summary>
        /// Field initializers run before the constructor body, so resources is ready by the time
        /// InitializeComponent reads introductionLabel.Text from it.
        /// </summary>
        ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomePagePrepareData));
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
            this.titleLabel.Size = new System.Drawing.Size(309, 28);
            this.titleLabel.TabIndex = 1;
            this.titleLabel.Text = "Testing data generator";
            // 
            // introductionLabel
            // 
            this.introductionLabel.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.introductionLabel.Location = new System.Drawing.Point(177, 131);
            this.introductionLabel.Name = "introductionLabel";
            this.introductionLabel.Size = new System.Drawing.Size(309, 73);
            this.introductionLabel.TabIndex = 2;
            this.introductionLabel.Text = resources.GetString ("introductionLabel.Text");
            
            this.promptLabel.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right);
            this.promptLabel.Location = new System.Drawing.Point(176, 462);
            this.promptLabel.Name = "promptLabel";
            this.promptLabel.Size = new System.Drawing.Size(309, 16);
            this.promptLabel.TabIndex = 3;
            this.promptLabel.Text = "Press Next to continue.";
            // 
            // WelcomePagePrepareData
            // 
            this.Controls.Add(this.promptLabel);
            this.Controls.Add(this.introductionLabel);
            this.Controls.Add(this.titleLabel);
            this.Name = "WelcomePagePrepareData";
            this.Size = new System.Drawing.Size(486, 486);
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.WelcomePage_SetActive);
            this.Load += new EventHandler(WelcomePage_Load); 
            this.Controls.SetChildIndex(this.titleLabel, 0);
            this.Controls.SetChildIndex(this.introductionLabel, 0);
            this.Controls.SetChildIndex(this.promptLabel, 0);
            this.Controls.SetChildIndex(this.Sidebar, 0);
            this.ResumeLayout(false);
        }

        private void WelcomePage_SetActive(object sender, CancelEventArgs e)
        {
            
            // Makes Next the only enabled wizard button each time the page becomes active.
            base.SetWizardButtons(Wizard.UI.WizardButtons.Next);
        }
        private void WelcomePage_Load(object sender, EventArgs e)
        {            
        }
    }
}
