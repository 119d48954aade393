using System;
using System.Drawing;
using System.Windows.Forms;

namespace Controls
{
    /// <summary>
    /// A view's header control, placed by the main window in the header bar over the content. It
    /// paints its Text (for example the calendar's month title); with no text it is an empty strip.
    /// </summary>
    public class ContentPage : Panel
    {
        public ContentPage()
        {
            this.ForeColor = SystemColors.ControlLightLight;
            this.Font = new Font(Control.DefaultFont, FontStyle.Bold);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (StringFormat f = new StringFormat())
            using (Brush brush = new SolidBrush(this.ForeColor))
            {
                f.Alignment = StringAlignment.Center;
                f.LineAlignment = StringAlignment.Center;
                f.Trimming = StringTrimming.EllipsisCharacter;
                f.FormatFlags = StringFormatFlags.NoWrap;
                e.Graphics.DrawString(this.Text, this.Font, brush, this.ClientRectangle, f);
            }
        }
    }
}
