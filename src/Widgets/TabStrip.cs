/*
 * A vertical strip of tabs, one row per tab, with the selected tab highlighted and the tab under
 * the mouse shaded. Tabs live in the tabs list and are changed through TabCollection, where every
 * change calls Recalculate to renumber and restack them. Clicking a tab sets SelectedIndex, which
 * raises SelectedIndexChanged, and painting reads the bounds and index that Recalculate stored on
 * each TabItem.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Widgets
{
	public class TabStrip : FramedControl
	{
		private EventHandler selectedIndexChanged;

		protected ArrayList tabs;

		protected TabStrip.TabCollection tabCollection;

		protected int selectedIndex;

		protected TabStrip.TabItem hoverTab;

		protected bool fillTabs;

		/// <summary>
		/// The Synchronized accessors lock on the strip instance while they combine or remove
		/// handlers.
		/// </summary>
		public event EventHandler SelectedIndexChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.selectedIndexChanged = (EventHandler)Delegate.Combine(this.selectedIndexChanged, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.selectedIndexChanged = (EventHandler)Delegate.Remove(this.selectedIndexChanged, value);
			}
		}

		public TabStrip() : base()
		{
			this.tabs = new ArrayList();
			this.tabCollection = new TabStrip.TabCollection(this);
			this.selectedIndex = 0;
			this.hoverTab = null;
		}

		public TabStrip.TabCollection Tabs
		{
			get
			{
				return this.tabCollection;
			}
		}

		public bool FillTabs
		{
			get
			{
				return this.fillTabs;
			}
			set
			{
				this.fillTabs = value;
			}
		}

		public int SelectedIndex
		{
			get
			{
				return this.selectedIndex;
			}
			// Setting the same index does nothing. There is no range check; SelectedTab is null
			// while the index is past the last tab.
			set
			{
				if (this.selectedIndex != value)
				{
					this.selectedIndex = value;
					if (this.selectedIndexChanged != null)
					{
						// Handlers receive null rather than an EventArgs instance.
						this.selectedIndexChanged(this, null);
					}
					base.Invalidate();
				}
			}
		}

		public TabStrip.TabItem SelectedTab
		{
			get
			{
				TabStrip.TabItem result = null;
				// A negative index passes this check and makes the indexer throw.
				if (this.selectedIndex < this.tabs.Count)
					result = this.Tabs[this.selectedIndex];
				return result;
			}
		}

		/// <summary>
		/// Returns the first tab, in list order, whose bounds contain the point, or null when none
		/// does.
		/// </summary>
		private TabStrip.TabItem TabAt(int x, int y)
		{
			foreach (TabStrip.TabItem result in this.tabs)
			{
				if (result.bounds.Contains(x, y))
				{
					return result;
				}
			}
			return null;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			TabStrip.TabItem tab = this.TabAt(e.X, e.Y);
			if (tab != null)
			{
				this.SelectedIndex = tab.index;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			TabStrip.TabItem tab = this.TabAt(e.X, e.Y);
			// The hover tab changes only when the tab under the pointer is neither the selected
			// tab nor the current hover tab. Moving onto the selected tab therefore leaves the
			// previous hover in place, while moving off all tabs clears it as long as a tab is
			// selected.
			if (tab != this.SelectedTab && tab != this.hoverTab)
			{
				this.hoverTab = tab;
				base.Invalidate();
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			if (this.hoverTab != null)
			{
				this.hoverTab = null;
				base.Invalidate();
			}
			base.OnMouseLeave(e);
		}

		/// <summary>
		/// Numbers the tabs in list order and stacks them top to bottom; with fillTabs the rows
		/// share the whole height.
		/// </summary>
		public override void Recalculate()
		{
			// Resizing can run from the base constructor, before the tab list exists.
			if (this.tabs == null)
				return;
			Rectangle r = base.ContentRectangle;
			// Rows are at least the font height plus 10, and grow to fit the tallest image plus
			// 10. With fillTabs they grow further to an equal share of the content height, so 3
			// tabs in 120 pixels with a 13-pixel font get 40 each. Rows are never shrunk to fit,
			// so tabs can run past the bottom.
			int rowHeight = this.Font.Height + 10;
			foreach (TabStrip.TabItem tab in this.tabs)
			{
				if (tab.label.Image != null)
					rowHeight = Math.Max(rowHeight, tab.label.Image.Height + 10);
			}
			if (this.fillTabs && this.tabs.Count > 0)
				rowHeight = Math.Max(rowHeight, r.Height / this.tabs.Count);
			int y = r.Top;
			for (int i = 0; i < this.tabs.Count; i++)
			{
				TabStrip.TabItem tab = (TabStrip.TabItem)this.tabs[i];
				tab.index = i;
				tab.order = i;
				tab.bounds = new Rectangle(r.Left, y, r.Width, rowHeight);
				y += rowHeight;
			}
			base.Invalidate();
		}

		protected override void OnPaintCenter(Graphics g, Rectangle rect)
		{
			g.FillRectangle(new SolidBrush(this.BackColor), rect);
			foreach (TabStrip.TabItem tab in this.tabs)
			{
				Rectangle r = tab.bounds;
				Color textColor = this.ForeColor;
				if (tab.index == this.selectedIndex)
				{
					g.FillRectangle(SystemBrushes.Highlight, r);
					textColor = SystemColors.HighlightText;
				}
				else if (tab == this.hoverTab)
				{
					g.FillRectangle(SystemBrushes.ControlLight, r);
				}
				BorderPainter.DrawBevel(g, r, true);
				// After a 4-pixel inset on each side, an image takes the left end of the row and
				// the text starts 4 pixels past it: a 100-wide tab leaves 92, and a 16-wide image
				// then leaves 72 for the text.
				r.Inflate(-4, 0);

				Image image = tab.label.Image;
				if (image != null)
				{
					int iy = r.Top + BorderPainter.AlignOffset(r.Height, image.Height, tab.label.VerticalAlign);
					g.DrawImage(image, r.Left, iy, image.Width, image.Height);
					r.X += image.Width + 4;
					r.Width -= image.Width + 4;
				}
				if (tab.label.Text != null)
				{
					StringFormat f = new StringFormat(StringFormat.GenericTypographic);
					f.FormatFlags = StringFormatFlags.NoWrap;
					f.Trimming = StringTrimming.EllipsisCharacter;
					f.LineAlignment = StringAlignment.Center;
					// Only a Center horizontal alignment centres the text; any other value draws
					// it from the left.
					f.Alignment = (tab.label.HorizontalAlign == SortDirection.Center) ? StringAlignment.Center : StringAlignment.Near;
					using (Brush brush = new SolidBrush(textColor))
						g.DrawString(tab.label.Text, this.Font, brush, r, f);
				}
			}
		}

		/// <summary>
		/// One tab, holding its label content and tag, plus the index, order and bounds that
		/// Recalculate fills in once the tab is in a strip.
		/// </summary>
		public class TabItem
		{
			internal ColumnContent label;

			internal int index;

			internal int order;

			internal Rectangle bounds;

			internal object tag;

			public TabItem(ColumnContent label)
			{
				this.label = label;
			}

			public TabItem(string text) : this(new ColumnContent(text))
			{
			}

			public TabItem(string text, Image image) : this(new ColumnContent(text, image, SortDirection.Center, SortDirection.Near))
			{
			}

			public TabItem(Image image) : this(new ColumnContent(image))
			{
			}

			public object Tag
			{
				get
				{
					return this.tag;
				}
				set
				{
					this.tag = value;
				}
			}

			public ColumnContent Label
			{
				get
				{
					return this.label;
				}
				set
				{
					this.label = value;
				}
			}

			public int Index
			{
				get
				{
					return this.index;
				}
			}

			public Rectangle Bounds
			{
				get
				{
					return this.bounds;
				}
			}
		}

		/// <summary>
		/// Edits the owning strip's tab list. Every change calls Recalculate, and AddRange calls it
		/// only once, after all the tabs are added.
		/// </summary>
		public class TabCollection
		{
			private TabStrip owner;

			public TabCollection(TabStrip XTabControl)
			{
				this.owner = XTabControl;
			}

			public int Count
			{
				get
				{
					return this.owner.tabs.Count;
				}
			}

			public void Clear()
			{
				this.owner.tabs.Clear();
				this.owner.Recalculate();
			}

			public void Add(TabStrip.TabItem Tab)
			{
				this.owner.tabs.Add(Tab);
				this.owner.Recalculate();
			}

			public void AddRange(TabStrip.TabItem[] Tabs)
			{
				foreach (TabStrip.TabItem value in Tabs)
				{
					this.owner.tabs.Add(value);
				}
				this.owner.Recalculate();
			}

			public void RemoveAt(int index)
			{
				this.owner.tabs.RemoveAt(index);
				this.owner.Recalculate();
			}

			public TabStrip.TabItem this[int index]
			{
				get
				{
					return (TabStrip.TabItem)this.owner.tabs[index];
				}
				set
				{
					this.owner.tabs[index] = value;
					this.owner.Recalculate();
				}
			}

			public IEnumerator GetEnumerator()
			{
				return this.owner.tabs.GetEnumerator();
			}
		}
	}
}
