/*
 * A framed panel that scrolls one content control inside a viewport, with an optional header above
 * it that scrolls only sideways and an optional margin at its left that scrolls only up and down.
 * Scrolling works by moving these controls to negative offsets taken from the scroll bar values.
 * SetContent installs the three parts. Recalculate lays out the viewport, header, margin and bars
 * whenever the panel, viewport, content or font changes, then clamps the scroll values to the new
 * sizes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Widgets
{
	public class ScrollPanel : FramedControl
	{
		private Panel viewport;

		private Panel headerPanel;

		private Panel marginPanel;

		private Control content;

		private Control header;

		private Control margin;

		private VScrollBar vScrollBar;

		private HScrollBar hScrollBar;

		public VScrollBar VerticalScrollBar
		{
			get
			{
				return this.vScrollBar;
			}
		}

		public HScrollBar HorizontalScrollBar
		{
			get
			{
				return this.hScrollBar;
			}
		}

		public ScrollPanel() : base()
		{
			this.hScrollBar = new HScrollBar();
			this.vScrollBar = new VScrollBar();
			this.viewport = new Panel();
			this.headerPanel = new Panel();
			this.marginPanel = new Panel();
			// A placeholder panel stands in for the content until SetContent runs, so the scroll
			// handlers and Recalculate always have a content control to read.
			this.content = new Panel();
			this.viewport.BackColor = Color.Empty;
			this.headerPanel.BackColor = Color.Empty;
			this.marginPanel.BackColor = Color.Empty;
			base.SuspendLayout();
			this.vScrollBar.Width = SystemInformation.VerticalScrollBarWidth;
			this.hScrollBar.Height = SystemInformation.HorizontalScrollBarHeight;
			this.vScrollBar.ValueChanged += new EventHandler(this.OnVerticalValueChanged);
			this.hScrollBar.ValueChanged += new EventHandler(this.OnHorizontalValueChanged);
			this.viewport.Resize += new EventHandler(this.OnViewportResize);
			this.viewport.Click += new EventHandler(this.OnPartClick);
			base.Controls.AddRange(new Control[]
			{
				this.viewport,
				this.marginPanel,
				this.headerPanel,
				this.vScrollBar,
				this.hScrollBar
			});
			base.ResumeLayout(false);
		}

		/// <summary>
		/// The header panel takes the header's height and the margin panel takes the margin's
		/// width, and passing null for either hides that part. Each call subscribes to the new
		/// center control's Resize event, and clicks on the header or margin move focus to the
		/// content.
		/// </summary>
		public void SetContent(Control center, Control header, Control margin)
		{
			this.viewport.Controls.Clear();
			this.content = center;
			this.content.Location = new Point(0, 0);
			this.viewport.Controls.Add(this.content);
			center.Resize += new EventHandler(this.OnContentResize);
			if (header != null)
			{
				this.headerPanel.Controls.Clear();
				this.header = header;
				this.header.Location = new Point(0, 0);
				this.headerPanel.Controls.Add(this.header);
				this.headerPanel.Height = this.header.Height;
				this.header.Click += new EventHandler(this.OnPartClick);
			}
			else
			{
				this.header = null;
				this.headerPanel.Height = 0;
			}
			if (margin != null)
			{
				this.marginPanel.Controls.Clear();
				this.margin = margin;
				this.margin.Location = new Point(0, 0);
				this.marginPanel.Controls.Add(this.margin);
				this.marginPanel.Width = this.margin.Width;
				this.margin.Click += new EventHandler(this.OnPartClick);
			}
			else
			{
				this.margin = null;
				this.marginPanel.Width = 0;
			}
			this.Recalculate();
		}

		private void OnVerticalValueChanged(object sender, EventArgs e)
		{
			this.content.Top = -this.vScrollBar.Value;
			if (this.margin != null)
			{
				this.margin.Top = -this.vScrollBar.Value;
			}
		}

		private void OnHorizontalValueChanged(object sender, EventArgs e)
		{
			this.content.Left = -this.hScrollBar.Value;
			if (this.header != null)
			{
				this.header.Left = -this.hScrollBar.Value;
			}
		}

		private void OnViewportResize(object sender, EventArgs e)
		{
			this.Recalculate();
		}

		private void OnContentResize(object sender, EventArgs e)
		{
			this.Recalculate();
		}

		/// <summary>
		/// Each bar is shown only when the content is larger than the viewport in its direction.
		/// The viewport gets the client area less the padding, header height, margin width and bar
		/// thickness: a client 300 wide with HorizontalTotal 4, a margin of 40 and a vertical bar
		/// 17 wide leaves it 239 wide.
		/// </summary>
		public override void Recalculate()
		{
			Rectangle clientRectangle = base.ClientRectangle;
			int headerHeight = this.headerPanel.Height;
			int marginWidth = this.marginPanel.Width;
			int hBarHeight = SystemInformation.HorizontalScrollBarHeight;
			int vBarWidth = SystemInformation.VerticalScrollBarWidth;
			// These checks use the viewport size from the previous layout. Setting the viewport
			// size below raises its Resize event when the size changes, which runs Recalculate
			// again with the new size.
			if (this.content.Height <= this.viewport.Height)
			{
				vBarWidth = 0;
			}
			if (this.content.Width <= this.viewport.Width)
			{
				hBarHeight = 0;
			}
			if (this.content.Height <= this.viewport.Height)
			{
				this.vScrollBar.Visible = false;
			}
			else
			{
				this.vScrollBar.Visible = true;
				this.vScrollBar.Location = new Point(clientRectangle.Width - vBarWidth - base.ContentPadding.Right, base.ContentPadding.Top);
				this.vScrollBar.Size = new Size(vBarWidth, clientRectangle.Height - base.ContentPadding.VerticalTotal - hBarHeight);
			}
			if (this.content.Width <= this.viewport.Width)
			{
				this.hScrollBar.Visible = false;
			}
			else
			{
				this.hScrollBar.Visible = true;
				this.hScrollBar.Location = new Point(base.ContentPadding.Left, clientRectangle.Height - hBarHeight - base.ContentPadding.Bottom);
				this.hScrollBar.Size = new Size(clientRectangle.Width - base.ContentPadding.HorizontalTotal - vBarWidth, hBarHeight);
			}
			if (this.header == null)
			{
				headerHeight = 0;
				this.headerPanel.Visible = false;
			}
			else
			{
				this.headerPanel.Visible = true;
				this.headerPanel.Location = new Point(marginWidth + base.ContentPadding.Left, base.ContentPadding.Top);
				this.headerPanel.Size = new Size(clientRectangle.Width - base.ContentPadding.HorizontalTotal - marginWidth - vBarWidth, headerHeight);
			}
			if (this.margin == null)
			{
				marginWidth = 0;
				this.marginPanel.Visible = false;
			}
			else
			{
				this.marginPanel.Visible = true;
				this.marginPanel.Location = new Point(base.ContentPadding.Left, headerHeight + base.ContentPadding.Top);
				this.marginPanel.Size = new Size(marginWidth, clientRectangle.Height - base.ContentPadding.VerticalTotal - headerHeight - hBarHeight);
			}
			this.viewport.Location = new Point(marginWidth + base.ContentPadding.Left, headerHeight + base.ContentPadding.Top);
			this.viewport.Size = new Size(clientRectangle.Width - base.ContentPadding.HorizontalTotal - marginWidth - vBarWidth, clientRectangle.Height - base.ContentPadding.VerticalTotal - headerHeight - hBarHeight);
			this.UpdateScrollBars();
		}

		/// <summary>
		/// Maximum is the last content pixel and LargeChange is the visible span, so the scrollable
		/// range matches the part of the content that lies outside the viewport. Applying the
		/// current values again clamps them after the content or viewport has shrunk.
		/// </summary>
		private void UpdateScrollBars()
		{
			this.vScrollBar.Maximum = Math.Max(0, this.content.Height - 1);
			this.hScrollBar.Maximum = Math.Max(0, this.content.Width - 1);
			if (this.viewport.Height > 0)
			{
				this.vScrollBar.LargeChange = this.viewport.Height;
			}
			if (this.viewport.Width > 0)
			{
				this.hScrollBar.LargeChange = this.viewport.Width;
			}
			this.SetVerticalValue(this.vScrollBar.Value);
			this.SetHorizontalValue(this.hScrollBar.Value);
		}

		private void SetVerticalValue(int value)
		{
			// The usable top value is Maximum minus LargeChange plus one. For example, content 500
			// high in a viewport 200 high gives a Maximum of 499 and a limit of 300.
			int val = this.vScrollBar.Maximum - this.vScrollBar.LargeChange + 1;
			int min = this.vScrollBar.Minimum;
			this.vScrollBar.Value = Math.Max(min, Math.Min(val, value));
		}

		private void SetHorizontalValue(int value)
		{
			int val = this.hScrollBar.Maximum - this.hScrollBar.LargeChange + 1;
			int min = this.hScrollBar.Minimum;
			this.hScrollBar.Value = Math.Max(min, Math.Min(val, value));
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			// Delta is positive when the wheel rolls away from the user, so that scrolls up. The
			// move is SmallChange times Delta pixels before clamping: one notch of 120 with
			// SmallChange 1 moves 120 pixels.
			this.SetVerticalValue(this.vScrollBar.Value - this.vScrollBar.SmallChange * e.Delta);
		}

		public Point ScrollOffset
		{
			get
			{
				// The content sits at negative coordinates while scrolled, so negating its
				// location gives the scroll position.
				return new Point(-this.content.Left, -this.content.Top);
			}
		}

		public Size ViewportSize
		{
			get
			{
				return this.viewport.Size;
			}
		}

		public Rectangle ViewportRect
		{
			get
			{
				// The part of the content that is currently visible, in content coordinates.
				return new Rectangle(this.ScrollOffset, this.ViewportSize);
			}
		}

		public Size ContentSize
		{
			get
			{
				return this.content.Size;
			}
		}

		/// <summary>
		/// r is in content coordinates and is clipped to the content first. The bottom is brought
		/// into view before the top, so a rectangle taller than the viewport ends with its top
		/// showing. A viewport 200 high at top 0, with r running from 250 to 300, gives a top of
		/// 100.
		/// </summary>
		public void ScrollIntoView(Rectangle r)
		{
			r.Intersect(this.content.ClientRectangle);
			int top = -this.content.Top;
			int left = -this.content.Left;
			if (r.Bottom > top + this.ViewportSize.Height)
			{
				top = Math.Max(0, r.Bottom - this.ViewportSize.Height);
			}
			if (r.Top < top)
			{
				top = r.Top;
			}
			if (r.Right > left + this.ViewportSize.Width)
			{
				left = Math.Max(0, r.Right - this.ViewportSize.Width);
			}
			if (r.Left < left)
			{
				left = r.Left;
			}
			this.SetVerticalValue(top);
			this.SetHorizontalValue(left);
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			if (this.header != null)
			{
				// The header's height may have changed with the font, so the header panel is
				// resized to match before the layout is redone.
				this.headerPanel.Height = this.header.Height;
			}
			this.Recalculate();
		}

		private void OnPartClick(object sender, EventArgs e)
		{
			if (this.content != null)
			{
				this.content.Focus();
			}
		}
	}
}
