/*
 * A wizard page that builds a complete Excel report from a Hypothesis on a BackgroundWorker and
 * then offers to save it. When the page becomes active, it copies the current operator sets from
 * MutationManager.Me into the hypothesis. Generate shows the progress controls and starts the
 * worker. DoWork hands the worker to GenerateCompleteReport so that report can send progress and
 * see cancel requests. ProgressChanged drives the bar and labels, and RunWorkerCompleted saves on
 * success, always disposes the report's Excel file, and resets the controls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Wizard.UI;
using MutationTool.Hypothesis;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Drawing;

namespace TestWizard
{
    public class ReportPage : Wizard.UI.InternalWizardPage
    {
        private Button button1;
        private Button buttonGenerateReport;
        private Label label3;
        private System.ComponentModel.BackgroundWorker backgroundWorkerReportGenerating;
        private ProgressBar progressBarReportGenerating;
        private Label labelProgress;
        private Button buttonCancelReportGenerating;
        private Label labelInfo;
        /// <summary>
        /// Supplied by the constructor and shared by every handler; the report object it holds is
        /// what gets saved and disposed.
        /// </summary>
        private MutationTool.Hypothesis.Hypothesis hipo;
        private System.ComponentModel.IContainer components = null;

        public ReportPage(MutationTool.Hypothesis.Hypothesis hypothesis)
        {
            hipo = hypothesis;
            InitializeComponent();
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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.buttonGenerateReport = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.backgroundWorkerReportGenerating = new System.ComponentModel.BackgroundWorker();
            this.progressBarReportGenerating = new System.Windows.Forms.ProgressBar();
            this.labelProgress = new System.Windows.Forms.Label();
            this.buttonCancelReportGenerating = new System.Windows.Forms.Button();
            this.labelInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Banner
            // 
            this.Banner.Size = new System.Drawing.Size(486, 64);
            this.Banner.Subtitle = "Mutowanie selektywne (ang. selective mutation)";
            this.Banner.Title = "Hipoteza 1";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(-15, -15);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // buttonGenerateReport
            // 
            this.buttonGenerateReport.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonGenerateReport.Location = new System.Drawing.Point(185, 137);
            this.buttonGenerateReport.Name = "buttonGenerateReport";
            this.buttonGenerateReport.Size = new System.Drawing.Size(128, 37);
            this.buttonGenerateReport.TabIndex = 5;
            this.buttonGenerateReport.Text = "Generate";
            this.buttonGenerateReport.UseVisualStyleBackColor = true;
            this.buttonGenerateReport.Click += new System.EventHandler(this.buttonGenerateReport_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(23, 83);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(235, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "Here you can generate report for overall analysis";
            // 
            // backgroundWorkerReportGenerating
            // 
            this.backgroundWorkerReportGenerating.WorkerReportsProgress = true;
            this.backgroundWorkerReportGenerating.WorkerSupportsCancellation = true;
            this.backgroundWorkerReportGenerating.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerReportGenerating_DoWork);
            this.backgroundWorkerReportGenerating.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerReportGenerating_ProgressChanged);
            this.backgroundWorkerReportGenerating.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerReportGenerating_RunWorkerCompleted);
            // 
            // progressBarReportGenerating
            // 
            this.progressBarReportGenerating.Location = new System.Drawing.Point(22, 279);
            this.progressBarReportGenerating.Name = "progressBarReportGenerating";
            this.progressBarReportGenerating.Size = new System.Drawing.Size(438, 23);
            this.progressBarReportGenerating.TabIndex = 11;
            this.progressBarReportGenerating.Visible = false;
            // 
            // labelProgress
            // 
            this.labelProgress.AutoSize = true;
            this.labelProgress.Font = new System.Drawing.Font("Microsoft Sans Serif", 18.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelProgress.Location = new System.Drawing.Point(219, 236);
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Size = new System.Drawing.Size(49, 29);
            this.labelProgress.TabIndex = 12;
            this.labelProgress.Text = "0%";
            this.labelProgress.Visible = false;
            // 
            // buttonCancelReportGenerating
            // 
            this.buttonCancelReportGenerating.Location = new System.Drawing.Point(385, 308);
            this.buttonCancelReportGenerating.Name = "buttonCancelReportGenerating";
            this.buttonCancelReportGenerating.Size = new System.Drawing.Size(75, 23);
            this.buttonCancelReportGenerating.TabIndex = 13;
            this.buttonCancelReportGenerating.Text = "Cancel";
            this.buttonCancelReportGenerating.UseVisualStyleBackColor = true;
            this.buttonCancelReportGenerating.Visible = false;
            this.buttonCancelReportGenerating.Click += new System.EventHandler(this.buttonCancelReportGenerating_Click);
            // 
            // labelInfo
            // 
            this.labelInfo.AutoSize = true;
            this.labelInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelInfo.Location = new System.Drawing.Point(22, 317);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(0, 20);
            this.labelInfo.TabIndex = 14;
            // 
            // ReportPage
            // 
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.buttonCancelReportGenerating);
            this.Controls.Add(this.labelProgress);
            this.Controls.Add(this.progressBarReportGenerating);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.buttonGenerateReport);
            this.Controls.Add(this.button1);
            this.Name = "ReportPage";
            this.Size = new System.Drawing.Size(486, 486);
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.MiddlePage_SetActive);
            this.Controls.SetChildIndex(this.button1, 0);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.Controls.SetChildIndex(this.buttonGenerateReport, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.progressBarReportGenerating, 0);
            this.Controls.SetChildIndex(this.labelProgress, 0);
            this.Controls.SetChildIndex(this.buttonCancelReportGenerating, 0);
            this.Controls.SetChildIndex(this.labelInfo, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Runs each time the page is shown, so operator choices made on earlier pages are copied
        /// into the hypothesis before any report is generated.
        /// </summary>
        private void MiddlePage_SetActive(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SetWizardButtons(WizardButtons.Back | WizardButtons.Finish);

            hipo.StandardOperators = MutationTool.MutationManager.MutationManager.Me.StandardOperators;
            hipo.ObjectOperators = MutationTool.MutationManager.MutationManager.Me.ObjectOperators;
        }

        private void buttonGenerateReport_Click(object sender, EventArgs e)
        {
            // The IsBusy guard and disabling the button both prevent a second concurrent run.
            if(!backgroundWorkerReportGenerating.IsBusy) 
            {
                buttonGenerateReport.Enabled = false;
                labelProgress.Visible = true;
                progressBarReportGenerating.Visible = true;
                buttonCancelReportGenerating.Visible = true;
                backgroundWorkerReportGenerating.RunWorkerAsync();
            }
        }

        private void buttonPreview_Click(object sender, EventArgs e)
        {
            // CodeBase is a URI, turned into a plain local path. The report file name is appended
            // directly, so it has to begin with a separator.
            Process.Start(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath) + hipo.ReportFileName);
        }

        private void backgroundWorkerReportGenerating_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            System.ComponentModel.BackgroundWorker worker = sender as System.ComponentModel.BackgroundWorker;
            // Resets the bar and the percent label to 0 at the start of each run.
            worker.ReportProgress(0);

            
            // A false result is treated as cancelled only if a cancel was requested; any other
            // false result is shown as an error. These message boxes open from the worker thread,
            // not the UI thread. The result tells the completed handler whether to save.
            e.Result = hipo.GenerateCompleteReport(worker);
            if(!(bool)e.Result)
                if(worker.CancellationPending)
                    MessageBox.Show("Report generating cancelled!", "Information",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show("Error while excel report generating", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Runs on the UI thread after DoWork ends, whether it succeeded, was cancelled or threw.
        /// </summary>
        private void backgroundWorkerReportGenerating_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {

                // The save dialog opens only after a complete report.
                if (e.Error == null && (bool)e.Result)
                {
                    // The dialog result is not checked; an empty FileName is what marks a
                    // dismissed dialog.
                    SaveFileDialog saveWindow = new SaveFileDialog();
                    saveWindow.Filter = "Excel file|*.xlsx";
                    saveWindow.Title = "Save an Excel File";
                    saveWindow.ShowDialog();

                    if (saveWindow.FileName != "")
                    {
                        hipo.Report.SaveAs(saveWindow.FileName);
                        MessageBox.Show("Excel report generated successfully", "Report generating",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }
            }
            catch (Exception ex)
            {
                // A failing SaveAs is logged to the event log and reported, not rethrown.
                MutationTool.MutationManager.Utilities.LogException(ex);
                MessageBox.Show("Error while report saving", "Report saving",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Disposal happens on every path: saved, dialog dismissed, cancelled, failed, or
                // after an exception.
                hipo.Report.disposeExcelFile();
            }

            // The controls are reset after the finally block, so the page is ready for another
            // run.
            buttonGenerateReport.Enabled = true;
            buttonGenerateReport.Visible = true;
            labelProgress.Visible = false;
            buttonCancelReportGenerating.Visible = false;
            progressBarReportGenerating.Visible = false;
            labelInfo.Text = "";
        }

        private void backgroundWorkerReportGenerating_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {

            // Only non-empty status text replaces the info label. For example, ReportProgress(40,
            // "Sheet") sets the bar to 40, the label to "40%" and the info to "Sheet".
            if (e.UserState != null && (e.UserState.ToString() != ""))
            {
                labelInfo.Text = e.UserState.ToString();
            }
            // ProgressBar throws if the value is outside its Minimum..Maximum range, which
            // defaults to 0..100.
            progressBarReportGenerating.Value = e.ProgressPercentage;
            labelProgress.Text = e.ProgressPercentage.ToString() + "%";
            if (e.ProgressPercentage == 100)
            {
                // Reaching 100 clears any status text.
                labelInfo.Text = "";
            }

        }

        /// <summary>
        /// Lets other code retitle the banner, which starts as "Hipoteza 1".
        /// </summary>
        internal void changeHeader(string title, string subtitle)
        {
            Banner.Subtitle = subtitle;
            Banner.Title = title;
        }

        private void buttonCancelReportGenerating_Click(object sender, System.EventArgs e)
        {
            if (backgroundWorkerReportGenerating.IsBusy)
            {
                // CancelAsync only sets CancellationPending; the run stops only when
                // GenerateCompleteReport checks it.
                backgroundWorkerReportGenerating.CancelAsync();
            }
        }
    }
}
