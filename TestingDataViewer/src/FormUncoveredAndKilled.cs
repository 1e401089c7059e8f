/*
 * Shows the given mutants in a list and opens a modal property view for the selected one with the
 * data manager passed in. The Properties button and a double-click on the list both lead there.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MutationTool.MutationManager;

namespace TestingDataViewer
{
    public partial class FormUncoveredAndKilled : Form
    {
        private MutationDataManager man;

        public FormUncoveredAndKilled(List<DiagnosticMutant> mutants, MutationDataManager man)
        {
            InitializeComponent();
            this.man = man;
            listBoxMutants.Items.AddRange(mutants.ToArray());
        }

        private void buttonProperties_Click(object sender, EventArgs e)
        {
            // SelectedItem is null when nothing is selected, so the handler then does nothing.
            DiagnosticMutant dm = listBoxMutants.SelectedItem as DiagnosticMutant;
            if (dm != null)
            {
                new FormPropertyView(dm, man).ShowDialog();
            }
        }
    }
}
