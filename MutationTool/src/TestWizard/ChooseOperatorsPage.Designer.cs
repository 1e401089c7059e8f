using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MutationTool.MutationManager;
using MutationTool.Operator;

namespace TestWizard
{
    //druga strona kreatora
    public class ChooseOperatorsPage : Wizard.UI.InternalWizardPage
    {
        private Label label3;
        private ComboBox mutansOmmitedComboBox;
        private GroupBox groupBox1;
        private Label label2;
        private Label label1;
        private CheckedListBox classOpers;
        private CheckedListBox standardOpers;
        private CheckBox checkBoxCustomOpsSelect;

        //uchwyt do klasy ? o mutacji
        private MutationTool.Hypothesis.H1.H1 hipo;
        internal MutationTool.Hypothesis.H1.H1 Hipo
        {
            get { return hipo; }
            set { hipo = value; }
        }

        private int prevMutantsToOmitSelected = 0;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        //konstruktor
        public ChooseOperatorsPage()
        {
            InitializeComponent();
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

        //inicjalizacja komponentow
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label3 = new System.Windows.Forms.Label();
            this.mutansOmmitedComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.classOpers = new System.Windows.Forms.CheckedListBox();
            this.standardOpers = new System.Windows.Forms.CheckedListBox();
            this.checkBoxCustomOpsSelect = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Banner
            // 
            this.Banner.Size = new System.Drawing.Size(486, 64);
            this.Banner.Subtitle = "Mutowanie selektywne (ang. selective mutation)";
            this.Banner.Title = "Hipoteza 1";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(315, 117);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(145, 26);
            this.label3.TabIndex = 11;
            this.label3.Text = "Most popular operators count\r\nommited in analysis";
            // 
            // mutansOmmitedComboBox
            // 
            this.mutansOmmitedComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mutansOmmitedComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.mutansOmmitedComboBox.FormattingEnabled = true;
            this.mutansOmmitedComboBox.Location = new System.Drawing.Point(318, 146);
            this.mutansOmmitedComboBox.Name = "mutansOmmitedComboBox";
            this.mutansOmmitedComboBox.Size = new System.Drawing.Size(121, 21);
            this.mutansOmmitedComboBox.TabIndex = 13;
            this.mutansOmmitedComboBox.SelectedIndexChanged += new System.EventHandler(this.mutansOmmitedComboBox_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.classOpers);
            this.groupBox1.Controls.Add(this.standardOpers);
            this.groupBox1.Location = new System.Drawing.Point(13, 70);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(296, 388);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Operators for analysis";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(172, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = "Object operators:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(102, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Structural operators:";
            // 
            // classOpers
            // 
            this.classOpers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.classOpers.FormattingEnabled = true;
            this.classOpers.Location = new System.Drawing.Point(175, 47);
            this.classOpers.Name = "classOpers";
            this.classOpers.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.classOpers.Size = new System.Drawing.Size(102, 334);
            this.classOpers.TabIndex = 13;
            this.classOpers.SelectedIndexChanged += new System.EventHandler(this.classOpers_SelectedIndexChanged);
            // 
            // standardOpers
            // 
            this.standardOpers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.standardOpers.Location = new System.Drawing.Point(23, 47);
            this.standardOpers.Name = "standardOpers";
            this.standardOpers.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.standardOpers.Size = new System.Drawing.Size(111, 334);
            this.standardOpers.TabIndex = 11;
            this.standardOpers.SelectedIndexChanged += new System.EventHandler(this.standardOpers_SelectedIndexChanged);
            // 
            // checkBoxCustomOpsSelect
            // 
            this.checkBoxCustomOpsSelect.AutoSize = true;
            this.checkBoxCustomOpsSelect.Location = new System.Drawing.Point(315, 208);
            this.checkBoxCustomOpsSelect.Name = "checkBoxCustomOpsSelect";
            this.checkBoxCustomOpsSelect.Size = new System.Drawing.Size(140, 17);
            this.checkBoxCustomOpsSelect.TabIndex = 15;
            this.checkBoxCustomOpsSelect.Text = "User operators selection";
            this.checkBoxCustomOpsSelect.UseVisualStyleBackColor = true;
            this.checkBoxCustomOpsSelect.CheckedChanged += new System.EventHandler(this.checkBoxCustomOpsSelect_CheckedChanged);
            // 
            // ChooseOperatorsPage
            // 
            this.Controls.Add(this.checkBoxCustomOpsSelect);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.mutansOmmitedComboBox);
            this.Controls.Add(this.label3);
            this.Name = "ChooseOperatorsPage";
            this.Size = new System.Drawing.Size(486, 486);
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.MiddlePage_SetActive);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.mutansOmmitedComboBox, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.checkBoxCustomOpsSelect, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        //pokaznie strony w kreatorze
        private void MiddlePage_SetActive(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SetWizardButtons(Wizard.UI.WizardButtons.Next | Wizard.UI.WizardButtons.Back);
            standardOpers.Items.Clear();
            foreach (AbstractOperator op in MutationManager.Me.StandardOperators)
            {
                standardOpers.Items.Add(op.Name);
            }
            classOpers.Items.Clear();
            foreach (AbstractOperator op in MutationManager.Me.ObjectOperators)
            {
                classOpers.Items.Add(op.Name);
            }
            TestWizardSheetHipo1.Hipo.StandardOperators = MutationManager.Me.StandardOperators;
            TestWizardSheetHipo1.Hipo.ObjectOperators = MutationManager.Me.ObjectOperators;
            int opCount = classOpers.Items.Count + standardOpers.Items.Count;
            mutansOmmitedComboBox.Items.Clear();
            for (int i = 0; i <= opCount; i++)
                mutansOmmitedComboBox.Items.Add(i);
            mutansOmmitedComboBox.SelectedIndex = prevMutantsToOmitSelected;
        }

