/*
 * Header strip that holds an ordered list of columns and lets the user drag column grips to resize
 * them. ColumnCollection is a live view over the header's private list, and every change made
 * through it calls Recalculate. Mouse down on a sizeable column's grip records the start state.
 * Mouse move then rewrites that column's width and raises ColumnResized when the width changes,
 * and mouse up ends the drag.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;



namespace Widgets {
	public partial class ColumnHeader : FramedControl {
		/// <summary>
		/// Width in pixels of the grip at a column's right edge; half of it is also the minimum
		/// column width.
		/// </summary>
		private const int HEADER_CONST_WIDTH = 4;

		// Eventer
		public event ChangeHandler ColumnResized;

		// Variabler
		private ArrayList columns;
		private ColumnCollection columnCollection;

		private int totalWidth;
		private Column resizeColumn;
		private int mousePosX;
		private int startWidth;
		private int headerLeft;
		private bool resizing;

		public ColumnHeader() {
			columns = new ArrayList();
			columnCollection = new ColumnCollection(this);
			totalWidth = 0;
			Border = new BevelBorder();
			base.TabStop = false;
		}

		private void OnOwnerResize(object sender, EventArgs e) {
			// Only growth past totalWidth triggers a recalculation; shrinking the owner leaves the
			// layout alone.
			if (owner.ClientRectangle.Width > totalWidth) {
				Recalculate();
			}
		}

		public ColumnCollection Columns {
			get { return columnCollection; }
		}

		public int TotalWidth {
			get { return totalWidth; }
		}

		private Column GetColumnAt(int x, int y) {
			// Hit test against grips only, not whole columns; the first match in list order wins,
			// and null means no grip is under the point.
			foreach (Column column in columns) {
				Rectangle rh = column.GripBounds;
				if (rh.Contains(x, y)) {
					return column;
				}
			}
			return null;
		}

		protected override void OnMouseMove(MouseEventArgs e) {
			Cursor newCursor = Cursors.Default;

			// When the header has shifted since the drag started, the start width is corrected by
			// the shift, and this move does no resizing or cursor change.
			if (this.headerLeft != Left) {
				// Header control has been moved
				this.startWidth -= this.headerLeft - Left;
				this.headerLeft = Left;
			}
			else {
				if (resizing) {
					newCursor = Cursors.SizeWE;
					int oldWidth = resizeColumn.ColumnWidth;
					// Example: start width 80, pressed at x 100. Moving to x 130 gives 110; moving
					// to x 10 would give -10, which is clamped to 2.
					resizeColumn.ColumnWidth = Math.Max(HEADER_CONST_WIDTH / 2, startWidth + e.X - mousePosX);

					Recalculate();
					Update();
					// The event fires only on an actual width change, not on every mouse move.
					if (resizeColumn.ColumnWidth != oldWidth && ColumnResized != null) {
						ColumnResized();
					}
				}
				else {
					Column column = GetColumnAt(e.X, e.Y);
					if (column != null && column.IsSizeable) {
						newCursor = Cursors.SizeWE;
					}
				}
				Cursor = newCursor;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e) {
			Column column = GetColumnAt(e.X, e.Y);

			if (column != null && column.IsSizeable) {
				resizing = true;
				resizeColumn = column;
				mousePosX = e.X;
				headerLeft = Left;
				startWidth = column.ColumnWidth;
			}
		}

		protected override void OnMouseUp(MouseEventArgs e) {
			if (resizing) {
				resizing = false;
			}
		}

		public class Column {
			internal ColumnContent Label;
			internal int ColumnWidth;
			internal bool IsSizeable;
			internal object TagValue;
			/// <summary>
			/// Ordinal and BoundsRect are not set by the constructors; Index and Bounds only read
			/// them back.
			/// </summary>
			internal int Ordinal;
			internal Rectangle BoundsRect;

			public Column(ColumnContent label, int width, bool sizeable) {
				Label = label;
				ColumnWidth = width;
				IsSizeable = sizeable;
			}

			public Column(string text, int width, bool sizeable) : this(new ColumnContent(text), width, sizeable) {
			}

			public ColumnContent Header {
				get { return Label; }
				set { Label = value; }
			}

			public int Width {
				get { return ColumnWidth; }
				set { ColumnWidth = value; }
			}

			public bool Sizeable {
				get { return IsSizeable; }
				set { IsSizeable = value; }
			}

			public object Tag {
				get { return TagValue; }
				set { TagValue = value; }
			}

			public int Index {
				get { return Ordinal; }
			}

			public Rectangle Bounds {
				get { return BoundsRect; }
			}

			public Rectangle ContentBounds {
				get {
					Rectangle rcResult = BoundsRect;
					// Example: bounds (10, 0, 100, 20) give (14, 1, 92, 16): 4 pixels off each
					// side, 2 off top and bottom, then shifted up one.
					rcResult.Width -= HEADER_CONST_WIDTH * 2;
					rcResult.X += HEADER_CONST_WIDTH;
					rcResult.Inflate(0, -HEADER_CONST_WIDTH / 2);
					rcResult.Y -= 1;
					return rcResult;
				}
			}

			public Rectangle GripBounds {
				get {
					Rectangle rcResult = BoundsRect;
					// Example: bounds (10, 0, 100, 20) give the grip (106, 2, 4, 14) at the right
					// edge, 3 pixels shorter at each end and shifted up one.
					rcResult.X = rcResult.Right - HEADER_CONST_WIDTH;
					rcResult.Width = HEADER_CONST_WIDTH;
					rcResult.Inflate(0, -(HEADER_CONST_WIDTH / 2 + 1));
					rcResult.Y -= 1;
					return rcResult;
				}
			}
		}

		public class ColumnCollection : IEnumerable {
			private ColumnHeader header;

			// Kontruktør
			public ColumnCollection(ColumnHeader headerControl) {
				header = headerControl;
			}

			public int Count {
				get { return header.columns.Count; }
			}

			public void Clear() {
				header.columns.Clear();
				header.Recalculate();
			}

			public void Add(Column column) {
				header.columns.Add(column);
				header.Recalculate();
			}

			public void AddRange(Column[] columns) {
				foreach (Column column in columns) {
					header.columns.Add(column);
				}
				header.Recalculate();
			}

			public void RemoveAt(int index) {
				header.columns.RemoveAt(index);
				header.Recalculate();
			}

			public Column this[int index] {
            get { return (Column) header.columns[index]; }
            set {
                   header.columns[index] = value;
                   header.Recalculate();
                }
			}

			public IEnumerator GetEnumerator() {
				return header.columns.GetEnumerator();
			}
		}
    }
}
