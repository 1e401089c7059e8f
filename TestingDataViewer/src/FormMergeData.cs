/*
 * Lets the user pick a .mut file and merge it through a MergeManager built from the given
 * MutationDataManager. The dialog closes with OK only when merge returns true.
 */
using System;
using System.Windows.Forms;

namespace TestingDataViewer
{
    public partial class FormMergeData : Form
    {
        public MergeManager mm;

        public FormMergeData(MutationDataManager man)
        {
            InitializeComponent();
            mm = new MergeManager(man);
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            if (openFileDialogMutFile.ShowDialog() == DialogResult.OK)
            {
                textBoxFile.Text = openFileDialogMutFile.FileName;
            }
        }

        private void buttonMerge_Click(object sender, EventArgs e)
        {
            // An exception from merge is handled like a false return: both reach the error box and
            // leave the dialog open.
            try
            {
                if (mm.merge(textBoxFile.Text))
                {
                    DialogResult = DialogResult.OK;
                    return;
                }
            }
            catch (Exception)
            {
            }
            MessageBox.Show("Error while file loading", "Merge files", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
