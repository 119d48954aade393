using System;
using System.Drawing;
using System.Windows.Forms;

namespace Widgets {
	public partial class ColumnHeader {
		/// <summary>
		/// The control whose width the columns fill: the area of the scroll panel that shows the
		/// grid.
		/// </summary>
		private Control owner;

		public Control Owner {
			get { return owner; }
			set {
				if (owner != null)
					owner.Resize -= new EventHandler(OnOwnerResize);
				owner = value;
				if (owner != null)
					owner.Resize += new EventHandler(OnOwnerResize);
				Recalculate();
			}
		}

		/// <summary>
		/// Places the columns side by side from the left edge. When the owner is wider than the
		/// columns, the last column takes the rest of the width.
		/// </summary>
		public override void Recalculate() {
			if (columns == null) {
				base.Recalculate();
				return;
			}
			int height = Font.Height + HEADER_CONST_WIDTH + 2 + ContentPadding.VerticalTotal;
			int x = 0;
			for (int i = 0; i < columns.Count; i++) {
				Column column = (Column)columns[i];
				column.Ordinal = i;
				column.BoundsRect = new Rectangle(x, 0, column.ColumnWidth, height);
				x += column.ColumnWidth;
			}
			if (owner != null && columns.Count > 0 && owner.ClientRectangle.Width > x) {
				Column last = (Column)columns[columns.Count - 1];
				last.BoundsRect.Width += owner.ClientRectangle.Width - x;
				x = owner.ClientRectangle.Width;
			}
			totalWidth = x;
			if (Height != height)
				Height = height;
			if (Width != Math.Max(1, totalWidth))
				Width = Math.Max(1, totalWidth);
			base.Recalculate();
		}

		/// <summary>
		/// Each column is drawn as a raised cell holding its text and image, aligned as its
		/// content asks.
		/// </summary>
		protected override void OnPaintCenter(Graphics g, Rectangle rect) {
			g.FillRectangle(SystemBrushes.Control, ClientRectangle);
			if (columns == null)
				return;
			foreach (Column column in columns) {
				BorderPainter.DrawBevel(g, column.Bounds, true);
				ColumnContent content = column.Header;
				if (content == null)
					continue;
				Rectangle r = column.ContentBounds;
				int x = r.X;
				if (content.Image != null) {
					int iy = r.Y + BorderPainter.AlignOffset(r.Height, content.Image.Height, content.VerticalAlign);
					g.DrawImage(content.Image, x, iy, content.Image.Width, content.Image.Height);
					x += content.Image.Width + 2;
				}
				if (content.Text != null && content.Text.Length > 0) {
					StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
					sf.FormatFlags = StringFormatFlags.NoWrap;
					sf.Trimming = StringTrimming.EllipsisCharacter;
					Size size = Size.Ceiling(g.MeasureString(content.Text, Font, PointF.Empty, sf));
					int width = Math.Max(0, r.Right - x);
					int tx = x + BorderPainter.AlignOffset(width, size.Width, content.HorizontalAlign);
					int ty = r.Y + BorderPainter.AlignOffset(r.Height, size.Height, content.VerticalAlign);
					Rectangle tr = new Rectangle(Math.Max(x, tx), ty, Math.Min(width, size.Width), size.Height);
					g.DrawString(content.Text, Font, SystemBrushes.ControlText, tr, sf);
				}
			}
		}
	}
}
