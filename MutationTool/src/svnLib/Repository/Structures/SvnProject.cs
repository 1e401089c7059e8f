using System.Collections.Generic;
using System.Windows.Forms;

namespace svnLib.Repository.Structures
{
    /// <summary>
    /// The listing of one repository folder at one revision.
    /// </summary>
    internal class SvnProject
    {
        public List<string> Items;
        public Revision Revision;
        public string Name;
        public string ShortName;

        /// <summary>
        /// A root node "&lt;revision&gt;: &lt;ShortName&gt;" with one child per item; folder items
        /// (ending in '/') get image 1 (2 when selected), files image 0.
        /// </summary>
        public TreeNode getTreeNode()
        {
            string text = Revision.number + ": " + ShortName;
            if (Revision.user != null)
                text += "  " + Revision.user + ", " + Revision.date;
            TreeNode root = new TreeNode(text, 1, 2);
            foreach (string item in Items)
            {
                if (item.EndsWith("/"))
                    root.Nodes.Add(new TreeNode(item, 1, 2));
                else
                    root.Nodes.Add(new TreeNode(item, 0, 0));
            }
            return root;
        }
    }
}
