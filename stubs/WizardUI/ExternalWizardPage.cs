// Stand-in for the Wizard.UI wizard framework (outside library, not served by any registry):
// an outer (welcome) page with a coloured sidebar down its left edge.
using System.Drawing;
using System.Windows.Forms;

namespace Wizard.UI
{
    public class ExternalWizardPage : WizardPage
    {
        private readonly Control sidebar;

        public ExternalWizardPage()
        {
            BackColor = Color.White;
            sidebar = new Panel();
            sidebar.Dock = DockStyle.Left;
            sidebar.Size = new Size(165, 486);
            sidebar.BackColor = Color.SteelBlue;
            Controls.Add(sidebar);
        }

        public Control Sidebar
        {
            get { return sidebar; }
        }
    }
}
