// Stand-in for the Wizard.UI wizard framework (outside library, not served by any registry):
// the dialog that shows its pages one at a time with Back, Next, Finish and Cancel buttons.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Wizard.UI
{
    /// <summary>
    /// Shows one page at a time in a panel. Next calls the current page's OnWizardNext and moves on
    /// only if that call let the sheet proceed and another page follows; Back steps one page back.
    /// Each move first sizes the sheet to its largest page, never narrower than 340 pixels, then
    /// parents the page, raises SetActive and focuses it. Finish and Cancel close the sheet with OK
    /// or Cancel.
    /// </summary>
    public class WizardSheet : Form
    {
        private const int ButtonBarHeight = 46;

        private readonly ArrayList pages = new ArrayList();
        private readonly Panel pagePanel = new Panel();
        private readonly Label separator = new Label();
        private readonly Button backButton = new Button();
        private readonly Button nextButton = new Button();
        private readonly Button finishButton = new Button();
        private readonly Button cancelButton = new Button();
        private int current = -1;

        public WizardSheet()
        {
            pagePanel.Location = new Point(0, 0);
            separator.BorderStyle = BorderStyle.Fixed3D;
            backButton.Text = "< &Back";
            nextButton.Text = "&Next >";
            finishButton.Text = "&Finish";
            cancelButton.Text = "Cancel";
            backButton.Click += delegate { if (current > 0) ActivatePage(current - 1); };
            nextButton.Click += delegate { MoveNext(); };
            finishButton.Click += delegate { DialogResult = DialogResult.OK; Close(); };
            cancelButton.Click += delegate { DialogResult = DialogResult.Cancel; Close(); };
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { pagePanel, separator, backButton, nextButton, finishButton, cancelButton });
            SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
        }

        /// <summary>The pages in order; read afresh on every move, so pages may edit it while shown.</summary>
        public IList Pages
        {
            get { return pages; }
        }

        internal void SetWizardButtons(WizardButtons buttons)
        {
            backButton.Enabled = (buttons & WizardButtons.Back) != 0;
            nextButton.Enabled = (buttons & WizardButtons.Next) != 0;
            finishButton.Enabled = (buttons & WizardButtons.Finish) != 0;
        }

        /// <summary>
        /// The base runs first: it may scale the form's controls to the font, and the layout below
        /// then sets the sizes that count.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (pages.Count > 0)
                ActivatePage(0);
            else
                FitToPages();
        }

        private void MoveNext()
        {
            if (current < 0 || current >= pages.Count)
                return;
            WizardPageEventArgs args = new WizardPageEventArgs();
            ((WizardPage)pages[current]).OnWizardNext(args);
            if (args.Proceed && current + 1 < pages.Count)
                ActivatePage(current + 1);
        }

        private void ActivatePage(int index)
        {
            FitToPages();
            WizardPage page = (WizardPage)pages[index];
            pagePanel.Controls.Clear();
            page.Location = new Point(0, 0);
            pagePanel.Controls.Add(page);
            current = index;
            page.RaiseSetActive();
            page.Focus();
        }

        /// <summary>Sizes the sheet to its largest page plus the button bar.</summary>
        private void FitToPages()
        {
            Size size = new Size(0, 0);
            foreach (object o in pages)
            {
                Control page = (Control)o;
                size = new Size(Math.Max(size.Width, page.Width), Math.Max(size.Height, page.Height));
            }
            size.Width = Math.Max(size.Width, 4 * 75 + 5 * 8);
            pagePanel.Size = size;
            ClientSize = new Size(size.Width, size.Height + ButtonBarHeight);
            separator.SetBounds(0, size.Height, size.Width, 2);
            foreach (Button b in new[] { backButton, nextButton, finishButton, cancelButton })
                b.Size = new Size(75, 23);
            int y = size.Height + 12;
            cancelButton.Location = new Point(size.Width - 8 - 75, y);
            finishButton.Location = new Point(cancelButton.Left - 8 - 75, y);
            nextButton.Location = new Point(finishButton.Left - 8 - 75, y);
            backButton.Location = new Point(nextButton.Left - 75, y);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (object o in pages)
                    ((Control)o).Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
