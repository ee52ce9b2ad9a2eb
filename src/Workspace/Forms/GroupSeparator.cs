/*
 * Label that draws its text in bold, followed by a horizontal line to its right edge.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DordeNia.Workspace.Forms
{
    public sealed class GroupSeparator : Label
    {
        public GroupSeparator()
        {
            this.Font = new Font(this.Font, FontStyle.Bold);
        }

        protected override void Dispose(bool disposing)
        {
            // Captured before base disposal, because the control created this bold font and
            // disposes it itself.
            Font font = this.Font;
            base.Dispose(disposing);
            if (disposing)
                font.Dispose();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            SizeF size = e.Graphics.MeasureString(this.Text, this.Font);
            e.Graphics.DrawString(this.Text, Font, SystemBrushes.ControlText, 0, 0);
            // Text measuring 80 by 16 draws the line at y 8, starting at x 85.
            e.Graphics.DrawLine(SystemPens.ControlDarkDark, new PointF(size.Width + 5, size.Height / 2), new PointF(ClientSize.Width, size.Height / 2));
        }
    }
}
