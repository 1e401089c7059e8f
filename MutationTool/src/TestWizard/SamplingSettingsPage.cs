/*
 * Lets a sampling method and a percentage be picked, draws a sample of mutants with them and lists
 * it. Each change of a control writes its value to hipo at once and marks the sample stale through
 * the sampled flag. Sample writes both values again, calls randMutants, empties the minimal test
 * sets found before and fills the list from hipo.RandDict. Next depends on sampled and on a
 * non-empty RandDict.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Wizard.UI;
using MutationTool.MutationManager;

namespace TestWizard
{
    /// <summary>
    /// Mutation sampling settings: the sampling method and the share of mutants drawn. Sample
    /// draws the mutants; Next is enabled once a non-empty sample matches the settings shown.
    /// </summary>
    public class SamplingSettingsPage : Wizard.UI.InternalWizardPage
    {
        private GroupBox groupBoxSettings;
        private Label label1;
        private ComboBox comboBoxRandomType;
        private Label label2;
        private NumericUpDown numericUpDownPercentage;
        private Button buttonSample;
        private Label labelSampled;
        private ListBox listBoxSampledMutants;
        private MutationTool.Hypothesis.H2.H2 hipo;
        /// <summary>
        /// True only between a Sample click and the next change of either setting; it starts false,
        /// so a fresh page keeps Next off.
        /// </summary>
        private bool sampled = false;
        private System.ComponentModel.IContainer components = null;

        public SamplingSettingsPage(MutationTool.Hypothesis.H2.H2 hypothesis)
        {
            hipo = hypothesis;
            InitializeComponent();
            foreach (string randomType in hipo.randomTypeList)
            {
                comboBoxRandomType.Items.Add(randomType);
            }
            // Setting the selection raises SelectedIndexChanged, which writes the same string back
            // to hipo and leaves sampled false.
            comboBoxRandomType.SelectedItem = hipo.RandomTypeString;
            // A stored share of 0 or less shows 10, because the control's minimum is 1;
            // ValueChanged then writes that 10 back to hipo.RandPercentageValue.
            numericUpDownPercentage.Value = hipo.RandPercentageValue > 0 ? hipo.RandPercentageValue : 10;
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
            this.groupBoxSettings = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxRandomType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDownPercentage = new System.Windows.Forms.NumericUpDown();
            this.buttonSample = new System.Windows.Forms.Button();
            this.labelSampled = new System.Windows.Forms.Label();
            this.listBoxSampledMutants = new System.Windows.Forms.ListBox();
            this.groupBoxSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPercentage)).BeginInit();
            this.SuspendLayout();
            // 
            // Banner
            // 
            this.Banner.Size = new System.Drawing.Size(486, 64);
            this.Banner.Subtitle = "Mutation sampling";
            this.Banner.Title = "Sampling settings";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Sampling method:";
            // 
            // comboBoxRandomType
            // 
            this.comboBoxRandomType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRandomType.FormattingEnabled = true;
            this.comboBoxRandomType.Location = new System.Drawing.Point(160, 27);
            this.comboBoxRandomType.Name = "comboBoxRandomType";
            this.comboBoxRandomType.Size = new System.Drawing.Size(150, 21);
            this.comboBoxRandomType.TabIndex = 1;
            this.comboBoxRandomType.SelectedIndexChanged += new System.EventHandler(this.comboBoxRandomType_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(17, 66);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(108, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Sampled mutants (%):";
            // 
            // numericUpDownPercentage
            // 
            this.numericUpDownPercentage.Location = new System.Drawing.Point(160, 64);
            this.numericUpDownPercentage.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownPercentage.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.numericUpDownPercentage.Name = "numericUpDownPercentage";
            this.numericUpDownPercentage.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownPercentage.TabIndex = 3;
            this.numericUpDownPercentage.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.numericUpDownPercentage.ValueChanged += new System.EventHandler(this.numericUpDownPercentage_ValueChanged);
            // 
            // buttonSample
            // 
            this.buttonSample.Location = new System.Drawing.Point(340, 62);
            this.buttonSample.Name = "buttonSample";
            this.buttonSample.Size = new System.Drawing.Size(90, 23);
            this.buttonSample.TabIndex = 4;
            this.buttonSample.Text = "Sample";
            this.buttonSample.UseVisualStyleBackColor = true;
            this.buttonSample.Click += new System.EventHandler(this.buttonSample_Click);
            // 
            // groupBoxSettings
            // 
            this.groupBoxSettings.Controls.Add(this.label1);
            this.groupBoxSettings.Controls.Add(this.comboBoxRandomType);
            this.groupBoxSettings.Controls.Add(this.label2);
            this.groupBoxSettings.Controls.Add(this.numericUpDownPercentage);
            this.groupBoxSettings.Controls.Add(this.buttonSample);
            this.groupBoxSettings.Location = new System.Drawing.Point(20, 80);
            this.groupBoxSettings.Name = "groupBoxSettings";
            this.groupBoxSettings.Size = new System.Drawing.Size(450, 105);
            this.groupBoxSettings.TabIndex = 5;
            this.groupBoxSettings.TabStop = false;
            this.groupBoxSettings.Text = "Sampling settings";
            // 
            // labelSampled
            // 
            this.labelSampled.AutoSize = true;
            this.labelSampled.Location = new System.Drawing.Point(20, 200);
            this.labelSampled.Name = "labelSampled";
            this.labelSampled.Size = new System.Drawing.Size(118, 13);
            this.labelSampled.TabIndex = 6;
            this.labelSampled.Text = "Sampled mutants: none";
            // 
            // listBoxSampledMutants
            // 
            this.listBoxSampledMutants.FormattingEnabled = true;
            this.listBoxSampledMutants.Location = new System.Drawing.Point(20, 220);
            this.listBoxSampledMutants.Name = "listBoxSampledMutants";
            this.listBoxSampledMutants.Size = new System.Drawing.Size(450, 238);
            this.listBoxSampledMutants.TabIndex = 7;
            // 
            // SamplingSettingsPage
            // 
            this.Controls.Add(this.listBoxSampledMutants);
            this.Controls.Add(this.labelSampled);
            this.Controls.Add(this.groupBoxSettings);
            this.Name = "SamplingSettingsPage";
            this.Size = new System.Drawing.Size(486, 486);
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.MiddlePage_SetActive);
            this.Controls.SetChildIndex(this.groupBoxSettings, 0);
            this.Controls.SetChildIndex(this.labelSampled, 0);
            this.Controls.SetChildIndex(this.listBoxSampledMutants, 0);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.groupBoxSettings.ResumeLayout(false);
            this.groupBoxSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPercentage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void MiddlePage_SetActive(object sender, CancelEventArgs e)
        {
            checkForNextButtonEnable();
        }

        private void checkForNextButtonEnable()
        {
            // A sample that came out empty keeps Next off even right after Sample.
            if (sampled && hipo.RandDict.Count > 0)
                SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
            else
                SetWizardButtons(WizardButtons.Back);
        }

        /// <summary>
        /// A changed setting makes the drawn sample stale until Sample is pressed again.
        /// </summary>
        private void comboBoxRandomType_SelectedIndexChanged(object sender, EventArgs e)
        {
            hipo.RandomTypeString = comboBoxRandomType.Text;
            sampled = false;
            checkForNextButtonEnable();
        }

        private void numericUpDownPercentage_ValueChanged(object sender, EventArgs e)
        {
            hipo.RandPercentageValue = (int)numericUpDownPercentage.Value;
            sampled = false;
            checkForNextButtonEnable();
        }

        private void buttonSample_Click(object sender, EventArgs e)
        {
            // The settings shown are taken again: an overall report run meanwhile changes both.
            hipo.RandomTypeString = comboBoxRandomType.Text;
            hipo.RandPercentageValue = (int)numericUpDownPercentage.Value;
            // The list and the count below are read from hipo.RandDict after this call.
            hipo.randMutants();
            // Minimal test sets found for an earlier sample no longer apply.
            hipo.GetPrevGeneratedMinTestSet().Clear();

            listBoxSampledMutants.Items.Clear();
            foreach (DiagnosticMutant mutant in hipo.RandDict.Keys)
            {
                listBoxSampledMutants.Items.Add(mutant.ToString());
            }
            // The first entry of TotalDict is the original project, not a mutant.
            labelSampled.Text = "Sampled mutants: " + hipo.RandDict.Count + " of " + (hipo.Mtsf.TotalDict.Count - 1);
            sampled = true;
            checkForNextButtonEnable();
        }
    }
}
