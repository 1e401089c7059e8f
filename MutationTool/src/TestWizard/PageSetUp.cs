/*
 * Wizard page that generates analysis data and saves it to a .mut file. It first checks the
 * testing-tool path, then runs createAnalisysData on a background worker that reports progress to
 * the bar and labels; afterwards the user can save the result or open a saved file in an external
 * viewer. All data lives in the static TestWizardSheetPrepareData.tdp, which this page shares with
 * the other wizard pages. Choosing "only selected mutants" loads mutant names on a second worker
 * into a FormMutantsSelector and records the choice in tdp's flags and dictionaries; "all mutants"
 * clears those flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MutationTool.MutationManager;
using MutationTool.MutationManager.Visualisation.TestingDataPreparerVisualisation;
using svnLib.Repository;
using System.IO;
using System.Linq;


namespace TestWizard {
    public partial class PageSetUp : Wizard.UI.InternalWizardPage {
        /// <summary>
        /// A new selector is created on each selection. The get-mutants completion handler fills
        /// whichever instance this field holds when it runs.
        /// </summary>
        private FormMutantsSelector mutantsSelector;

        public PageSetUp()
            : base() {
            InitializeComponent();
        }

        /// <summary>
        /// Runs each time the page is shown. Save stays disabled because no generated result exists
        /// yet; enabledButtons(true) also disables Cancel.
        /// </summary>
        private void MiddlePage_SetActive(object sender, CancelEventArgs e) {
            SetWizardButtons(Wizard.UI.WizardButtons.Back | Wizard.UI.WizardButtons.Finish);
            enabledButtons(true);
            buttonSaveData.Enabled = false;
        }



        /// <summary>
        /// Does nothing further if the tool-path check fails, and ignores clicks while a generation
        /// is already running.
        /// </summary>
        private void buttonProcessMutants_Click(object sender, EventArgs e)
        {
            if (!TestWizardSheetPrepareData.tdp.checkPathForTestingTool())
            {                
              MessageBox.Show(
              "Incorrect testing tool path!\nCheck application settings.",
              "Testing Tool Path",
              MessageBoxButtons.OK,
              MessageBoxIcon.Error);
                return;
            }
            if (!backgroundWorkerProcessMutants.IsBusy)
            {
                // Everything except Cancel is disabled for the duration of the run.
                enabledButtons(false);
                TestWizardSheetPrepareData.tdp.clearResult();
                backgroundWorkerProcessMutants.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs off the UI thread. Exceptions are caught and handed over as e.Result, not e.Error,
        /// so the completion handler reports them through its first branch.
        /// </summary>
        private void backgroundWorkerProcessMutants_DoWork(object sender, DoWorkEventArgs e) {
            try
            {
                BackgroundWorker worker = sender as BackgroundWorker;                
                // Cancellation only works if this call polls the worker's CancellationPending and
                // returns early.
                TestWizardSheetPrepareData.tdp.createAnalisysData(worker);
                // Checked only after the call returns, so a cancel request made during the run
                // marks it cancelled even if the work finished.
                if (worker.CancellationPending)
                {                    
                    e.Cancel = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }
        }

        /// <summary>
        /// Runs on the UI thread. Each report must carry a percentage within the bar's range (0 to
        /// 100 by default) and a non-null user state, which is shown as the step description.
        /// </summary>
        private void backgroundWorkerProcessMutants_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            progressBarMutantProcess.Value = e.ProgressPercentage;
            labelProgress.Text = e.ProgressPercentage.ToString() + "%";
            labelProgressDesc.Text = e.UserState.ToString();
        }

        /// <summary>
        /// Save is re-enabled after cancellation, after an escaped error, and after success, but
        /// stays disabled after a caught exception.
        /// </summary>
        private void backgroundWorkerProcessMutants_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            
            // Reading e.Result on a cancelled run throws, so the && tests Cancelled first: a
            // cancelled run never reaches the Result check.
            if (!e.Cancelled && e.Result is Exception)
            {
                labelProgress.Text = "Error!";
                MessageBox.Show((e.Result as Exception).Message, "Testing error", MessageBoxButtons.OK, MessageBoxIcon.Error);                
                enabledButtons(true);
                buttonSaveData.Enabled = false;
            }
            else
            {
                if (e.Cancelled)
                {
                    labelProgress.Text = "Canceled!";
                    enabledButtons(true);
                }                
                else if (e.Error != null)
                {
                    labelProgress.Text = "Error: " + e.Error.Message;
                    enabledButtons(true);
                }
                else
                {
                    labelProgress.Text = "Done!";
                    enabledButtons(true);
                }
            }
            // Clears "Canceling..." or the last step text in every outcome.
            labelProgressDesc.Text = "";         
        }

        /// <summary>
        /// On success the result is cleared and Save is disabled until the next generation
        /// completes. On failure the result is kept, so the user can retry with another path.
        /// </summary>
        private void buttonSaveData_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                if (TestWizardSheetPrepareData.tdp.SaveData(saveFileDialog1.FileName))
                {
                    TestWizardSheetPrepareData.tdp.clearResult();
                    buttonSaveData.Enabled = false;
                    MessageBox.Show("Saving data completed succesfully.", "Saving data", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("Error while saving. Try again with another location.", "Saving data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Passes the chosen file path to TestWizardSheetHipo1.Hipo.Mtsf.LoadData; a dismissed
        /// dialog does nothing.
        /// </summary>
        private void buttonLoadData_Click(object sender, EventArgs e)
        {
            if (openFileDialogPreviewData.ShowDialog(this) == DialogResult.OK)
                TestWizardSheetHipo1.Hipo.Mtsf.LoadData(openFileDialogPreviewData.FileName);
        }

        /// <summary>
        /// Only requests a stop. The label stays at "Canceling..." until the completion handler
        /// replaces it.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            labelProgressDesc.Text = "Canceling...";
            backgroundWorkerProcessMutants.CancelAsync();
        }

        /// <summary>
        /// Failures to start the viewer are logged and shown as a warning, not rethrown.
        /// </summary>
        private void buttonPreview_Click(object sender, EventArgs e)
        {
            if (openFileDialogPreviewData.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    System.Diagnostics.Process viewerProcess = new System.Diagnostics.Process();
                    // The viewer is shipped beside the program, whatever the working directory.
                    System.Diagnostics.ProcessStartInfo viewerStartInfo = new System.Diagnostics.ProcessStartInfo(System.IO.Path.Combine(Application.StartupPath, "TestingDataViewer.exe"), "\"" + openFileDialogPreviewData.FileName + "\"");
                    viewerProcess.StartInfo = viewerStartInfo;
                    viewerProcess.Start();
                }
                catch (Exception ex)
                {
                    Utilities.LogException(ex);
                    MessageBox.Show("Error while DataViewer launching", "DataViewer launching", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// CheckedChanged also fires on uncheck, so the handler acts only when checked. The load
        /// starts before ShowDialog, and its completion fills the list while the modal selector is
        /// open. If a previous load is still busy, no new one starts, and that earlier run fills
        /// this new selector because the handler reads the field at completion time.
        /// </summary>
        private void radioButtonSelectedMutants_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                if (TestWizardSheetPrepareData.tdp.StorageType == MutationTool.Hypothesis.StorageType.SVN)
                {
                    Dictionary<string, int> mutants = new Dictionary<string, int>();

                    mutantsSelector = new FormMutantsSelector();
                    if (!backgroundWorkerGetMutants.IsBusy)
                    {
                        backgroundWorkerGetMutants.RunWorkerAsync(mutants);
                    }

                    if (mutantsSelector.ShowDialog() == DialogResult.OK)
                    {
                        TestWizardSheetPrepareData.tdp.HasSelectedMutantsSVN = true;
                        TestWizardSheetPrepareData.tdp.HasSelectedMutantsLocal = false;
                        // Only one storage's selection stays active; the other is reset to an
                        // empty dictionary.
                        TestWizardSheetPrepareData.tdp.SelectedMutantsSVN = mutantsSelector.SelectedMutsDictSVN;
                        TestWizardSheetPrepareData.tdp.SelectedMutantsLocal = new Dictionary<string, string>();
                    }
                    else
                    {
                        (sender as RadioButton).Checked = false;
                        // Unchecking the sender re-enters this handler with Checked false, which
                        // does nothing. Checking "all mutants" runs its own handler, which clears
                        // both flags as well.
                        radioButtonAllMutants.Checked = true;
                        TestWizardSheetPrepareData.tdp.HasSelectedMutantsSVN = false;
                        TestWizardSheetPrepareData.tdp.HasSelectedMutantsLocal = false;
                    }
                }
                else
                {
                    Dictionary<string, string> mutants = new Dictionary<string, string>();
                    mutantsSelector = new FormMutantsSelector();
                    if (!backgroundWorkerGetMutants.IsBusy)
                    {
                        backgroundWorkerGetMutants.RunWorkerAsync(mutants);
                    }

                    if (mutantsSelector.ShowDialog() == DialogResult.OK)
                    {
                        TestWizardSheetPrepareData.tdp.HasSelectedMutantsSVN = false;
                        TestWizardSheetPrepareData.tdp.HasSelectedMutantsLocal = true;
                        TestWizardSheetPrepareData.tdp.SelectedMutantsLocal = mutantsSelector.SelectedMutsDictLocal;
                        TestWizardSheetPrepareData.tdp.SelectedMutantsSVN = new Dictionary<string, int>();
                    }
                    else
                    {
                        (sender as RadioButton).Checked = false;
                        radioButtonAllMutants.Checked = true;
                        TestWizardSheetPrepareData.tdp.HasSelectedMutantsSVN = false;
                        TestWizardSheetPrepareData.tdp.HasSelectedMutantsLocal = false;
                    }
                }
            }
        }

        /// <summary>
        /// Orders by length first, then by CompareTo. For example, X_AOR_2 and X_ROR_1 (7
        /// characters) come before X_AOR_10 (8 characters), so numeric suffixes of equal prefixes
        /// sort numerically. Inside this class the name hides System.StringComparer.
        /// </summary>
        private class StringComparer : System.Collections.Generic.Comparer<string>
        {
            public override int Compare(string x, string y)
            {
                if (x.Length < y.Length)
                    return -1;
                else if (x.Length > y.Length)
                    return 1;
                else
                    return x.CompareTo(y);
            }
        }

        /// <summary>
        /// Runs off the UI thread. The SVN branch discards the passed dictionary and returns the
        /// repository's name-to-revision map. The local branch scans only the immediate
        /// subdirectories of MutantsDirectory.
        /// </summary>
        private void backgroundWorkerGetMutants_DoWork(object sender, DoWorkEventArgs e)
        {
            if (TestWizardSheetPrepareData.tdp.StorageType == MutationTool.Hypothesis.StorageType.SVN)
            {
                Dictionary<string, int> mutants = e.Argument as Dictionary<string, int>;
                mutants = RepositoryManager.instance().getMutantsNameVsRev(TestWizardSheetPrepareData.tdp.SvnServerLocation, 1);
                e.Result = mutants;
            }
            else
            {
                Dictionary<string, string> mutants = e.Argument as Dictionary<string, string>;
                string[] dirs = Directory.GetDirectories(TestWizardSheetPrepareData.tdp.MutantsDirectory);
                foreach (string dir in dirs)
                {
                    //szukanie regexpami dir na podstawie nazwy mutanta
                    string pattern = @"(?<MutName>[^\\/]*_[A-Z]{3}_?[0-9]+)$";
                    Regex regex = new Regex(pattern);
                    Match m = regex.Match(dir);
                    // Subdirectories whose names do not fit the pattern are skipped.
                    if (m.Success)
                    {
                        mutants.Add(m.Groups["MutName"].Value, dir);
                    }
                }

                // Sorting with the comparer gives X_AOR_2, X_ROR_1, X_AOR_10. The result is a new
                // dictionary, not the one passed in.
                mutants = mutants.OrderBy(pair => pair.Key, new StringComparer())
                                 .ToDictionary(pair => pair.Key, pair => pair.Value);
                e.Result = mutants;
            }
        }

        /// <summary>
        /// Runs on the UI thread. When the load failed, e.Result is not read and the selector stays
        /// empty. The storage type selects which fillListViewWithMutants overload receives the
        /// result.
        /// </summary>
        private void backgroundWorkerGetMutants_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            if (mutantsSelector != null && e.Error == null)
            {
                if (TestWizardSheetPrepareData.tdp.StorageType == MutationTool.Hypothesis.StorageType.SVN)
                    mutantsSelector.fillListViewWithMutants(e.Result as Dictionary<string, int>);
                else
                    mutantsSelector.fillListViewWithMutants(e.Result as Dictionary<string, string>);
            }

        }

        /// <summary>
        /// Acts only on becoming checked, and turns off both selection flags so all mutants are
        /// processed.
        /// </summary>
        private void radioButtonAllMutants_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                TestWizardSheetPrepareData.tdp.HasSelectedMutantsSVN = false;
                TestWizardSheetPrepareData.tdp.HasSelectedMutantsLocal = false;
            }
        }
    }
}
