using System.Collections.Generic;
using System.Windows.Forms;

namespace svnLib.Repository.Visualisation
{
    /// <summary>
    /// The projects picked in the repository browser, one "revision| url" entry each; the checked
    /// entries are the selection. Closing only hides the window, so it can be shown again.
    /// </summary>
    public class SelectionList : Form
    {
        private CheckedListBox projectsList;

        public SelectionList()
        {
            projectsList = new CheckedListBox();
            projectsList.Dock = DockStyle.Fill;
            projectsList.CheckOnClick = true;
            Controls.Add(projectsList);
            ClientSize = new System.Drawing.Size(400, 200);
            Text = "Selected projects";
            FormClosing += delegate(object sender, FormClosingEventArgs e)
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    Hide();
                }
            };
        }

        public void AddProject(string project)
        {
            projectsList.Items.Add(project, true);
        }

        public List<string> getSelectedProjects()
        {
            List<string> selected = new List<string>();
            foreach (object item in projectsList.CheckedItems)
                selected.Add(item.ToString());
            return selected;
        }
    }
}
