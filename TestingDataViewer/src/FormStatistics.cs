using System;
using System.Windows.Forms;

namespace TestingDataViewer
{
    public partial class FormStatistics : Form
    {
        private Stats stats;

        public FormStatistics(Stats stats)
        {
            InitializeComponent();
            this.stats = stats;
            dataGridViewOverview.DataSource = stats.getOverviewBindinglist();
            fillDetails(null, null);
        }

        /// <summary>
        /// A checked box keeps the matching mutants, an unchecked one the others, an
        /// indeterminate one all of them.
        /// </summary>
        private static bool? filter(CheckBox checkBox)
        {
            if (checkBox.CheckState == CheckState.Indeterminate)
                return null;
            return checkBox.Checked;
        }

        private void fillDetails(object sender, EventArgs e)
        {
            dataGridViewDetails.DataSource = stats.getDetailsBindinglist(filter(checkBoxValid), filter(checkBoxCovered), filter(checkBoxNonequivalent));
        }
    }
}
