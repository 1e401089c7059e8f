// Stand-in for the Wizard.UI wizard framework (outside library, not served by any registry):
// the buttons a page asks the sheet to enable.
using System;

namespace Wizard.UI
{
    [Flags]
    public enum WizardButtons
    {
        Back = 1,
        Next = 2,
        Finish = 4
    }
}
