/*
 * Turns an InheritanceStructure into a TreeView. The constructor adds one node per entry of
 * TopLevelClasses, and makeNode recursively adds a node for each child, so the whole tree is built
 * before the form is shown.
 */
using System;
using System.Windows.Forms;
using MutationTool.TreeAnalizer;

namespace MutationTool.Visualisation
{
    /// <summary>
    /// Shows the class hierarchies of a project or file: each type without a parent in the set is
    /// a root, and the types deriving from it are its children.
    /// </summary>
    public class ClassHierarchyFrame : Form
    {
        private System.Windows.Forms.TreeView treeViewHierarchy;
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
            this.treeViewHierarchy = new System.Windows.Forms.TreeView();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // treeViewHierarchy
            // 
            this.treeViewHierarchy.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewHierarchy.Location = new System.Drawing.Point(12, 12);
            this.treeViewHierarchy.Name = "treeViewHierarchy";
            this.treeViewHierarchy.Size = new System.Drawing.Size(360, 380);
            this.treeViewHierarchy.TabIndex = 0;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Location = new System.Drawing.Point(297, 402);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // ClassHierarchyFrame
            // 
            this.AcceptButton = this.buttonClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(384, 437);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.treeViewHierarchy);
            this.MinimumSize = new System.Drawing.Size(250, 250);
            this.Name = "ClassHierarchyFrame";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Class hierarchies";
            this.ResumeLayout(false);
        }

        #endregion

        public ClassHierarchyFrame(InheritanceStructure structure, string name)
        {
            InitializeComponent();
            this.Text = "Class hierarchies - " + name;

            // BeginUpdate and EndUpdate wrap the additions and ExpandAll, so the tree redraws once
            // instead of once per node; every level is already open when the form appears.
            treeViewHierarchy.BeginUpdate();
            foreach (InheritanceNode node in structure.TopLevelClasses)
            {
                treeViewHierarchy.Nodes.Add(makeNode(node));
            }
            treeViewHierarchy.ExpandAll();
            treeViewHierarchy.EndUpdate();
        }

        private TreeNode makeNode(InheritanceNode node)
        {
            // Only the type name is shown, so types with the same name in different namespaces
            // look identical.
            TreeNode treeNode = new TreeNode(node.NodeType.Name);
            foreach (InheritanceNode child in node.ChildrenNodes)
            {
                treeNode.Nodes.Add(makeNode(child));
            }
            return treeNode;
        }
    }
}
