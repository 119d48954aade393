using System;
using System.Drawing;
using System.Windows.Forms;

namespace Controls
{
	/// <summary>
	/// Vertical bar gauge: a value against a goal, with the value and the goal written above the
	/// bar and a caption below it. Past the goal the bar turns red.
	/// </summary>
	public class Gauge : Control
	{
		private float value;
		private float goal;
		private string caption;

		private const int Pad = 6;

		public Gauge()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint |
				ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			this.BackColor = Color.White;
			this.TabStop = false;
			this.caption = "";
		}

		public float Value
		{
			get { return this.value; }
			set { this.value = value; Invalidate(); }
		}

		/// <summary>
		/// Zero or less means no goal: the bar is then scaled to the value alone.
		/// </summary>
		public float Goal
		{
			get { return this.goal; }
			set { this.goal = value; Invalidate(); }
		}

		public string Caption
		{
			get { return this.caption; }
			set { this.caption = value == null ? "" : value; Invalidate(); }
		}

		/// <summary>
		/// Width that fits the widest of the texts drawn, with a margin on each side.
		/// </summary>
		public int PreferredWidth
		{
			get
			{
				using (Graphics g = CreateGraphics())
				{
					float w = Math.Max(g.MeasureString(ValueText, this.Font).Width, g.MeasureString(GoalText, this.Font).Width);
					w = Math.Max(w, g.MeasureString(this.caption, this.Font).Width);
					return (int)Math.Ceiling(w) + 2 * Pad;
				}
			}
		}

		private string ValueText
		{
			get { return Math.Round(this.value).ToString(); }
		}

		private string GoalText
		{
			get { return this.goal > 0 ? "of " + Math.Round(this.goal).ToString() : ""; }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle r = this.ClientRectangle;
			using (Brush back = new SolidBrush(this.BackColor))
				g.FillRectangle(back, r);

			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Near;
			int lineHeight = this.Font.Height;
			g.DrawString(ValueText, this.Font, SystemBrushes.WindowText, new RectangleF(r.Left, r.Top + 2, r.Width, lineHeight), sf);
			g.DrawString(GoalText, this.Font, SystemBrushes.GrayText, new RectangleF(r.Left, r.Top + 2 + lineHeight, r.Width, lineHeight), sf);
			g.DrawString(this.caption, this.Font, SystemBrushes.WindowText, new RectangleF(r.Left, r.Bottom - lineHeight - 2, r.Width, lineHeight), sf);

			Rectangle bar = new Rectangle(r.Left + Pad, r.Top + 2 * lineHeight + 6,
				r.Width - 2 * Pad, r.Height - 3 * lineHeight - 12);
			if (bar.Width <= 0 || bar.Height <= 0)
				return;

			// The scale reaches a little past the goal, so the goal mark stays inside the bar.
			float scale = Math.Max(this.goal * 1.25f, this.value);
			if (scale <= 0)
				scale = 1;
			int filled = (int)(bar.Height * Math.Min(1f, Math.Max(0f, this.value) / scale));
			Color fill = (this.goal > 0 && this.value > this.goal) ? Color.IndianRed : Color.SeaGreen;
			using (Brush b = new SolidBrush(fill))
				g.FillRectangle(b, bar.Left, bar.Bottom - filled, bar.Width, filled);
			g.DrawRectangle(SystemPens.ControlDark, bar.Left, bar.Top, bar.Width - 1, bar.Height - 1);
			if (this.goal > 0)
			{
				int y = bar.Bottom - (int)(bar.Height * this.goal / scale);
				using (Pen p = new Pen(Color.Black, 2))
					g.DrawLine(p, bar.Left - 3, y, bar.Right + 2, y);
			}
		}
	}
}
