using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TestWizard
{
    public class TestWizardSheetHipo3 : Wizard.UI.WizardSheet
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public static MutationTool.Hypothesis.H3.H3 Hipo;

        public TestWizardSheetHipo3()
        {
            string title = "Mutation Clustering";

            string introduction = "Mutant Clustering chooses a subset of mutants using clustering algorithms. " +
               "The process of Mutation Clustering starts from generating all first order mutants. " +
                "A clustering algorithm is then applied to classify the first order mutants into different clusters based on the killable test cases. " +
                "Each mutant in the same cluster is guaranteed to be killed by a similar set of test cases. " +
                "Only a small number of mutants are selected from each cluster to be used in mutation testing, the remaining mutants are discarded.";

            string aim = "Reduction in the number of mutants by choosing a subset of mutants using clustering algorithms.";

            Hipo = new MutationTool.Hypothesis.H3.H3();

            InitializeComponent();

            WelcomePage welcomePage = new WelcomePage();
            welcomePage.setIntroductionText(introduction);
            welcomePage.setTitleText(title);
            Pages.Add(welcomePage);

            LoadProjectPage loadProjectPage = new LoadProjectPage(Pages);
            loadProjectPage.changeHeader(title, aim);
            loadProjectPage.assignHipo(Hipo);
            Pages.Add(loadProjectPage);

            Hipo.AddPages(title, aim);
        }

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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestWizardSheetHipo3));
            this.SuspendLayout();
            // 
            // TestWizardSheetHipo3
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(384, 141);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "TestWizardSheetHipo3";
            this.Load += new System.EventHandler(this.TestWizardSheet_Load);
            this.ResumeLayout(false);

        }



        private void TestWizardSheet_Load(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
