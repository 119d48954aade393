using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Controls
{
	/// <summary>
	/// Title bar over a chart: the title on the left and a legend of coloured keys on the right.
	/// </summary>
	public class ChartHeader : Control
	{
		private ArrayList legendNames;
		private ArrayList legendColors;

		public ChartHeader()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint |
				ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			this.legendNames = new ArrayList();
			this.legendColors = new ArrayList();
			this.TabStop = false;
			this.BackColor = SystemColors.Control;
			this.Dock = DockStyle.Top;
			this.Height = this.Font.Height + 6;
		}

		/// <summary>
		/// The area of the title bar, in the coordinates of the control that holds it.
		/// </summary>
		public Rectangle GetHeaderBounds()
		{
			return this.Bounds;
		}

		public void AddLegend(string name, Color color)
		{
			this.legendNames.Add(name);
			this.legendColors.Add(color);
			Invalidate();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			this.Height = this.Font.Height + 6;
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle r = this.ClientRectangle;
			using (Brush back = new SolidBrush(this.BackColor))
				g.FillRectangle(back, r);
			g.DrawLine(SystemPens.ControlDark, r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);

			StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
			sf.LineAlignment = StringAlignment.Center;
			sf.Trimming = StringTrimming.EllipsisCharacter;
			sf.FormatFlags = StringFormatFlags.NoWrap;

			// The legend is laid out from the right edge; the title gets what is left.
			int x = r.Right - 4;
			int box = Math.Max(6, this.Font.Height - 6);
			for (int i = this.legendNames.Count - 1; i >= 0; i--)
			{
				string name = (string)this.legendNames[i];
				int w = (int)Math.Ceiling(g.MeasureString(name, this.Font, PointF.Empty, sf).Width) + 2;
				x -= w;
				g.DrawString(name, this.Font, SystemBrushes.ControlText, new RectangleF(x, r.Top, w, r.Height - 1), sf);
				x -= box + 3;
				Rectangle key = new Rectangle(x, r.Top + (r.Height - box) / 2, box, box);
				using (Brush b = new SolidBrush((Color)this.legendColors[i]))
					g.FillRectangle(b, key);
				g.DrawRectangle(SystemPens.ControlDark, key);
				x -= 8;
			}
			Rectangle title = new Rectangle(r.Left + 4, r.Top, Math.Max(0, x - r.Left - 4), r.Height - 1);
			using (Font bold = new Font(this.Font, FontStyle.Bold))
				g.DrawString(this.Text, bold, SystemBrushes.ControlText, title, sf);
		}
	}
}
