// Stand-in for the Wizard.UI wizard framework (outside library, not served by any registry):
// an inner page with a banner (title and subtitle) across its top.
using System.Drawing;
using System.Windows.Forms;

namespace Wizard.UI
{
    /// <summary>
    /// Docks a 64-pixel banner across the page top; setting Title or Subtitle repaints it with a
    /// bold title, the subtitle wrapped below it, and a two-line rule along its bottom edge.
    /// </summary>
    public class InternalWizardPage : WizardPage
    {
        private readonly Banner banner;

        public InternalWizardPage()
        {
            banner = new Banner();
            banner.Dock = DockStyle.Top;
            banner.Size = new Size(486, 64);
            Controls.Add(banner);
        }

        public Banner Banner
        {
            get { return banner; }
        }
    }

    public class Banner : Control
    {
        private string title = "";
        private string subtitle = "";

        public Banner()
        {
            BackColor = Color.White;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public string Title
        {
            get { return title; }
            set { title = value ?? ""; Invalidate(); }
        }

        public string Subtitle
        {
            get { return subtitle; }
            set { subtitle = value ?? ""; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                TextRenderer.DrawText(e.Graphics, title, bold, new Point(16, 12), ForeColor);
                TextRenderer.DrawText(e.Graphics, subtitle, Font,
                    new Rectangle(32, 32, Width - 40, Height - 34), ForeColor, TextFormatFlags.WordBreak);
            }
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, Height - 2, Width, Height - 2);
            e.Graphics.DrawLine(SystemPens.ControlLightLight, 0, Height - 1, Width, Height - 1);
        }
    }
}
