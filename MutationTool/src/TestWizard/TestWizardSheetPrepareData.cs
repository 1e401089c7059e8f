using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MutationTool.Hypothesis;
using MutationTool.MutationManager;

namespace TestWizard
{
    /// <summary>
    /// Run Tests wizard: the welcome page, the local or the svn project page, then PageSetUp,
    /// which runs the chosen test files on the original and on the mutants and saves the .mut
    /// file.
    /// </summary>
    public class TestWizardSheetPrepareData : Wizard.UI.WizardSheet
    {
        /// <summary>
        /// Static, so the pages reach it through the class; building another sheet replaces the
        /// instance the earlier pages were given. Created before the pages.
        /// </summary>
        public static TestingDataPreparer tdp;
        private System.ComponentModel.IContainer components = null;

        public TestWizardSheetPrepareData()
        {
            tdp = new TestingDataPreparer();
            InitializeComponent();

            Pages.Add(new WelcomePagePrepareData());
            // Mutants of projects loaded from a repository were committed to that repository,
            // the others were written to the mutants folder on disk.
            var objects = MutationManager.Me.MutatedObjectList;
            if (objects != null && objects.Count > 0 && objects.All(o => !string.IsNullOrEmpty(o.Repository)))
            {
                tdp.StorageType = StorageType.SVN;
                Pages.Add(new SVNLoadProjectPagePrepareData());
            }
            else
            {
                Pages.Add(new LoadProjectPagePrepareData());
            }
            Pages.Add(new PageSetUp());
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

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TestWizardSheetPrepareData
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(384, 141);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "TestWizardSheetPrepareData";
            this.Text = "Analysis data generator";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
