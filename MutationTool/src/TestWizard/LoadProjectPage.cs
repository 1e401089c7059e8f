/*
 * Lets the user load a saved mutation file into hipo's framework object, open a separate dialog
 * that generates new data, set three mutant filters and pick a single-test or overall-test path.
 * All handlers share hipo, which assignHipo must set first, and the Pages list, which is held by
 * reference from the wizard. Two flags, dataLoaded and analysisTypeSelected, are set by the load
 * handler and the radio handlers. Each of those handlers then calls checkForNextButtonEnable. The
 * radio handlers also cut Pages back to its first two entries and append the pages for the chosen
 * path, and OnWizardNext checks both flags again before moving on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Wizard.UI;
using System.ComponentModel;

namespace TestWizard
{
    /// <summary>
    /// Wizard page that loads saved mutation data, sets the mutant filters and chooses which result
    /// pages follow; Next is enabled only once data is loaded and an analysis type is chosen.
    /// </summary>
    public class LoadProjectPage : InternalWizardPage
    {
        #region Constructors
        /// <summary>
        /// Pages stays null with this constructor, so the radio handlers need the list-taking
        /// constructor.
        /// </summary>
        public LoadProjectPage()
            : base()
        {
            InitializeComponent();
        }        

        /// <summary>
        /// The list is the wizard's own page list; this page edits it in place to swap the pages
        /// that follow the first two.
        /// </summary>
        public LoadProjectPage(IList pages)
            : base()
        {
            this.Pages = pages;
            InitializeComponent();
        }
        #endregion
        #region Fields
        private TextBox textBox1;
        private Label label1;
        private Button buttonLoad;
        private GroupBox groupBox1;
        private Button buttonGenerate;
        private GroupBox groupBoxTestingType;
        private RadioButton radioButtonCompleteTest;
        private RadioButton radioButtonSingleTest;        
        private OpenFileDialog openFileDialogOpenSavedData;
        private Label labelLoadedFile;
        private Label label3;
        private Label label2;

        /// <summary>
        /// Entries at indices 0 and 1 are never touched here; everything after them is replaced
        /// whenever a testing type is checked.
        /// </summary>
        private IList Pages;


        private Label label4;
        private CheckBox checkBoxOnlyCovered;
        private GroupBox groupBox2;
        private CheckBox checkBoxNonequivalent;
        private CheckBox checkBoxValid;
        private MutationTool.Hypothesis.Hypothesis hipo;
        #endregion

        /// <summary>
        /// Must be called before any handler runs, since the load, filter and radio handlers all go
        /// through hipo; the project name is taken from whatever the label shows at that moment,
        /// "none" before a load.
        /// </summary>
        internal void assignHipo(MutationTool.Hypothesis.Hypothesis Hipo)
        {
            this.hipo = Hipo;
            hipo.ProjectName = labelLoadedFile.Text;
        }

        internal void changeHeader(string title, string subtitle)
        {
            // The complete-test handler copies these banner texts onto the ReportPage it creates,
            // so a later call to this method does not reach a ReportPage that already exists.
            Banner.Subtitle = subtitle;
            Banner.Title = title;
        }
        /// <summary>
        /// Both flags start false, so Next is off until a file loads and a radio button is checked.
        /// No code here sets analysisTypeSelected back to false.
        /// </summary>
        private bool dataLoaded = false;
        private bool analysisTypeSelected = false;
        #region Windows Form Designer generated code        
        private System.ComponentModel.IContainer components = null;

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

        private void InitializeComponent()
        {
            
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonLoad = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxOnlyCovered = new System.Windows.Forms.CheckBox();
            this.labelLoadedFile = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonGenerate = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBoxTestingType = new System.Windows.Forms.GroupBox();
            this.radioButtonCompleteTest = new System.Windows.Forms.RadioButton();
            this.radioButtonSingleTest = new System.Windows.Forms.RadioButton();
            this.openFileDialogOpenSavedData = new System.Windows.Forms.OpenFileDialog();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBoxValid = new System.Windows.Forms.CheckBox();
            this.checkBoxNonequivalent = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBoxTestingType.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // Banner
            // 
            this.Banner.Size = new System.Drawing.Size(486, 64);
            this.Banner.Subtitle = "Mutowanie selektywne (ang. selective mutation)";
            this.Banner.Title = "Hipoteza 1";            
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(-15, -15);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 20);
            this.textBox1.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(94, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(156, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Load saved analysis input data:";
            // 
            // buttonLoad
            // 
            this.buttonLoad.Location = new System.Drawing.Point(305, 23);
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.Size = new System.Drawing.Size(75, 23);
            this.buttonLoad.TabIndex = 5;
            this.buttonLoad.Text = "Load";
            this.buttonLoad.UseVisualStyleBackColor = true;
            this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelLoadedFile);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.buttonGenerate);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.buttonLoad);
            this.groupBox1.Location = new System.Drawing.Point(20, 127);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(450, 169);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Input data";
            // 
            // checkBoxOnlyCovered
            // 
            this.checkBoxOnlyCovered.AutoSize = true;
            this.checkBoxOnlyCovered.Location = new System.Drawing.Point(17, 31);
            this.checkBoxOnlyCovered.Name = "checkBoxOnlyCovered";
            this.checkBoxOnlyCovered.Size = new System.Drawing.Size(106, 17);
            this.checkBoxOnlyCovered.TabIndex = 11;
            this.checkBoxOnlyCovered.Text = "Covered mutants";
            this.checkBoxOnlyCovered.UseVisualStyleBackColor = true;
            this.checkBoxOnlyCovered.CheckedChanged += new System.EventHandler(this.checkBoxOnlyCovered_CheckedChanged);
            // 
            // labelLoadedFile
            // 
            this.labelLoadedFile.AutoSize = true;
            this.labelLoadedFile.Location = new System.Drawing.Point(302, 61);
            this.labelLoadedFile.Name = "labelLoadedFile";
            this.labelLoadedFile.Size = new System.Drawing.Size(31, 13);
            this.labelLoadedFile.TabIndex = 9;
            this.labelLoadedFile.Text = "none";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(188, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(62, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Loaded file:";
            // 
            // buttonGenerate
            // 
            this.buttonGenerate.Location = new System.Drawing.Point(305, 95);
            this.buttonGenerate.Name = "buttonGenerate";
            this.buttonGenerate.Size = new System.Drawing.Size(75, 23);
            this.buttonGenerate.TabIndex = 7;
            this.buttonGenerate.Text = "Generate";
            this.buttonGenerate.UseVisualStyleBackColor = true;
            this.buttonGenerate.Click += new System.EventHandler(this.buttonGenerate_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(83, 100);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(167, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Generate new analysis input data:";
            // 
            // groupBoxTestingType
            // 
            this.groupBoxTestingType.Controls.Add(this.radioButtonCompleteTest);
            this.groupBoxTestingType.Controls.Add(this.radioButtonSingleTest);
            this.groupBoxTestingType.Location = new System.Drawing.Point(20, 399);
            this.groupBoxTestingType.Name = "groupBoxTestingType";
            this.groupBoxTestingType.Size = new System.Drawing.Size(450, 53);
            this.groupBoxTestingType.TabIndex = 7;
            this.groupBoxTestingType.TabStop = false;
            this.groupBoxTestingType.Text = "Testing type";
            // 
            // radioButtonCompleteTest
            // 
            this.radioButtonCompleteTest.AutoSize = true;
            this.radioButtonCompleteTest.Location = new System.Drawing.Point(305, 20);
            this.radioButtonCompleteTest.Name = "radioButtonCompleteTest";
            this.radioButtonCompleteTest.Size = new System.Drawing.Size(82, 17);
            this.radioButtonCompleteTest.TabIndex = 1;
            this.radioButtonCompleteTest.Text = "Overall Test";
            this.radioButtonCompleteTest.UseVisualStyleBackColor = true;
            this.radioButtonCompleteTest.CheckedChanged += new System.EventHandler(this.radioButtonCompleteTest_CheckedChanged);
            // 
            // radioButtonSingleTest
            // 
            this.radioButtonSingleTest.AutoSize = true;
            this.radioButtonSingleTest.Location = new System.Drawing.Point(73, 19);
            this.radioButtonSingleTest.Name = "radioButtonSingleTest";
            this.radioButtonSingleTest.Size = new System.Drawing.Size(78, 17);
            this.radioButtonSingleTest.TabIndex = 0;
            this.radioButtonSingleTest.Text = "Single Test";
            this.radioButtonSingleTest.UseVisualStyleBackColor = true;
            this.radioButtonSingleTest.CheckedChanged += new System.EventHandler(this.radioButtonSingleTest_CheckedChanged);
            // 
            // openFileDialogOpenSavedData
            // 
            this.openFileDialogOpenSavedData.Filter = "Mutation file | *.mut";            
            // 
            // label4
            // 
            this.label4.AutoEllipsis = true;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(20, 81);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(386, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Load input data (you have to generate it first) and select testing type to contin" +
                "ue.";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBoxNonequivalent);
            this.groupBox2.Controls.Add(this.checkBoxValid);
            this.groupBox2.Controls.Add(this.checkBoxOnlyCovered);
            this.groupBox2.Location = new System.Drawing.Point(20, 312);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(450, 72);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Mutants filter";
            // 
            // checkBoxValid
            // 
            this.checkBoxValid.AutoSize = true;
            this.checkBoxValid.Location = new System.Drawing.Point(180, 31);
            this.checkBoxValid.Name = "checkBoxValid";
            this.checkBoxValid.Size = new System.Drawing.Size(49, 17);
            this.checkBoxValid.TabIndex = 12;
            this.checkBoxValid.Text = "Valid";
            this.checkBoxValid.UseVisualStyleBackColor = true;
            this.checkBoxValid.CheckedChanged += new System.EventHandler(this.checkBoxValid_CheckedChanged);
            // 
            // checkBoxNonequivalent
            // 
            this.checkBoxNonequivalent.AutoSize = true;
            this.checkBoxNonequivalent.Location = new System.Drawing.Point(292, 31);
            this.checkBoxNonequivalent.Name = "checkBoxNonequivalent";
            this.checkBoxNonequivalent.Size = new System.Drawing.Size(95, 17);
            this.checkBoxNonequivalent.TabIndex = 13;
            this.checkBoxNonequivalent.Text = "Nonequivalent";
            this.checkBoxNonequivalent.UseVisualStyleBackColor = true;
            this.checkBoxNonequivalent.CheckedChanged += new System.EventHandler(this.checkBoxNonequivalent_CheckedChanged);
            // 
            // LoadProjectPage
            // 
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxTestingType);
            this.Name = "LoadProjectPage";
            this.Size = new System.Drawing.Size(486, 486);
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.MiddlePage_SetActive);
            this.Controls.SetChildIndex(this.groupBoxTestingType, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.textBox1, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxTestingType.ResumeLayout(false);
            this.groupBoxTestingType.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Recomputes button state on every activation, so returning to this page keeps Next
        /// disabled until both conditions hold.
        /// </summary>
        private void MiddlePage_SetActive(object sender, CancelEventArgs e)
        {
            checkForNextButtonEnable();
        }

        private void changeDirectoryButton_Click(object sender, EventArgs e)
        {

        }

        private void comboBoxTestingTool_SelectedIndexChanged(object sender, EventArgs e)
        {
            hipo.TestingTool = (sender as ComboBox).Text;
        }

        private void buttonGenerate_Click(object sender, EventArgs e)
        {
            // The dialog is modal, and nothing it produces is loaded here; the user still has to
            // pick the saved file with Load.
            var testWizardSheet = new TestWizardSheetPrepareData();
            testWizardSheet.ShowDialog();
        }

        private void buttonLoad_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves the flags, the label and the loaded data as they were.
            if (openFileDialogOpenSavedData.ShowDialog() == DialogResult.OK)
            {
                // On a failed load the flag is cleared, so a good earlier load no longer counts
                // and Next is disabled again.
                if (hipo.Mtsf.LoadData(openFileDialogOpenSavedData.FileName))
                {
                    //recalculate total dictionary
                    hipo.Mtsf.recalculateTotalDict();
                    // The label shows only the file name without its folder. hipo.ProjectName was
                    // copied from this label in assignHipo and is not updated on a load.
                    MessageBox.Show("Data loading completed successfully!", "Loading result", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(openFileDialogOpenSavedData.FileName);
                    labelLoadedFile.Text = fileInfo.Name;
                    dataLoaded = true;
                    checkForNextButtonEnable();
                }
                else
                {
                    MessageBox.Show("Error while data loading!", "Loading result", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    labelLoadedFile.Text = "none";
                    dataLoaded = false;
                    checkForNextButtonEnable();
                }
            }
        }

        /// <summary>
        /// Back stays available in both states; only Next depends on the two flags.
        /// </summary>
        private void checkForNextButtonEnable()
        {
            // For example, with data loaded but no radio button checked, only Back is enabled;
            // checking either radio button then enables Next as well.
            if (dataLoaded && analysisTypeSelected)
                SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
            else
                SetWizardButtons(WizardButtons.Back);
        }

        /// <summary>
        /// CheckedChanged also fires on the button being unchecked, so work is done only for the
        /// newly checked one.
        /// </summary>
        private void radioButtonCompleteTest_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                //remove all next sheets from list
                while (Pages.Count > 2)
                {
                    Pages.RemoveAt(2);
                }
                // A new ReportPage is built on every check, and it takes this page's current title
                // and subtitle.
                ReportPage reportPage = new ReportPage(hipo);
                reportPage.changeHeader(Banner.Title, Banner.Subtitle);
                Pages.Add(reportPage);
                analysisTypeSelected = true;
                checkForNextButtonEnable();
            }
        }

        private void radioButtonSingleTest_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                //remove all next sheets from list
                while (Pages.Count > 2)
                {
                    Pages.RemoveAt(2);
                }
                //add pages for hypothesis
                foreach (var page in hipo.HipoPages)
                {
                    Pages.Add(page);
                }                
                analysisTypeSelected = true;
                checkForNextButtonEnable();
            }
        }

        /// <summary>
        /// Guards Next even if the button state was bypassed: with either condition unmet a message
        /// is shown and the base call is skipped, so the wizard stays on this page.
        /// </summary>
        public override void OnWizardNext(WizardPageEventArgs e)
        {
            string dataLoadText = "Load data";
            string analyzeSelectText = "Select analysis type";
            StringBuilder sb = new StringBuilder();
            if (!dataLoaded || !analysisTypeSelected)
            {
                // Exactly one of the three branches matches here, because the enclosing test
                // already ruled out the case where both flags are set. The message is therefore a
                // single line.
                if (!dataLoaded && !analysisTypeSelected)
                {
                    sb.AppendLine(dataLoadText + " and " + analyzeSelectText.ToLower() + " first.");
                }
                else if (dataLoaded && !analysisTypeSelected)
                {
                    sb.AppendLine(analyzeSelectText + " first.");
                }
                else if (!dataLoaded && analysisTypeSelected)
                {
                    sb.AppendLine(dataLoadText + " first.");
                }
                MessageBox.Show(sb.ToString(), "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Returning without calling the base method is what keeps the wizard on this page.
                return;
            }
            else
            {                 
                base.OnWizardNext(e);
            }
        }

        /// <summary>
        /// The three filter boxes write straight into the framework settings; they take effect on
        /// the next analysis, not on the data already loaded.
        /// </summary>
        private void checkBoxOnlyCovered_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking a box writes false, so the filter turns off again; each box sets only its
            // own setting.
            hipo.Mtsf.UseOnlyCoveredMutants = (sender as CheckBox).Checked;
        }

        private void checkBoxValid_CheckedChanged(object sender, EventArgs e)
        {
            hipo.Mtsf.UseOnlyValidMutants = (sender as CheckBox).Checked;
        }

        private void checkBoxNonequivalent_CheckedChanged(object sender, EventArgs e)
        {
            hipo.Mtsf.UseOnlyNonequivalentMutants = (sender as CheckBox).Checked;
        }
    }
}
