/*
 * Draws a header bar with its Text on the left and a small close button on the right, whose clicks
 * reach CloseClick subscribers. The constructor gives the button DrawCloseGlyph as its paint
 * handler and turns ShowClose on. Recalculate sizes the bar from the font and padding and places
 * the 12 by 12 button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Widgets
{
	public class ClosableBar : FramedControl
	{
		private ImageButton closeButton;

		private ToolTip toolTip;

		private bool showClose = false;

		/// <summary>
		/// Subscriptions go straight to the close button's Click event, so the bar keeps no handler
		/// list of its own.
		/// </summary>
		public event EventHandler CloseClick
		{
			add
			{
				this.closeButton.Click += value;
			}
			remove
			{
				this.closeButton.Click -= value;
			}
		}

		public ClosableBar() : base()
		{
			this.toolTip = new ToolTip();
			this.closeButton = new ImageButton();
			this.closeButton.SetPaintHandler(new PaintBorderHandler(this.DrawCloseGlyph));
			base.Controls.Add(this.closeButton);
			base.ContentPadding = new Insets(2, 2, 2, 2);
			this.ShowClose = true;
			this.toolTip.SetToolTip(this.closeButton, "Close");
		}

		public bool ShowClose
		{
			get
			{
				return this.showClose;
			}
			set
			{
				this.showClose = value;
				if (value)
				{
					this.closeButton.Visible = true;
				}
				else
				{
					this.closeButton.Visible = false;
				}
			}
		}

		protected override void OnPaintCenter(Graphics g, Rectangle rect)
		{
			StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
			stringFormat.LineAlignment = StringAlignment.Center;
			stringFormat.Alignment = StringAlignment.Near;
			stringFormat.Trimming = StringTrimming.EllipsisCharacter;
			Rectangle layoutRectangle = rect;
			layoutRectangle.X += 4;
			// Taking 22 off the width keeps the text, and its trailing ellipsis, clear of the
			// close button at the right.
			layoutRectangle.Width -= 22;
			using (Brush brush = new SolidBrush(this.ForeColor))
				g.DrawString(this.Text, this.Font, brush, layoutRectangle, stringFormat);
			stringFormat.Dispose();
			BorderPainter.DrawInsetRectangle(g, rect, SystemPens.ControlDark);
		}

		public override void Recalculate()
		{
			base.Height = this.Font.Height + base.ContentPadding.VerticalTotal + 4;
			Rectangle clientRectangle = base.ClientRectangle;
			// The button sits 16 plus the right padding in from the right edge and is centred in
			// the padded height: with client height 21, top padding 2 and VerticalTotal 4, Y is 2
			// + (21 - 4 - 12) / 2 = 4.
			this.closeButton.Bounds = new Rectangle(clientRectangle.Right - 16 - base.ContentPadding.Right, base.ContentPadding.Top + (clientRectangle.Height - base.ContentPadding.VerticalTotal - 12) / 2, 12, 12);
		}

		public void DrawCloseGlyph(Graphics g, Rectangle r)
		{
			using (Pen pen = new Pen(this.ForeColor, 1f))
			{
				BorderPainter.DrawCrossLines(g, r, pen);
			}
		}
	}
}
