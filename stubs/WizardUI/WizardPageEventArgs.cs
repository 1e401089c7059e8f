// Stand-in for the Wizard.UI wizard framework (outside library, not served by any registry):
// the argument handed to WizardPage.OnWizardNext.
using System;

namespace Wizard.UI
{
    public class WizardPageEventArgs : EventArgs
    {
        /// <summary>Set by the base OnWizardNext; a page that does not call it keeps the sheet where it is.</summary>
        internal bool Proceed;
    }
}
