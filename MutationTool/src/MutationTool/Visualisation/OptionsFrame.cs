/*
 * Lets the user review and edit per-file mutation settings for the objects held in
 * MutationManager.MutationManager.Me.MutatedObjectList, which may be solutions, projects or single
 * files. Choosing an entry in allObjectList fills the solution, project and file lists and sets
 * the three Current* fields; each later selection cascades through the handlers, so project
 * changes refill filesList and file changes refresh the mutation-limit controls. Check boxes in
 * filesList are kept in step with MutatedFile.Mutable by position, so item i in filesList always
 * stands for CurrentProject.files[i]. Coverage files are loaded on a worker thread that reaches
 * the controls only through Invoke, while the form is disabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MutationTool.MutationManager;
using Wizard.UI;
using System.IO;
using System.ComponentModel.Design;
using MutationTool;
using MutationTool.TreeAnalizer;
using System.Threading;

namespace MutationTool.Visualisation
{
    public partial class OptionsFrame : Form
    {
        /// <summary>
        /// Selection state shared by every handler. CurrentProject is set for solution and project
        /// entries and stays null for a single-file entry, and the handlers use that null to choose
        /// between mapping list positions into CurrentProject.files or acting on CurrentFile alone.
        /// </summary>
        MutatedFile CurrentFile = null;
        MutatedSolution CurrentSolution = null;
        MutatedProject CurrentProject = null;

        public OptionsFrame()
        {
            // Must run first: the loop below fills controls that InitializeComponent creates.
            InitializeComponent();
            
            // Items are added in list order, so allObjectList.SelectedIndex is also an index into
            // MutatedObjectList; later handlers read the object back that way.
            foreach (MutatedObject mo in MutationManager.MutationManager.Me.MutatedObjectList)
            {
                allObjectList.Items.Add(mo.Name);
            }

            // Setting the index raises allObjectList_SelectedIndexChanged, which sets the Current*
            // fields, so the null checks below can succeed even though the fields start as null.
            if (allObjectList.Items.Count > 0)
                allObjectList.SelectedIndex = 0;

            if (CurrentSolution != null)
            {
                covMutantsCheckBox.Checked = CurrentSolution.MutateOnlyCoveredCode;
            }

            if (CurrentFile != null)
            {
                maxMutCheck.Checked = CurrentFile.LimitForCurrentFileFlag;
                maxMutNum.Enabled = CurrentFile.LimitForCurrentFileFlag;
                maxMutNum.Value = CurrentFile.MaxMutantNumber;
            }
        }

        private void allObjectList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // All three lists and the Current* fields are rebuilt from scratch, so a stale project
            // or file from the previous entry cannot receive check-box or limit changes.
            solutionsList.Items.Clear();
            projectList.Items.Clear();
            filesList.Items.Clear();
            
            MutatedObject mo = MutationManager.MutationManager.Me.MutatedObjectList[allObjectList.SelectedIndex];

            CurrentSolution = null;
            CurrentProject = null;
            CurrentFile = null;
           

            // When the entry has no repository the previous text stays; for a solution
            // showSolutionSettings overwrites it below.
            if (mo.Repository != null)
            {
                repository.Text = mo.Repository;
            }

            if (mo is MutatedSolution)
            {
                MutatedSolution ms = mo as MutatedSolution;
                solutionsList.Items.Add(ms.Name);
                CurrentSolution = ms;
                showSolutionSettings(ms);

                // CurrentProject is set to the first project before selecting it below, so the
                // raised projectList_SelectedIndexChanged has a project; its save loop finds
                // filesList empty (cleared above) and writes nothing, then switches to projects[0]
                // and fills the files.
                foreach (MutatedProject mp in ms.projects)
                {
                    if (CurrentProject == null)
                        CurrentProject = mp;

                    projectList.Items.Add(mp.Name);
                }

                // A solution with no projects leaves projectList and filesList empty, and
                // CurrentFile stays null.
                if (projectList.Items.Count > 0)
                {
                    projectList.SelectedIndex = 0;
                }

            }
            
            //gdy jest projektem
            if (mo is MutatedProject)
            {
                MutatedProject mp = mo as MutatedProject;

                projectList.Items.Add(mp.Name);
                CurrentProject = mp;

                if (projectList.Items.Count > 0)
                {
                    // This raises projectList_SelectedIndexChanged; with no solution it reads the
                    // same project back from allObjectList, so CurrentProject is unchanged.
                    projectList.SelectedIndex = 0;
                    foreach (MutatedFile mf in mp.files)
                    {
                        // The second argument seeds the check box from Mutable; items are added in
                        // mp.files order, which keeps the positions aligned for the check
                        // handlers.
                        filesList.Items.Add(mf.Name, mf.Mutable);
                        if (CurrentFile == null)
                        {
                            // This raises filesList_SelectedIndexChanged while CurrentFile is
                            // still null, and that handler reads files[0] of CurrentProject. So
                            // CurrentProject must already be set above.
                            filesList.SelectedIndex = 0;
                            CurrentFile = mf;

                            curFileName.Text = mf.Name;
                        }
                    }
                }
            }


            //gdy jest plikiem
            if (mo is MutatedFile)
            {
                MutatedFile mf = mo as MutatedFile;

                filesList.Items.Add(mf.Name, mf.Mutable);
                // Raises filesList_SelectedIndexChanged, which, with CurrentProject null, reads
                // this file back from allObjectList and shows its limit settings.
                filesList.SelectedIndex = 0;
                CurrentFile = mf;

                curFileName.Text = mf.Name;
            }
        }

        private void showSolutionSettings(MutatedSolution ms)
        {
            // Copies the solution's repository, coverage path and coverage flags into the Program
            // group; a null solution leaves the controls untouched.
            if (ms != null)
            {
                if(ms.Repository == null)
                    repository.Text = "";
                else
                    repository.Text = ms.Repository;
                codeCoverage.Text = ms.CoverageFilePath;
                covMutantsCheckBox.Checked = ms.MutateOnlyCoveredCode;
                checkBoxHasCorrectCovFile.Checked = ms.HasCorrectCovFile;
            }
        }

        private void projectList_SelectedIndexChanged(object sender, EventArgs e)
        {
            //uaktualnienie ustawien plikow wed czy robic mutanty czy nie
            if (CurrentProject != null)
            {
                // Before leaving a project, every check box is written back to the file at the
                // same position; CheckedItems.Contains matches by item value.
                for (int i = 0; i < filesList.Items.Count; i++)
                {
                    CurrentProject.files[i].Mutable = filesList.CheckedItems.Contains(filesList.Items[i]);
                }
            }
            else
            {
                // With no project the list holds at most one item, so any checked item means the
                // single file is mutable.
                if (CurrentFile != null)
                    CurrentFile.Mutable = (filesList.CheckedItems.Count > 0);
            }
            
            if (CurrentSolution != null)
            {
                
                // projectList was filled in the order of CurrentSolution.projects, so the selected
                // index picks the matching project.
                CurrentProject = CurrentSolution.projects[projectList.SelectedIndex];
                CurrentFile = null;

                filesList.Items.Clear();

                foreach (MutatedFile mf in CurrentProject.files)
                {
                    // Solution projects show relatedPath, while the project and file branches of
                    // allObjectList_SelectedIndexChanged show Name.
                    filesList.Items.Add(mf.relatedPath, mf.Mutable);
                    if (CurrentFile == null)
                    {
                        // Raises filesList_SelectedIndexChanged, which sets CurrentFile to
                        // files[0] and shows its limit settings before the assignment below
                        // repeats it.
                        filesList.SelectedIndex = 0;
                        CurrentFile = mf;

                        curFileName.Text = mf.Name;
                    }
                }
            }
            else
            {
                // Outside a solution projectList holds only the entry itself, so the project is
                // read back from allObjectList; for a single-file entry the cast yields null.
                CurrentProject = MutationManager.MutationManager.Me.MutatedObjectList[allObjectList.SelectedIndex] as MutatedProject;
            }
        }

        private void filesList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CurrentProject != null)
            {
                // Relies on filesList positions matching CurrentProject.files.
                CurrentFile = CurrentProject.files[filesList.SelectedIndex];

                curFileName.Text = CurrentFile.Name;

                showFileSettings();
            }
            else
            {
                // Single-file entry: the list holds only this file, so it is taken from
                // allObjectList instead of from a project.
                CurrentFile = MutationManager.MutationManager.Me.MutatedObjectList[allObjectList.SelectedIndex] as MutatedFile;
                curFileName.Text = CurrentFile.Name;

                showFileSettings();
            }
        }

        private void showTree_Click(object sender, EventArgs e)
        {
            // Asks the file itself to show its parse tree; without a selected file an error box is
            // shown instead.
            if (CurrentFile != null)
            {
                CurrentFile.showTree();
            }
            else
            {
                 MessageBox.Show("No file selected","File selection",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //zaznacz/odznacz wszystko
        private void button4_Click(object sender, EventArgs e)
        {
            if (filesList.CheckedItems.Count > filesList.Items.Count / 2)
            {
                foreach (int i in filesList.CheckedIndices)
                {
                    filesList.SetItemCheckState(i, CheckState.Unchecked);
                }
            }
            else
            {
                foreach (int i in filesList.CheckedIndices)
                {
                    filesList.SetItemCheckState(i, CheckState.Checked);
                }
            }
        }
        #region obsługa inf. w statusie
        private void MyszkaNad(object sender, EventArgs e)
        {
            // CheckedListBox derives from ListBox, so it has to be tested first; otherwise a
            // CheckedListBox sender would fall into the ListBox branch.
            CheckedListBox cs = sender as CheckedListBox;
            if (cs != null)
            {
                if (cs == filesList) { statuslabel.Text = "Mark files to be mutated"; }
                this.Refresh();
                return;
            }
            else
            {
                ListBox ls = sender as ListBox;
                // A sender that is neither list type clears the status text.
                if (ls != null)
                {
                    if(ls == allObjectList)
                        statuslabel.Text = "List of all selected files/projects";
                    if (ls == solutionsList)
                        statuslabel.Text = "Solution list";
                    if (ls == projectList)
                        statuslabel.Text = "Project list";
                    
                }
                else
                    statuslabel.Text = "";
            }
        }
        #endregion

        private void button1_Click(object sender, EventArgs e)
        {
            // Closing raises OptionsFrame_FormClosing, which saves the final check-box states.
            this.Close();
        }

        private void maxMutCheck_CheckedChanged(object sender, EventArgs e)
        {
            // Also runs when code sets Checked (showFileSettings, button2_Click, button3_Click),
            // so those assignments write back into CurrentFile too.
            maxMutNum.Enabled = maxMutCheck.Checked;
            if (CurrentFile == null)
                return;
            if (maxMutCheck.Checked)
            {
                CurrentFile.LimitForCurrentFileFlag = true;
                // Turning the limit on copies whatever the number box shows into the file, so the
                // box must already hold the intended value.
                CurrentFile.MaxMutantNumber = maxMutNum.Value;
            }
            else
            {
                CurrentFile.LimitForCurrentFileFlag = false;
            }
        }

        private void button5_Click(object sender, EventArgs e)
        {
            ClassHierarchyFrame chf;

            // A project's hierarchies are preferred; a single-file entry falls back to the file's
            // own. ShowDialog blocks until the hierarchy window closes.
            if (CurrentProject != null)
            {
                chf = new ClassHierarchyFrame(CurrentProject.ClassHierarchies, CurrentProject.Name);
                chf.ShowDialog();
            }
            else
                if (CurrentFile != null)
                {
                    chf = new ClassHierarchyFrame(CurrentFile.ClassHierarchies, CurrentFile.Name);
                    chf.ShowDialog();
                }
        }

        private void OptionsChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb != null)
            {
                if (cb == maxMutCheck)
                {
                    maxMutNum.Enabled = maxMutCheck.Checked;
                    if (CurrentFile != null)
                    {
                        CurrentFile.LimitForCurrentFileFlag = maxMutCheck.Checked;
                        CurrentFile.MaxMutantNumber = maxMutNum.Value;
                    }
                }
            }
            else
            {
                NumericUpDown nud= sender as NumericUpDown;
               
                if ( nud!= null)
                {
                    if (nud == maxMutNum)
                    {
                        if (CurrentFile != null)
                        {
                            
                            CurrentFile.MaxMutantNumber = maxMutNum.Value;
                        }
                    }
                }
            }
           }

        private void button2_Click(object sender, EventArgs e)
        {
            // Clears only the limit flag; the file's MaxMutantNumber is kept and shown again.
            // Setting maxMutNum.Value throws ArgumentOutOfRangeException if the number lies
            // outside the designer range 1 to 10000.
            if (CurrentFile != null)
            {
                CurrentFile.LimitForCurrentFileFlag = false;
                maxMutCheck.Checked = CurrentFile.LimitForCurrentFileFlag;
                maxMutNum.Value =CurrentFile.MaxMutantNumber;
                maxMutNum.Enabled = CurrentFile.LimitForCurrentFileFlag;
            }
        }

        private void showFileSettings()
        {
            if (CurrentFile != null)
            {
                // The number is set before the check box because a change of Checked runs
                // maxMutCheck_CheckedChanged, which copies maxMutNum.Value into the file; in the
                // other order a file with its limit on would get the previous file's number.
                maxMutNum.Value = CurrentFile.MaxMutantNumber;
                maxMutCheck.Checked = CurrentFile.LimitForCurrentFileFlag;
                maxMutNum.Enabled = CurrentFile.LimitForCurrentFileFlag;
            }
            MutatedObject mo = CurrentSolution;
            if(mo == null && CurrentProject != null)
                mo = CurrentProject;
            if(mo == null && CurrentFile != null)
                mo = CurrentFile;
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Puts the global per-file defaults into the controls; through their change handlers
            // this can also write the global flag and number into CurrentFile.
            maxMutCheck.Checked = MutationManager.MutationManager.Me.MutantsLimitForEachFileFlag;
            maxMutNum.Value = MutationManager.MutationManager.Me.MutantsLimitForEachFileMaxNumber;

            if (CurrentSolution != null)
            {
               
                
                // Only solutions are reset: each file becomes mutable with its limit off. The
                // controls end up showing the last file's values, and for project or file entries
                // the files keep their settings.
                foreach (MutatedFile mf in CurrentSolution.ListFiles())
                {
                    mf.Mutable = true;
                    mf.LimitForCurrentFileFlag = false;
                    maxMutCheck.Checked = mf.LimitForCurrentFileFlag;
                    maxMutNum.Value = mf.MaxMutantNumber;
                    maxMutNum.Enabled = mf.LimitForCurrentFileFlag;
                    
                }
            }

            // The selection is remembered because the rebuild below resets it. Example: project 2
            // and file 3 selected; the rebuild selects project 0 and file 0, restoring project 2
            // refills filesList and selects file 0, then file 3 is selected again.
            int projectIndex = -1;
            int fileIndex = -1;

            if (filesList.SelectedItem != null)
                fileIndex = filesList.SelectedIndex;

            if (projectList.SelectedItem != null)
                projectIndex = projectList.SelectedIndex;
            allObjectList_SelectedIndexChanged(allObjectList.SelectedItem, EventArgs.Empty);

            // The project is restored before the file because changing the project refills
            // filesList, and the file index must refer to the new list.
            if (projectIndex > -1)
                projectList.SelectedIndex = projectIndex;

            if (fileIndex > -1)
                filesList.SelectedIndex = fileIndex;
        }

        private void filesList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the check state changes, so CheckedItems still shows the old
            // state and NewValue is used instead.
            bool isChecked = (e.NewValue == CheckState.Checked);

            if (CurrentProject != null)
            {
                // e.Index doubles as the index into CurrentProject.files.
                CurrentProject.files[e.Index].Mutable = isChecked;
            }
            else
            {
                if (CurrentFile != null)
                {
                    CurrentFile.Mutable = isChecked;
                }
            }
        }

        private void OptionsFrame_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Same write-back as in projectList_SelectedIndexChanged, so the last visible
            // project's check states reach its files.
            if (CurrentProject != null)
            {
                for (int i = 0; i < filesList.Items.Count; i++)
                {
                    CurrentProject.files[i].Mutable = filesList.CheckedItems.Contains(filesList.Items[i]);
                }
            }
            else
            {
                if (CurrentFile != null)
                    CurrentFile.Mutable = (filesList.CheckedItems.Count > 0);
            }
        }

        private void button4_Click_1(object sender, EventArgs e)
        {
            if (CurrentProject != null)
            {
                // Toggles by majority with integer division. Example with 5 files: Count/2 is 2,
                // so with 1 checked all become checked, and with 2 or more all become unchecked.
                bool checkAll = (filesList.CheckedItems.Count < filesList.Items.Count / 2);
                for (int i = 0; i < filesList.Items.Count; i++)
                {
                    // SetItemChecked raises filesList_ItemCheck, which already sets Mutable; the
                    // next line sets the same value again.
                    filesList.SetItemChecked(i, checkAll);
                    CurrentProject.files[i].Mutable = checkAll;
                }
            }
            else
            {
                // Single-file entry: the one item is flipped and the file's Mutable follows it.
                if (CurrentFile != null && filesList.Items.Count == 1)
                {
                    CheckState newState = CheckState.Checked;
                    bool isChecked =true;

                    if (filesList.GetItemCheckState(0) == CheckState.Checked)
                    {
                        newState = CheckState.Unchecked;
                        isChecked = false;
                    }
                    else
                    {
                        newState = CheckState.Checked;
                        isChecked = true;
                    }

                   

                    filesList.SetItemCheckState(0, newState);
                    CurrentFile.Mutable = isChecked;
                }
            }
        }

        private void button6_Click(object sender, EventArgs e)
        {
            TypeStructure ts = CurrentProject.TypeStructure;
        }

        private void button7_Click(object sender, EventArgs e)
        {
            selectCovFile();
        }

        private bool selectCovFile()
        {
            // Needs a solution, since the coverage path is stored on it; returns false otherwise.
            if (CurrentSolution == null)
            {
                MessageBox.Show("No solution selected", "Solution selection", 
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
                
            }
            else
            {
                if (coverageFileDialog.ShowDialog() == DialogResult.OK)
                {
                    codeCoverage.Text = coverageFileDialog.FileName;

                    // The load runs on a worker thread. Each Invoke marshals control access to the
                    // UI thread and blocks the worker until that delegate has run.
                    Thread tr = new Thread(new ThreadStart(() =>
                        {

                            this.Invoke((MutationManager.MutationManager.ControlHandler)delegate()
                            {
                                statuslabel.Text = "Loading coverage file...";
                                // Disabling the form blocks input until the worker's last Invoke
                                // enables it again.
                                this.Enabled = false;
                            });

                            // This assignment is the step the status text and the disabled form
                            // surround; it runs on the worker, off the UI thread.
                            CurrentSolution.CoverageFilePath = codeCoverage.Text;

                            MutationManager.MutationManager.Me.HasAssignedCoveredFile
                                = CurrentSolution.HasCorrectCovFile;

                            //zmiana czy wyliczać poziom mutacji na podstawie coverage (tylko pzry wyborze pliku)
                            MutationManager.MutationManager.Me.MutateOnlyCoveredCode =
                                true;

                            //zmiana czy mutować tylko pokrytą kompilacją plik
                            CurrentSolution.MutateOnlyCoveredCode = true;

                            // This reflects the solution's real result once loading finishes,
                            // replacing the value set below on the UI thread.
                            checkBoxHasCorrectCovFile.Invoke((MutationManager.MutationManager.ControlHandler)delegate()
                            {
                                checkBoxHasCorrectCovFile.Checked = CurrentSolution.HasCorrectCovFile;
                            });
                            
                            covMutantsCheckBox.Invoke((MutationManager.MutationManager.ControlHandler)delegate()
                            {
                                // Covering mode is shown as on only when the solution reports a
                                // coverage file.
                                covMutantsCheckBox.Checked = CurrentSolution.HasCoverageFile;
                            });

                            this.Invoke((MutationManager.MutationManager.ControlHandler)delegate()
                            {
                                this.Enabled = true;
                                statuslabel.Text = "";
                            });
                        }));

                    // Set before the worker starts, which then records whether the file was read
                    // correctly.
                    MutationManager.MutationManager.Me.HasAssignedCoveredFile = true;
                    tr.Start();

                    checkBoxHasCorrectCovFile.Checked = true;

                    // Asked on the UI thread while the worker may still be loading; the answer, No
                    // by default, is applied to every file in the solution.
                    if (MessageBox.Show("Treat undefined covered lines as covered?", "Coverage", MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question,
                                        MessageBoxDefaultButton.Button2)
                                               == DialogResult.Yes)
                    {
                        foreach (MutatedFile mf in CurrentSolution.ListFiles())
                        {
                            mf.TreatUnknownCovLinesAsCov = true;
                        }
                    }
                    else
                    {
                        foreach (MutatedFile mf in CurrentSolution.ListFiles())
                        {
                            mf.TreatUnknownCovLinesAsCov = false;
                        }
                    }
                }
                
                // If the dialog is cancelled nothing changes and the solution's existing flag is
                // returned.
                return CurrentSolution.HasCorrectCovFile;
            }
        }

        private bool selectCovFile(string filename)
        {
            // Variant without a dialog: it stores the given path on the worker but sets no status
            // text, global or solution flags, and asks no question. It returns false on both
            // paths, so the result says nothing about whether loading worked.
            if (CurrentSolution == null)
            {
                MessageBox.Show("No solution selected", "Solution selection",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;

            }
            else
            {
                {
                    codeCoverage.Text = filename;

                    Thread tr = new Thread(new ThreadStart(() =>
                    {

                        this.Invoke((MutationManager.MutationManager.ControlHandler)delegate()
                        {
                            this.Enabled = false;
                        });

                        CurrentSolution.CoverageFilePath = codeCoverage.Text;

                        this.Invoke((MutationManager.MutationManager.ControlHandler)delegate()
                        {
                            this.Enabled = true;
                        });
                    }));

                    tr.Start();
                }

                return false;
            }
        }

        private void button6_Click_1(object sender, EventArgs e)
        {
            if (CurrentFile != null)
            {
                // Shown non-modally, so the options form stays usable while the coverage window is
                // open.
                CoverageFrame cf = new CoverageFrame(CurrentFile);
                cf.Show();
            }
        }

        private void maxMutNum_ValueChanged(object sender, EventArgs e)
        {
            // Runs for programmatic changes as well and writes even while the limit is off, so the
            // number is kept for when the limit is turned back on.
            if (CurrentFile != null)
                CurrentFile.MaxMutantNumber =maxMutNum.Value;
        }

        private void kompilacja_CheckedChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// rozciąga lub zwęża zakres mutacji do tylko i wyłącznie tego, co faktycznie skompilowane
        /// </summary>
        private void covMutantsCheckBox_MouseClick(object sender, MouseEventArgs e)
        {
            // MouseClick comes after the click has toggled the box, so Checked already holds the
            // new state. Keyboard toggles and code that sets Checked do not run this handler, so
            // they change no flags.
            if (CurrentSolution == null)
                return;
            if (covMutantsCheckBox.Checked)
            {
                // Sets the per-file, solution and global flags together so all three agree.
                foreach (MutatedFile mf in CurrentSolution.ListFiles())
                {
                    mf.MutateOnlyCoveredFile = true;
                }
                
                CurrentSolution.MutateOnlyCoveredCode = true;
                MutationManager.MutationManager.Me.MutateOnlyCoveredCode = true;
            }
            else
            {

                foreach (MutatedFile mf in CurrentSolution.ListFiles())
                {
                    mf.MutateOnlyCoveredFile = false;
                }

                CurrentSolution.MutateOnlyCoveredCode = false;
                MutationManager.MutationManager.Me.MutateOnlyCoveredCode = false;
            }
        }
        #region obsługa informacji w statusie
        private void filesList_MouseEnter(object sender, EventArgs e)
        {
            statuslabel.Text = "Mark files to be mutated";
        }

        private void groupBoxCurrentFile_Enter(object sender, EventArgs e)
        {
            // Wired to Enter and MouseHover of the group and of several of its child controls, so
            // hovering any of them shows this text.
            statuslabel.Text = "Current file settings/info";
        }

        private void groupBoxProgramInfo_Enter(object sender, EventArgs e)
        {
            statuslabel.Text = "Program setting/info";
        }
        #endregion
    }
}
