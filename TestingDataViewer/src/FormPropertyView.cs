/*
 * Lists the public non-indexed properties and public fields of one mutant by reflection, and lets
 * the user edit its equivalent, covered and alive flags. OK writes the flags back and marks the
 * data manager as saveable only when at least one flag changed.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using MutationTool.MutationManager;

namespace TestingDataViewer
{
    public partial class FormPropertyView : Form
    {
        private DiagnosticMutant dm;
        private MutationDataManager man;

        public FormPropertyView(DiagnosticMutant dm, MutationDataManager man)
        {
            InitializeComponent();
            this.dm = dm;
            this.man = man;
            Text = "Properties of " + dm;
            foreach (PropertyInfo p in dm.GetType().GetProperties())
            {
                // Indexed properties are skipped because GetValue with null index arguments would
                // throw for them.
                if (p.GetIndexParameters().Length == 0)
                    listViewProperties.Items.Add(new ListViewItem(new[] { p.Name, Convert.ToString(p.GetValue(dm, null)) }));
            }
            foreach (FieldInfo f in dm.GetType().GetFields())
            {
                listViewProperties.Items.Add(new ListViewItem(new[] { f.Name, Convert.ToString(f.GetValue(dm)) }));
            }
            checkBoxEquivalent.Checked = dm.IsEquivalent;
            checkBoxCovered.Checked = dm.IsCovered;
            checkBoxAlive.Checked = dm.IsAlive;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Comparing first leaves CanSave untouched when OK is pressed without any change.
            if (dm.IsEquivalent != checkBoxEquivalent.Checked || dm.IsCovered != checkBoxCovered.Checked || dm.IsAlive != checkBoxAlive.Checked)
            {
                dm.IsEquivalent = checkBoxEquivalent.Checked;
                dm.IsCovered = checkBoxCovered.Checked;
                dm.IsAlive = checkBoxAlive.Checked;
                man.CanSave = true;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
