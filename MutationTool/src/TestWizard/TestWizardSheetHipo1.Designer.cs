namespace TestWizard
{
    public partial class TestWizardSheetHipo1
    {
        public static MutationTool.Hypothesis.H1.H1 Hipo = null;


        private System.ComponentModel.IContainer components = null;

        public TestWizardSheetHipo1()
        {
            Hipo = new MutationTool.Hypothesis.H1.H1();
            
            InitializeComponent();
  
            WelcomePage first = new WelcomePage();
            first.setTitleText("Selective mutation");
            first.setIntroductionText("A reduction in the number of mutants can be achieved by reducing " +
                "the number of mutation operators applied. This is the basic idea underpinning Selective Mutation, which seeks to find a small set of mutation " +
                "operators that generate a subset of all possible mutants without significant loss of test effectiveness" );
            this.Pages.Add(first);
            LoadProjectPage second = new LoadProjectPage(this.Pages);
            second.changeHeader("Selective mutation", "Reduction in the number of mutants by reducing the number of mutation operators applied.");
            second.assignHipo(Hipo);
            this.Pages.Add(second);
            
            Hipo.AddPages();
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Indicates whether or not to release managed resources</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestWizardSheetHipo1));
            this.SuspendLayout();
            // 
            // TestWizardSheetHipo1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(384, 141);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "TestWizardSheetHipo1";
            this.Text = "Analysis wizard";
            this.Load += new System.EventHandler(this.TestWizardSheet_Load);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
