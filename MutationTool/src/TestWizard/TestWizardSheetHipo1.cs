/*
 * Load handler of the wizard sheet; it is empty because the constructor already builds the pages
 * and the shared Hipo.
 */
using System;
using System.Windows.Forms;
using MutationTool.Hypothesis.H1;

namespace TestWizard {
    //Głowne okno klasy ? o mutacji
    public partial class TestWizardSheetHipo1 : Wizard.UI.WizardSheet {
        private void TestWizardSheet_Load(object sender, EventArgs e)
        {
         
        }
    }
}
