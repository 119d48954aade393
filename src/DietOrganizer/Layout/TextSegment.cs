/*
 * A layout box that paints one slice of a text run's text, from the start of its start line
 * through the break at its end line, using the run's style and parent.
 */
using System.Drawing;
using App.Model;

namespace DietOrganizer.Layout
{
	public class TextSegment : LayoutBox
	{
		private TextRun textRun;
		private int startLine;
		private int endLine;
		private int offset;
		public TextRun TextRun
		{
            get
            {
                return this.textRun;
            }
        }
		public int StartLine
		{
            get
            {
                return this.startLine;
            }
        }
		public int EndLine
		{
            get
            {
                return this.endLine;
            }
        }
		public int Offset
		{
            get
            {
                return this.offset;
            }
        }

		/// <summary>
		/// The segment paints the words startLine through endLine of textRun; offset is the index
		/// of its first character in the run's text. Style and parent box are the run's.
		/// </summary>
		public TextSegment(TextRun textRun, int startLine, int endLine, int offset)
		{
			this.textRun = textRun;
			this.startLine = startLine;
			this.endLine = endLine;
			this.offset = offset;
			base.Style = textRun.Style;
			base.Parent = textRun.Parent;
		}

		/// <summary>
		/// Does nothing; a segment computes no widths of its own.
		/// </summary>
		public override void UpdateMinMaxWidth(Graphics g)
		{
		}

		public override void Layout(Graphics g, int width)
		{
		}
		public override void Paint(Graphics g, int x, int y)
		{
			int idx1 = 0;

			// The code treats each BreakIndexes entry as the index of a line's last character, so
			// idx2 is inclusive and the next line starts one past the previous entry.
			int idx2 = this.textRun.BreakIndexes[this.endLine];
			if (this.startLine != 0)
			{
				idx1 = this.textRun.BreakIndexes[this.startLine - 1] + 1;
			}
			// Example: BreakIndexes 4, 10 with startLine 1 and endLine 1 gives idx1 5 and idx2 10,
			// so 6 characters are taken starting at index 5.
			string toPaint = this.textRun.Text.Substring(idx1, idx2-idx1+1);
			Rectangle rect = new Rectangle(base.Left + x, base.Top + y, base.Width, base.Height);
			StringFormat format = new StringFormat (StringFormat.GenericTypographic);
			// NoClip lets glyphs that overhang the box still be drawn.
			format.FormatFlags = StringFormatFlags.NoClip;
			// The background is filled only when it differs from the parent's; otherwise the
			// parent's painting shows through.
			if (base.Parent.BackColor != this.BackColor)
				g.FillRectangle(this.BackColor, rect);
			g.DrawString(toPaint, base.Font, base.ForeColor, rect, format);
			format.Dispose();
		}
	}
}
