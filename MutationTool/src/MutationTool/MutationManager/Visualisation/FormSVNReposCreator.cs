/*
 * Lets the user choose a local folder or remote svn path, confirm or create that repository
 * through a RepositoryCreator, pick a folder holding a .sln file, and upload it on a background
 * worker. Each step unlocks the next: a successful load or create enables the project group, a
 * folder with a .sln enables Upload, and a successful upload enables OK. The handlers share the
 * repoCreator instance, which holds the path, repository type and project path they set, and the
 * projectUploaded flag passed from the worker to its completion handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MutationTool.MutationManager.Repository;
using System.IO;

namespace MutationTool.MutationManager.Visualisation
{
    public partial class FormSVNReposCreator : Form
    {
        /// <summary>
        /// Created in the constructor before any handler can run; every check, create and upload
        /// reads the settings the handlers stored on it.
        /// </summary>
        RepositoryCreator repoCreator;
        /// <summary>
        /// Written on the worker thread in DoWork and read in RunWorkerCompleted only after the
        /// worker has finished.
        /// </summary>
        bool projectUploaded = false;

        /// <summary>
        /// Both branches create the creator, build the controls and check Local; they differ only
        /// in copying a non-empty svn.exe path. Setting Checked fires
        /// radioButtonLocalRepo_CheckedChanged, which writes to repoCreator, so the creator must
        /// exist first.
        /// </summary>
        public FormSVNReposCreator()
        {
            // Check if MutationManager has correct path to svn.exe
            if (MutationManager.Me.SVNExecFilePath != null && MutationManager.Me.SVNExecFilePath != "")
            {
                repoCreator = new RepositoryCreator();
                repoCreator.SvnExecFilePath = MutationManager.Me.SVNExecFilePath;
                InitializeComponent();
                radioButtonLocalRepo.Checked = true;
            }
            else
            {
                repoCreator = new RepositoryCreator();
                InitializeComponent();
                radioButtonLocalRepo.Checked = true;
            }

        }


        private void linkLabelSVNWWW_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The label's own text is started as a process, so the shell opens the address with
            // its default handler.
            System.Diagnostics.ProcessStartInfo Info = new System.Diagnostics.ProcessStartInfo((sender as LinkLabel).Text);
            System.Diagnostics.Process.Start(Info);
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            if (openFileDialogSVNLocation.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // This is a substring test, so any chosen file whose full path contains "svn.exe"
                // is accepted.
                if (openFileDialogSVNLocation.FileName.Contains("svn.exe"))
                {
                    repoCreator.SvnExecFilePath = openFileDialogSVNLocation.FileName;
                }
                else
                {
                    MessageBox.Show("Incorect svn.exe path", "Incorect Path", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        
        }

        /// <summary>
        /// Only the Local button is wired, but checking Remote unchecks Local and raises this event
        /// too, so both directions are handled here.
        /// </summary>
        private void radioButtonLocalRepo_CheckedChanged(object sender, EventArgs e)
        {
            if (!radioButtonRemoteRepo.Checked && radioButtonLocalRepo.Checked)
            {
                buttonLoadRemoteSVNRepo.Enabled = false;
                repoCreator.RepositoryType = RepositoryType.Local;

                labelRepoProtocol.Text = "file:////";

                buttonBrowseLocalRepo.Enabled = true;
            }
            else if (radioButtonRemoteRepo.Checked && !radioButtonLocalRepo.Checked)
            {
                buttonLoadRemoteSVNRepo.Enabled = true;
                repoCreator.RepositoryType = RepositoryType.SVN;

                labelRepoProtocol.Text = "svn://";
                buttonBrowseLocalRepo.Enabled = false;
            
                buttonLoadRemoteSVNRepo.Enabled = true;
                
            }
        }

        private void buttonBrowseLocalRepo_Click(object sender, EventArgs e)
        {
            DialogResult result = folderBrowserDialogLocalSVNRepo.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                buttonLoadRemoteSVNRepo.Enabled = true;
                // The path is stored with forward slashes, e.g. C:\repos\x becomes C:/repos/x, in
                // both the text box and the creator.
                textBoxRepoPath.Text = folderBrowserDialogLocalSVNRepo.SelectedPath.Replace('\\', '/');
                repoCreator.RepositoryPath = folderBrowserDialogLocalSVNRepo.SelectedPath.Replace('\\', '/');
            }

        }

        /// <summary>
        /// Runs when focus leaves the box, so a typed path replaces a browsed one; local paths get
        /// the same slash conversion, remote ones are kept as typed. The event is never cancelled.
        /// </summary>
        private void textBoxRepoPath_Validating(object sender, CancelEventArgs e)
        {
            String PathText = "";
            if (repoCreator.RepositoryType == RepositoryType.Local)
            {
                 PathText= textBoxRepoPath.Text.Replace('\\', '/');
            }
            else
            {
                PathText= textBoxRepoPath.Text; 
            }
            repoCreator.RepositoryPath = PathText;
        }

        private void buttonLoadRemoteSVNRepo_Click(object sender, EventArgs e)
        {
            // A repository that can already take an upload unlocks the project group at once.
            if (repoCreator.canUploadProject())
            {
                groupBoxSVNProject.Enabled = true;
                labelInfoBeforeUpload.Visible = false;
                MessageBox.Show("Repository loaded successfully", "Repository loading", MessageBoxButtons.OK, MessageBoxIcon.Information);
                
            }
            else
            {
                // Creation is offered only for a local repository that does not exist; a remote
                // path, or an existing one that cannot take uploads, falls through to the warning
                // below.
                if (!repoCreator.existRepo() && repoCreator.RepositoryType == RepositoryType.Local)
                {
                    DialogResult res = System.Windows.Forms.MessageBox.Show("Repository doesn't exist. Create it?", "Repository creation", MessageBoxButtons.YesNo);

                    if (res == System.Windows.Forms.DialogResult.Yes)
                    {
                        if (repoCreator.createRepo())
                        {
                            groupBoxSVNProject.Enabled = true;
                            System.Windows.Forms.MessageBox.Show("Repository created successfully", "Repository creation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("Error while repository creating", "Repository creation", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                    }
                }
                else
                {
                    groupBoxSVNProject.Enabled = false;
                    labelInfoBeforeUpload.Visible = true;
                    System.Windows.Forms.MessageBox.Show("Incorect SVN repository parameters", "SVN Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        
        private void buttonBrowseUploadProject_Click(object sender, EventArgs e)
        {
            DialogResult result = folderBrowserDialogUploadProject.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                DirectoryInfo dirInfo = new DirectoryInfo(folderBrowserDialogUploadProject.SelectedPath);
                // GetFiles with a pattern searches only the top level of the chosen folder, not
                // its subfolders.
                int numOfFiles = dirInfo.GetFiles("*.sln").Length;
                if (numOfFiles > 0)
                {
                    textBoxUploadFolder.Text = folderBrowserDialogUploadProject.SelectedPath;
                    repoCreator.UploadedProjectPath = folderBrowserDialogUploadProject.SelectedPath; ;
                    buttonUploadProject.Enabled = true;
                }
                else
                {
                    buttonUploadProject.Enabled = false;
                    MessageBox.Show("There is no .sln file in these folder", ".sln file error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                // Cancelling the dialog disables Upload but leaves the creator's
                // UploadedProjectPath at its previous value.
                buttonUploadProject.Enabled = false;
            }
        }

        private void buttonUploadProject_Click(object sender, EventArgs e)
        {
            // Reset first so a failed run cannot report an earlier success.
            projectUploaded = false;
            // IsBusy stops a second click from starting another upload while one is running.
            if (!backgroundWorkerUploadProject.IsBusy)
            {
                // Both groups are disabled so the path and project cannot be changed while the
                // upload runs.
                formPrepareStartUploading();
                backgroundWorkerUploadProject.RunWorkerAsync();
            }
            

        }

        /// <summary>
        /// Closes the form; the button is enabled only after a successful upload.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void backgroundWorkerUploadProject_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs off the UI thread, so it must not touch controls. If uploadProject throws, the
            // assignment never happens and the flag stays false, which the completion handler
            // reports as an error.
            projectUploaded= repoCreator.uploadProject();
        }

        /// <summary>
        /// Runs back on the UI thread, so controls and message boxes can be used here.
        /// </summary>
        private void backgroundWorkerUploadProject_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!projectUploaded)
            {
                buttonOK.Enabled = false;
                MessageBox.Show("Error while project uploading", "Project uploading", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                buttonOK.Enabled = true;
                MessageBox.Show("Project uploaded successfully", "Project uploading", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // Both groups and the progress bar are restored whatever the outcome, so the user can
            // retry or choose another project.
            formPrepareStopUploading();
        }


        private void formPrepareStartUploading()
        {
            groupBoxSVNLocation.Enabled = false;
            groupBoxSVNProject.Enabled = false;
            toolStripProgressBarUploadProject.Visible = true;
        }

        private void formPrepareStopUploading()
        {
            groupBoxSVNLocation.Enabled = true;
            groupBoxSVNProject.Enabled = true;
            toolStripProgressBarUploadProject.Visible = false;
        }

    }
}