        //zaznacz wszystkie operatory klas
        private void clOpAll_Click(object sender, EventArgs e)
        {
            bool selectAll;
            if (classOpers.CheckedItems.Count > classOpers.Items.Count / 2) selectAll = false;
            else selectAll = true;
            for (int i = 0; i < classOpers.Items.Count; i++)
            {
                classOpers.SetItemChecked(i, selectAll);
                var op = MutationManager.Me.getClassOperatorByName(classOpers.Items[i].ToString());
                hipo.addOperator(op);
            }
        }

        //zaznacz wszystkie operatory struktury
        private void stOpAll_Click(object sender, EventArgs e)
        {
            bool selectAll;
            if (standardOpers.CheckedItems.Count > standardOpers.Items.Count / 2) selectAll = false;
            else selectAll = true;
            for (int i = 0; i < standardOpers.Items.Count; i++)
            {
                standardOpers.SetItemChecked(i, selectAll);
                var op = MutationManager.Me.getStandardOperatorByName(standardOpers.Items[i].ToString());
                hipo.addOperator(op);
            }
        }

        //zmiana liczby mutantow ignorowanych 
        private void mutansOmmitedComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if( ! TestWizardSheetHipo1.Hipo.FreeMutantsSelectionMode ){

            TestWizardSheetHipo1.Hipo.MutantsToOmited = Convert.ToInt32(mutansOmmitedComboBox.SelectedItem);
            prevMutantsToOmitSelected = Convert.ToInt32(mutansOmmitedComboBox.SelectedItem);
            List<String> selectedOps = TestWizardSheetHipo1.Hipo.ToAnalyseOperators;
            for (int i = 0; i < standardOpers.Items.Count; i++)
            {
                if (selectedOps.Contains(standardOpers.Items[i].ToString()))
                    standardOpers.SetItemChecked(i, true);
                else
                    standardOpers.SetItemChecked(i, false);
            }
            for (int i = 0; i < classOpers.Items.Count; i++)
            {
                if (selectedOps.Contains(classOpers.Items[i].ToString()))
                    classOpers.SetItemChecked(i, true);
                else
                    classOpers.SetItemChecked(i, false);
            }
            }
        }

        internal void changeHeader(string title, string subtitle)
        {
            Banner.Subtitle = subtitle;
            Banner.Title = title;
        }

        private void checkBoxCustomOpsSelect_CheckedChanged(object sender, EventArgs e)
        {
            bool customSelection = (sender as CheckBox).Checked;
            TestWizardSheetHipo1.Hipo.FreeMutantsSelectionMode = customSelection;
            mutansOmmitedComboBox.Enabled = ! customSelection;
            if (customSelection)
            {
                standardOpers.SelectionMode = SelectionMode.One;
                classOpers.SelectionMode = SelectionMode.One;
            }
            else
            {
                standardOpers.SelectionMode = SelectionMode.None;
                classOpers.SelectionMode = SelectionMode.None;
            }
            markAllItems(false);
            mutansOmmitedComboBox.SelectedIndex = 0;
            // Also when the index already was 0: leaving the custom choice checks the operators
            // kept with none omitted and stores that count.
            mutansOmmitedComboBox_SelectedIndexChanged(mutansOmmitedComboBox, EventArgs.Empty);
        }

        private void markAllItems(bool check)
        {
            for (int i = 0; i < standardOpers.Items.Count; i++)
            {
                standardOpers.SetItemChecked(i, check);
            }
            for (int i = 0; i < classOpers.Items.Count; i++)
            {
                classOpers.SetItemChecked(i, check);
            }
            
        }

        private void classOpers_SelectedIndexChanged(object sender, EventArgs e)
        {
            TestWizardSheetHipo1.Hipo.updateActiveoperatorsForFreeMode(standardOpers.CheckedItems, (sender as CheckedListBox).CheckedItems);
        }

        private void standardOpers_SelectedIndexChanged(object sender, EventArgs e)
        {
            TestWizardSheetHipo1.Hipo.updateActiveoperatorsForFreeMode(classOpers.CheckedItems, (sender as CheckedListBox).CheckedItems);
        }
    }
}
