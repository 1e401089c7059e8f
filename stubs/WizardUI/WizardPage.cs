// Stand-in for the Wizard.UI wizard framework (outside library, not served by any registry):
// the base of every wizard page.
using System.ComponentModel;
using System.Windows.Forms;

namespace Wizard.UI
{
    public class WizardPage : UserControl
    {
        /// <summary>Raised each time the sheet shows the page, after the page is parented.</summary>
        public event CancelEventHandler SetActive;

        internal void RaiseSetActive()
        {
            CancelEventHandler handler = SetActive;
            if (handler != null)
                handler(this, new CancelEventArgs());
        }

        /// <summary>Asks the sheet showing this page to enable exactly these buttons.</summary>
        protected void SetWizardButtons(WizardButtons buttons)
        {
            WizardSheet sheet = FindForm() as WizardSheet;
            if (sheet != null)
                sheet.SetWizardButtons(buttons);
        }

        /// <summary>Moves the sheet on; an override that returns without calling it keeps the sheet on the page.</summary>
        public virtual void OnWizardNext(WizardPageEventArgs e)
        {
            e.Proceed = true;
        }
    }
}
