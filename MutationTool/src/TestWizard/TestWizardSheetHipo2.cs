/*
 * Builds a fixed-size wizard dialog for the mutation sampling hypothesis. The constructor stores a
 * new H2 instance in the static Hipo field, adds a welcome page and a project-loading page tied to
 * that instance, and then lets Hipo add its own pages. Because Hipo is static, each new sheet
 * replaces the instance that any earlier sheet stored.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Wizard.UI;

namespace TestWizard
{
	public class TestWizardSheetHipo2 : WizardSheet
	{
		public static MutationTool.Hypothesis.H2.H2 Hipo;
		private System.ComponentModel.IContainer components = null;

		public TestWizardSheetHipo2()
		{
			string hipo2;
			hipo2 = "Mutation Sampling";

			string hipo2Introduction = "Mutant Sampling is a simple approach that randomly chooses a small " +
                                        "subset of mutants from the entire set. In this approach, all possible " +
                                        "mutants are generated first as in traditional Mutation Testing. x% of " +
                                        "these mutants are then selected randomly for mutation analysis, and the " +
                                        "remaining mutants are discarded";
			string hipo2Short = "Reduction in the number of mutants by randomly selecting mutants from all generated.";

      // Hipo has to exist before LoadProjectPage.assignHipo and Hipo.AddPages run below.
      Hipo = new MutationTool.Hypothesis.H2.H2();
      InitializeComponent();

      WelcomePage pageWelcome = new WelcomePage();
      pageWelcome.setIntroductionText(hipo2Introduction);
      pageWelcome.setTitleText(hipo2);
      Pages.Add(pageWelcome);

      // The load page is handed the sheet's Pages collection and gets the same title as the
      // welcome page, plus the short description.
      LoadProjectPage loadProject = new LoadProjectPage(Pages);
      loadProject.changeHeader(hipo2, hipo2Short);
      loadProject.assignHipo(Hipo);
      Pages.Add(loadProject);



      // Called last, once the welcome and load-project pages are already in Pages.
      Hipo.AddPages(hipo2, hipo2Short);
				


		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on an explicit Dispose, while base.Dispose
			// runs in both cases.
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestWizardSheetHipo2));
      this.SuspendLayout();
      // 
      // TestWizardSheetHipo2
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(384, 141);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.Name = "TestWizardSheetHipo2";
      this.Load += new System.EventHandler(this.TestWizardSheet_Load);
      this.ResumeLayout(false);

    }
		#endregion

		private void TestWizardSheet_Load(object sender, System.EventArgs e)
		{
		}
	}
}
