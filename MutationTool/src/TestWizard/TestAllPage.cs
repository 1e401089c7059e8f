/*
 * Shows every test of the original project with the chosen minimal set checked, then scores the
 * mutants with all tests and with the checked tests. SetActive reads the sets and
 * hipo.SelectedMinTestSetIdx from the hypothesis and fills the list. A Test click calls
 * TestAllWithAllTestSet, then TestAllWithAnyTestSet with the checked names. It then lists the
 * mutants in KilledMutantsWithAllTests that are missing from KilledMutantsWithMinTestsSet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Wizard.UI;

namespace TestWizard
{
    /// <summary>
    /// Tests all mutants with all tests and with a chosen set of tests (at first the minimal set
    /// chosen on the previous page) and compares the two mutation scores. The last page.
    /// </summary>
    public class TestAllPage : Wizard.UI.InternalWizardPage
    {
        private Label label1;
        private CheckedListBox checkedListBoxTests;
        private Button buttonTest;
        private Label labelAllTests;
        private Label labelChosenTests;
        private Label label2;
        private ListBox listBoxNotKilled;
        private MutationTool.Hypothesis.Hypothesis hipo;
        private System.ComponentModel.IContainer components = null;

        public TestAllPage(MutationTool.Hypothesis.Hypothesis hypothesis)
        {
            hipo = hypothesis;
            InitializeComponent();
        }

        internal void changeHeader(string title, string subtitle)
        {
            Banner.Subtitle = subtitle;
            Banner.Title = title;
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
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.checkedListBoxTests = new System.Windows.Forms.CheckedListBox();
            this.buttonTest = new System.Windows.Forms.Button();
            this.labelAllTests = new System.Windows.Forms.Label();
            this.labelChosenTests = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.listBoxNotKilled = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // Banner
            // 
            this.Banner.Size = new System.Drawing.Size(486, 64);
            this.Banner.Subtitle = "Testing all mutants";
            this.Banner.Title = "Test all";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 76);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(330, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Chosen tests (the minimal test set chosen before is checked):";
            // 
            // checkedListBoxTests
            // 
            this.checkedListBoxTests.CheckOnClick = true;
            this.checkedListBoxTests.FormattingEnabled = true;
            this.checkedListBoxTests.Location = new System.Drawing.Point(20, 94);
            this.checkedListBoxTests.Name = "checkedListBoxTests";
            this.checkedListBoxTests.Size = new System.Drawing.Size(450, 169);
            this.checkedListBoxTests.TabIndex = 1;
            // 
            // buttonTest
            // 
            this.buttonTest.Location = new System.Drawing.Point(380, 272);
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.Size = new System.Drawing.Size(90, 23);
            this.buttonTest.TabIndex = 2;
            this.buttonTest.Text = "Test";
            this.buttonTest.UseVisualStyleBackColor = true;
            this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
            // 
            // labelAllTests
            // 
            this.labelAllTests.AutoSize = true;
            this.labelAllTests.Location = new System.Drawing.Point(20, 277);
            this.labelAllTests.Name = "labelAllTests";
            this.labelAllTests.Size = new System.Drawing.Size(55, 13);
            this.labelAllTests.TabIndex = 3;
            this.labelAllTests.Text = "All tests: -";
            // 
            // labelChosenTests
            // 
            this.labelChosenTests.AutoSize = true;
            this.labelChosenTests.Location = new System.Drawing.Point(20, 297);
            this.labelChosenTests.Name = "labelChosenTests";
            this.labelChosenTests.Size = new System.Drawing.Size(80, 13);
            this.labelChosenTests.TabIndex = 4;
            this.labelChosenTests.Text = "Chosen tests: -";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 322);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(290, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Mutants killed by all tests but not by the chosen tests:";
            // 
            // listBoxNotKilled
            // 
            this.listBoxNotKilled.FormattingEnabled = true;
            this.listBoxNotKilled.Location = new System.Drawing.Point(20, 340);
            this.listBoxNotKilled.Name = "listBoxNotKilled";
            this.listBoxNotKilled.Size = new System.Drawing.Size(450, 121);
            this.listBoxNotKilled.TabIndex = 6;
            // 
            // TestAllPage
            // 
            this.Controls.Add(this.listBoxNotKilled);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelChosenTests);
            this.Controls.Add(this.labelAllTests);
            this.Controls.Add(this.buttonTest);
            this.Controls.Add(this.checkedListBoxTests);
            this.Controls.Add(this.label1);
            this.Name = "TestAllPage";
            this.Size = new System.Drawing.Size(486, 486);
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.MiddlePage_SetActive);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.checkedListBoxTests, 0);
            this.Controls.SetChildIndex(this.buttonTest, 0);
            this.Controls.SetChildIndex(this.labelAllTests, 0);
            this.Controls.SetChildIndex(this.labelChosenTests, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.listBoxNotKilled, 0);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Lists every test of the original project and checks those of the chosen minimal set.
        /// </summary>
        private void MiddlePage_SetActive(object sender, CancelEventArgs e)
        {
            // Finish is set on every activation, so nothing on this page has to run before
            // leaving.
            SetWizardButtons(WizardButtons.Back | WizardButtons.Finish);

            List<Dictionary<string, List<string>>> sets = hipo.GetPrevGeneratedMinTestSet();
            // If the sets were emptied, for example by a new sample, the index is past the end and
            // no test starts checked.
            ICollection<string> chosen = hipo.SelectedMinTestSetIdx < sets.Count
                ? (ICollection<string>)sets[hipo.SelectedMinTestSetIdx].Keys
                : new List<string>();
            checkedListBoxTests.Items.Clear();
            // The first entry of TotalDict is the original project, run with every test.
            foreach (string test in hipo.Mtsf.TotalDict.First().Value.Keys)
            {
                checkedListBoxTests.Items.Add(test, chosen.Contains(test));
            }
            // Results of an earlier run are cleared, because the test list and its checks were
            // just rebuilt.
            labelAllTests.Text = "All tests: -";
            labelChosenTests.Text = "Chosen tests: -";
            listBoxNotKilled.Items.Clear();
        }

        private void buttonTest_Click(object sender, EventArgs e)
        {
            int testsCount, mutantsCount, killedByAll;
            double scoreAll = hipo.TestAllWithAllTestSet(out testsCount, out mutantsCount, out killedByAll);

            // CheckedItems keeps list order, and its items are the strings added in SetActive.
            List<string> chosenTests = checkedListBoxTests.CheckedItems.Cast<string>().ToList();
            double scoreChosen = hipo.TestAllWithAnyTestSet(chosenTests);

            labelAllTests.Text = string.Format("All tests ({0}): mutation score {1:0.###}, killed {2} of {3} mutants",
                testsCount, scoreAll, killedByAll, mutantsCount);
            // KilledMutantsWithMinTestsSet is read only after TestAllWithAnyTestSet has run with
            // the checked tests; both lines use mutantsCount from the all-tests run.
            labelChosenTests.Text = string.Format("Chosen tests ({0}): mutation score {1:0.###}, killed {2} of {3} mutants",
                chosenTests.Count, scoreChosen, hipo.KilledMutantsWithMinTestsSet.Count, mutantsCount);

            listBoxNotKilled.Items.Clear();
            // Except yields the distinct mutants killed by all tests but not by the chosen ones:
            // with {m1, m2, m3} killed by all tests and {m1, m3} killed by the chosen tests, only
            // m2 is listed.
            foreach (string mutant in hipo.KilledMutantsWithAllTests.Except(hipo.KilledMutantsWithMinTestsSet))
            {
                listBoxNotKilled.Items.Add(mutant);
            }
        }
    }
}
