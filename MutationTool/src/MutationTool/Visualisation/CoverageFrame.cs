/*
 * Reads the mutated file's source from disk and lists it line by line in a monospace list. Lines
 * that the file's coverage data reports as covered are tinted green and counted for the summary
 * label. All of this happens once, in the constructor, and the form keeps no state beyond its
 * controls.
 */
using System;
using System.IO;
using System.Windows.Forms;
using MutationTool.MutationManager;

namespace MutationTool.Visualisation
{
    /// <summary>
    /// Shows a file's source with the lines its coverage counts as covered by the tests marked,
    /// as the generation sees them when only covered code is mutated.
    /// </summary>
    public class CoverageFrame : Form
    {
        private System.Windows.Forms.Label labelSummary;
        private System.Windows.Forms.ListView listViewCode;
        private System.Windows.Forms.ColumnHeader columnLine;
        private System.Windows.Forms.ColumnHeader columnCode;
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
            this.labelSummary = new System.Windows.Forms.Label();
            this.listViewCode = new System.Windows.Forms.ListView();
            this.columnLine = new System.Windows.Forms.ColumnHeader();
            this.columnCode = new System.Windows.Forms.ColumnHeader();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelSummary
            // 
            this.labelSummary.AutoSize = true;
            this.labelSummary.Location = new System.Drawing.Point(12, 9);
            this.labelSummary.Name = "labelSummary";
            this.labelSummary.Size = new System.Drawing.Size(0, 13);
            this.labelSummary.TabIndex = 0;
            // 
            // listViewCode
            // 
            this.listViewCode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewCode.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnLine,
            this.columnCode});
            this.listViewCode.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F);
            this.listViewCode.FullRowSelect = true;
            this.listViewCode.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewCode.Location = new System.Drawing.Point(15, 28);
            this.listViewCode.Name = "listViewCode";
            this.listViewCode.Size = new System.Drawing.Size(657, 392);
            this.listViewCode.TabIndex = 1;
            this.listViewCode.UseCompatibleStateImageBehavior = false;
            this.listViewCode.View = System.Windows.Forms.View.Details;
            // 
            // columnLine
            // 
            this.columnLine.Text = "Line";
            this.columnLine.Width = 50;
            // 
            // columnCode
            // 
            this.columnCode.Text = "Code";
            this.columnCode.Width = 1000;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(597, 430);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // CoverageFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(684, 465);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.listViewCode);
            this.Controls.Add(this.labelSummary);
            this.MinimumSize = new System.Drawing.Size(300, 250);
            this.Name = "CoverageFrame";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Code coverage";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public CoverageFrame(MutatedFile file)
        {
            InitializeComponent();
            this.Text = "Code coverage - " + file.Name;

            // The whole file is read up front, so a missing or unreadable path makes the
            // constructor throw.
            string[] lines = File.ReadAllLines(file.Path);
            int covered = 0;
            // Repainting is suspended while the items are added and resumes at EndUpdate below.
            listViewCode.BeginUpdate();
            for (int i = 0; i < lines.Length; i++)
            {
                // Lines are numbered from 1, as in the syntax tree the coverage is checked against.
                ListViewItem item = new ListViewItem((i + 1).ToString());
                // Tabs become four spaces so indentation stays aligned in the monospace column.
                item.SubItems.Add(lines[i].Replace("\t", "    "));
                if (file.HasCoverageFile && file.isLineCoveredByTests(i + 1, i + 1))
                {
                    item.BackColor = System.Drawing.Color.PaleGreen;
                    covered++;
                }
                listViewCode.Items.Add(item);
            }
            listViewCode.EndUpdate();

            // The count matches the tinted rows, e.g. "12 of 40". Without coverage data no row is
            // tinted.
            if (file.HasCoverageFile)
                labelSummary.Text = "Lines covered by the tests (marked): " + covered + " of " + lines.Length;
            else
                labelSummary.Text = "No coverage data for this file. Assign a coverage file to the solution first.";
        }

        /// <summary>
        /// Escape also lands here, because this button is the form's CancelButton.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
