/*
 * Lets the user browse the mutant folders under the mutated code path. The constructor calls
 * loadMutants, which deserializes each folder's mutant.mutInfo into a DiagnosticMutant, takes the
 * two file paths from readme.txt, can keep only mutants matching a run of the current session, and
 * sorts the results. The rows of listViewMutants follow the order of entries, so a selected row
 * index picks its entry. Selecting a row loads the original and mutant files and highlights
 * changed lines in each pane.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using MutationTool.MutationManager;

namespace MutationTool.Visualisation.Compare
{
    /// <summary>
    /// Lists the generated mutants (the folders under the mutated code path that hold a
    /// mutant.mutInfo and a readme.txt) and shows the selected mutant's code beside the original.
    /// </summary>
    public class NewCompareFrame : Form
    {
        private System.Windows.Forms.ListView listViewMutants;
        private System.Windows.Forms.ColumnHeader columnMutant;
        private System.Windows.Forms.ColumnHeader columnMethod;
        private System.Windows.Forms.Label labelDetails;
        private System.Windows.Forms.SplitContainer splitContainerCode;
        private System.Windows.Forms.Label labelOriginal;
        private System.Windows.Forms.ListView listViewOriginal;
        private System.Windows.Forms.ColumnHeader columnOriginalLine;
        private System.Windows.Forms.ColumnHeader columnOriginalCode;
        private System.Windows.Forms.Label labelMutant;
        private System.Windows.Forms.ListView listViewMutant;
        private System.Windows.Forms.ColumnHeader columnMutantLine;
        private System.Windows.Forms.ColumnHeader columnMutantCode;
        private System.Windows.Forms.Button buttonClose;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.listViewMutants = new System.Windows.Forms.ListView();
            this.columnMutant = new System.Windows.Forms.ColumnHeader();
            this.columnMethod = new System.Windows.Forms.ColumnHeader();
            this.labelDetails = new System.Windows.Forms.Label();
            this.splitContainerCode = new System.Windows.Forms.SplitContainer();
            this.labelOriginal = new System.Windows.Forms.Label();
            this.listViewOriginal = new System.Windows.Forms.ListView();
            this.columnOriginalLine = new System.Windows.Forms.ColumnHeader();
            this.columnOriginalCode = new System.Windows.Forms.ColumnHeader();
            this.labelMutant = new System.Windows.Forms.Label();
            this.listViewMutant = new System.Windows.Forms.ListView();
            this.columnMutantLine = new System.Windows.Forms.ColumnHeader();
            this.columnMutantCode = new System.Windows.Forms.ColumnHeader();
            this.buttonClose = new System.Windows.Forms.Button();
            this.splitContainerCode.Panel1.SuspendLayout();
            this.splitContainerCode.Panel2.SuspendLayout();
            this.splitContainerCode.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewMutants
            // 
            this.listViewMutants.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listViewMutants.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnMutant,
            this.columnMethod});
            this.listViewMutants.FullRowSelect = true;
            this.listViewMutants.HideSelection = false;
            this.listViewMutants.Location = new System.Drawing.Point(12, 12);
            this.listViewMutants.MultiSelect = false;
            this.listViewMutants.Name = "listViewMutants";
            this.listViewMutants.Size = new System.Drawing.Size(240, 537);
            this.listViewMutants.TabIndex = 0;
            this.listViewMutants.UseCompatibleStateImageBehavior = false;
            this.listViewMutants.View = System.Windows.Forms.View.Details;
            this.listViewMutants.SelectedIndexChanged += new System.EventHandler(this.listViewMutants_SelectedIndexChanged);
            // 
            // columnMutant
            // 
            this.columnMutant.Text = "Mutant";
            this.columnMutant.Width = 120;
            // 
            // columnMethod
            // 
            this.columnMethod.Text = "Method";
            this.columnMethod.Width = 100;
            // 
            // labelDetails
            // 
            this.labelDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDetails.Location = new System.Drawing.Point(258, 12);
            this.labelDetails.Name = "labelDetails";
            this.labelDetails.Size = new System.Drawing.Size(714, 30);
            this.labelDetails.TabIndex = 1;
            // 
            // splitContainerCode
            // 
            this.splitContainerCode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerCode.Location = new System.Drawing.Point(258, 45);
            this.splitContainerCode.Name = "splitContainerCode";
            // 
            // splitContainerCode.Panel1
            // 
            this.splitContainerCode.Panel1.Controls.Add(this.listViewOriginal);
            this.splitContainerCode.Panel1.Controls.Add(this.labelOriginal);
            // 
            // splitContainerCode.Panel2
            // 
            this.splitContainerCode.Panel2.Controls.Add(this.listViewMutant);
            this.splitContainerCode.Panel2.Controls.Add(this.labelMutant);
            this.splitContainerCode.Size = new System.Drawing.Size(714, 504);
            this.splitContainerCode.SplitterDistance = 355;
            this.splitContainerCode.TabIndex = 2;
            // 
            // labelOriginal
            // 
            this.labelOriginal.AutoEllipsis = true;
            this.labelOriginal.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelOriginal.Location = new System.Drawing.Point(0, 0);
            this.labelOriginal.Name = "labelOriginal";
            this.labelOriginal.Size = new System.Drawing.Size(355, 18);
            this.labelOriginal.TabIndex = 0;
            this.labelOriginal.Text = "Original";
            // 
            // listViewOriginal
            // 
            this.listViewOriginal.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnOriginalLine,
            this.columnOriginalCode});
            this.listViewOriginal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewOriginal.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F);
            this.listViewOriginal.FullRowSelect = true;
            this.listViewOriginal.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewOriginal.Location = new System.Drawing.Point(0, 18);
            this.listViewOriginal.Name = "listViewOriginal";
            this.listViewOriginal.Size = new System.Drawing.Size(355, 486);
            this.listViewOriginal.TabIndex = 1;
            this.listViewOriginal.UseCompatibleStateImageBehavior = false;
            this.listViewOriginal.View = System.Windows.Forms.View.Details;
            // 
            // columnOriginalLine
            // 
            this.columnOriginalLine.Text = "Line";
            this.columnOriginalLine.Width = 45;
            // 
            // columnOriginalCode
            // 
            this.columnOriginalCode.Text = "Code";
            this.columnOriginalCode.Width = 800;
            // 
            // labelMutant
            // 
            this.labelMutant.AutoEllipsis = true;
            this.labelMutant.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelMutant.Location = new System.Drawing.Point(0, 0);
            this.labelMutant.Name = "labelMutant";
            this.labelMutant.Size = new System.Drawing.Size(355, 18);
            this.labelMutant.TabIndex = 0;
            this.labelMutant.Text = "Mutant";
            // 
            // listViewMutant
            // 
            this.listViewMutant.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnMutantLine,
            this.columnMutantCode});
            this.listViewMutant.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewMutant.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F);
            this.listViewMutant.FullRowSelect = true;
            this.listViewMutant.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewMutant.Location = new System.Drawing.Point(0, 18);
            this.listViewMutant.Name = "listViewMutant";
            this.listViewMutant.Size = new System.Drawing.Size(355, 486);
            this.listViewMutant.TabIndex = 1;
            this.listViewMutant.UseCompatibleStateImageBehavior = false;
            this.listViewMutant.View = System.Windows.Forms.View.Details;
            // 
            // columnMutantLine
            // 
            this.columnMutantLine.Text = "Line";
            this.columnMutantLine.Width = 45;
            // 
            // columnMutantCode
            // 
            this.columnMutantCode.Text = "Code";
            this.columnMutantCode.Width = 800;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Location = new System.Drawing.Point(897, 555);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // NewCompareFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(984, 590);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.splitContainerCode);
            this.Controls.Add(this.labelDetails);
            this.Controls.Add(this.listViewMutants);
            this.MinimumSize = new System.Drawing.Size(640, 400);
            this.Name = "NewCompareFrame";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Mutants";
            this.splitContainerCode.Panel1.ResumeLayout(false);
            this.splitContainerCode.Panel2.ResumeLayout(false);
            this.splitContainerCode.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// One mutant folder: its description and the two files the readme names.
        /// </summary>
        private class MutantEntry
        {
            public string Folder;
            public DiagnosticMutant Mutant;
            public string OriginalFile;
            public string MutantFile;
        }

        /// <summary>
        /// Kept in the same order as the rows of listViewMutants; the selection handler indexes it
        /// by row position, so it must not be reordered after the rows are added.
        /// </summary>
        private List<MutantEntry> entries = new List<MutantEntry>();

        private bool dataLoaded = false;
        /// <summary>
        /// True when there is at least one mutant to show; otherwise the user has been told why.
        /// </summary>
        public bool DataLoaded
        {
            get { return dataLoaded; }
        }

        /// <param name="currentSessionOnly">true: only the mutants generated since the program
        /// started; false: every mutant found under the mutated code path.</param>
        public NewCompareFrame(bool currentSessionOnly)
        {
            InitializeComponent();
            this.Text = currentSessionOnly ? "Mutants of the current session" : "Mutants of all sessions";

            // A missing folder is treated like an empty one and leads to the message below.
            string root = MutationManager.MutationManager.Me.MutatedCodePath;
            if (Directory.Exists(root))
            {
                loadMutants(root, currentSessionOnly);
            }

            if (entries.Count == 0)
            {
                MessageBox.Show((currentSessionOnly ? "No mutants were generated in this session." : "No mutants found in " + root + "."),
                    "Mutants", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // DataLoaded stays false here, so the caller can tell that the form has nothing to
                // show.
                return;
            }

            listViewMutants.BeginUpdate();
            foreach (MutantEntry entry in entries)
            {
                ListViewItem item = new ListViewItem(entry.Folder);
                item.SubItems.Add(entry.Mutant.MutMethod);
                listViewMutants.Items.Add(item);
            }
            listViewMutants.EndUpdate();
            // Selecting the first row raises SelectedIndexChanged, which fills the details label
            // and both code panes.
            listViewMutants.Items[0].Selected = true;
            dataLoaded = true;
        }

        private void loadMutants(string root, bool currentSessionOnly)
        {
            // One serializer is built and reused for every folder.
            XmlSerializer serializer = new XmlSerializer(typeof(DiagnosticMutant));
            foreach (string dir in Directory.GetDirectories(root))
            {
                string info = Path.Combine(dir, "mutant.mutInfo");
                string readme = Path.Combine(dir, "readme.txt");
                // The output and statistics folders, and anything else, hold no mutant description.
                if (!File.Exists(info) || !File.Exists(readme))
                    continue;

                MutantEntry entry = new MutantEntry();
                // Only the folder's own name, not its full path, is shown in the Mutant column.
                entry.Folder = Path.GetFileName(dir);
                try
                {
                    using (StreamReader reader = new StreamReader(info))
                    {
                        entry.Mutant = (DiagnosticMutant)serializer.Deserialize(reader);
                    }
                }
                catch (InvalidOperationException)
                {
                    // XmlSerializer reports bad XML as InvalidOperationException, so a folder with
                    // an unreadable mutInfo is skipped and the scan goes on.
                    continue;
                }
                // Each line starting with "Original: " or "Mutant: " sets the matching path. If a
                // prefix appears more than once, the last line wins. If it is absent, the path
                // stays null, which readLines later shows as file not found.
                foreach (string line in File.ReadAllLines(readme))
                {
                    if (line.StartsWith("Original: "))
                        entry.OriginalFile = line.Substring("Original: ".Length);
                    else if (line.StartsWith("Mutant: "))
                        entry.MutantFile = line.Substring("Mutant: ".Length);
                }

                // The session filter runs after both files are read, so a folder outside the
                // session is still parsed before it is dropped.
                if (currentSessionOnly && !isInCurrentSession(entry.Mutant))
                    continue;
                entries.Add(entry);
            }

            // Sort order is ProgramPath, then operator Name, then Number. Strings are compared
            // ordinally, so upper-case letters sort before lower-case ones; for example, "ROR"
            // comes before "aor".
            entries.Sort(delegate(MutantEntry a, MutantEntry b)
            {
                int c = string.Compare(a.Mutant.ProgramPath, b.Mutant.ProgramPath, StringComparison.Ordinal);
                if (c == 0)
                    c = string.Compare(a.Mutant.Name, b.Mutant.Name, StringComparison.Ordinal);
                if (c == 0)
                    c = a.Mutant.Number.CompareTo(b.Mutant.Number);
                return c;
            });
        }

        /// <summary>
        /// A folder belongs to this session when a run of the session recorded the same mutant of
        /// the same program (a later run writes the mutant with that name into the same folder).
        /// </summary>
        private bool isInCurrentSession(DiagnosticMutant dm)
        {
            // A linear scan over every mutant of every run; a match needs Name, Number and
            // ProgramPath all equal.
            foreach (DiagnosticRun run in MutationManager.MutationManager.Me.Session.Runs)
            {
                foreach (DiagnosticMutant m in run.Mutants.ToArray())
                {
                    if (m.Name == dm.Name && m.Number == dm.Number && m.ProgramPath == dm.ProgramPath)
                        return true;
                }
            }
            return false;
        }

        private void listViewMutants_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewMutants.SelectedIndices.Count == 0)
                return;
            // The row index also indexes entries, which holds because rows were added in the order
            // of entries.
            MutantEntry entry = entries[listViewMutants.SelectedIndices[0]];
            DiagnosticMutant dm = entry.Mutant;

            // The "\n" puts coverage and compile status on the label's second line; IsAlive is
            // reported as whether the mutant compiles.
            labelDetails.Text = "Operator " + dm.Name + ", mutant " + dm.Number + " in " + dm.MutNamespace + "." + dm.MutClass + "." + dm.MutMethod +
                ", original lines " + dm.StartLine + "-" + dm.EndLine +
                "\nCovered by the tests: " + (dm.IsCovered ? "yes" : "no") + ", compiles: " + (dm.IsAlive ? "yes" : "no");
            labelOriginal.Text = "Original: " + entry.OriginalFile;
            labelMutant.Text = "Mutant: " + entry.MutantFile;

            string[] original = readLines(entry.OriginalFile);
            string[] mutant = readLines(entry.MutantFile);

            // The mutated lines of the original are marked. The mutant is the whole file written
            // out again from its syntax tree, so in it the lines the original does not hold are
            // marked.
            fillCode(listViewOriginal, original, delegate(int line, string text) { return line >= dm.StartLine && line <= dm.EndLine; });
            // Lines are compared after trimming, so a change in indentation alone does not mark a
            // line. A mutated line whose text matches any line of the original is not marked; for
            // example, changing "a++;" to "a--;" goes unmarked if "a--;" already occurs in the
            // original.
            HashSet<string> originalLines = new HashSet<string>();
            foreach (string line in original)
                originalLines.Add(line.Trim());
            fillCode(listViewMutant, mutant, delegate(int line, string text) { return !originalLines.Contains(text.Trim()); });
        }

        private static string[] readLines(string file)
        {
            // A null path, from a readme without that entry, and a missing file both produce a
            // one-line placeholder, so the pane still shows something.
            if (file == null || !File.Exists(file))
                return new string[] { "(file not found: " + file + ")" };
            return File.ReadAllLines(file);
        }

        private static void fillCode(ListView view, string[] lines, Func<int, string, bool> marked)
        {
            // Index of the first marked line, or -1 when no line is marked; in that case the view
            // is not scrolled.
            int first = -1;
            view.BeginUpdate();
            view.Items.Clear();
            for (int i = 0; i < lines.Length; i++)
            {
                // Line numbers are 1-based, matching the StartLine and EndLine values the marked
                // test compares against.
                ListViewItem item = new ListViewItem((i + 1).ToString());
                item.SubItems.Add(lines[i].Replace("\t", "    "));
                if (marked(i + 1, lines[i]))
                {
                    item.BackColor = System.Drawing.Color.LightSalmon;
                    if (first < 0)
                        first = i;
                }
                view.Items.Add(item);
            }
            view.EndUpdate();
            if (first >= 0)
                view.EnsureVisible(first);
        }
    }
}
