/*
 * A grid whose rows are drawn from per-type templates: a row of type n is painted and edited using
 * entry n of RowTypes. Each template lists cells spanning column ranges of the ColumnHeader, plus
 * the edit fields the row offers. Recalculate turns each cell's column range into pixel bounds and
 * passes them on to the cell's field; OnPaintRow then fills the cells, draws separator lines and
 * outlines the focused field. BeginEdit and EndEdit do nothing here, and ValidateEdit always
 * accepts.
 */
using System;
using System.Collections;
using System.Drawing;
using Core;
using App.Model;

namespace Widgets
{
	public class GridControl : EditableGrid
	{
		protected ColumnHeader columns;

		/// <summary>
		/// Position in this list is the row type: entry n is the template for rows whose RowType is
		/// n.
		/// </summary>
		protected ArrayList rows;

		public GridControl() : base()
		{
			this.columns = new ColumnHeader();
			this.rows = new ArrayList();
		}

		public ColumnHeader Columns
		{
			get
			{
				return this.columns;
			}
			set
			{
				this.columns = value;
			}
		}

		public ArrayList RowTypes
		{
			get
			{
				return this.rows;
			}
		}

		/// <summary>
		/// A selected row is filled with the highlight color and its cell colors are skipped.
		/// Otherwise each cell is filled from just past the previous cell's right edge to its own,
		/// so a gap between cells takes the next cell's color. With cells ending at x 49 and 99,
		/// the fills cover 0 to 49 and 50 to 99, and vertical lines are drawn at 49 and 99.
		/// </summary>
		protected override void OnPaintRow(Graphics g, RowGrid.GridRow row)
		{
			if (row.IsSelected)
			{
				g.FillRectangle(SystemBrushes.Highlight, row.Area);
			}
			Pen pen = new Pen(SystemColors.Control);
			g.DrawLine(pen, row.Area.Left, row.Area.Bottom - 1, row.Area.Right, row.Area.Bottom - 1);
			// row.RowType must be a valid index into RowTypes, or the ArrayList indexer throws.
			GridControl.GridRow gridRow = (GridControl.GridRow)this.rows[row.RowType];
			int left = 0;
			IEnumerator enumerator = gridRow.Cells.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					GridControl.GridCell cell = (GridControl.GridCell)enumerator.Current;
					if (!row.IsSelected)
					{
						using (SolidBrush brush = new SolidBrush(cell.Color))
						{
							g.FillRectangle(brush, left, row.Area.Y, cell.Bounds.Right - left, row.Area.Height - 1);
						}
					}
					g.DrawLine(pen, cell.Bounds.Right, row.Area.Top, cell.Bounds.Right, row.Area.Bottom - 1);
					left = cell.Bounds.Right + 1;
				}
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			Pen whitePen = new Pen(Color.White);
			Pen blackPen = new Pen(Color.Black);
			// The focus outline appears only on the current row while the grid has focus. It is a
			// black rectangle with a white one inside, drawn around the whole row when its type
			// has no fields and otherwise around the active field moved into the row's position.
			if (row == this.CurrentRow && this.focused)
			{
				if (this.GetFieldCount(row.RowType) == 0)
				{
					Rectangle rectangle = row.Area;
					// Taking 2 off the height keeps the outline above the row's bottom separator
					// line, and taking 1 off the width keeps its right edge inside the row.
					rectangle.Height -= 2;
					rectangle.Width -= 1;
					g.DrawRectangle(blackPen, rectangle);
					rectangle.Inflate(-1, -1);
					g.DrawRectangle(whitePen, rectangle);
				}
				else if (this.ActiveField != null)
				{
					Rectangle r = this.ActiveField.Bounds;
					r.Offset(row.Area.X, row.Area.Y);
					r.Height--;
					r.Width--;
					g.DrawRectangle(blackPen, r);
					r.Inflate(-1, -1);
					g.DrawRectangle(whitePen, r);
				}
			}
			pen.Dispose();
			whitePen.Dispose();
			blackPen.Dispose();
		}

		public override int GetFieldCount(int type)
		{
			GridControl.GridRow row = (GridControl.GridRow)this.rows[type];
			return row.Fields.Count;
		}

		/// <summary>
		/// Returns null when the row type has no fields, so that type has no active field; a
		/// non-empty list is indexed with no range check here.
		/// </summary>
		public override EditableGrid.EditField GetField(int type, int index)
		{
			GridControl.GridRow row = (GridControl.GridRow)this.rows[type];
			EditableGrid.EditField result;
			if (row.Fields.Count == 0)
			{
				result = null;
			}
			else
			{
				result = row.Fields[index];
			}
			return result;
		}

		/// <summary>
		/// Sizes the grid to the header's total width, then gives every cell bounds that run from
		/// its start column's left edge to its end column's right edge, less one pixel: start X 0
		/// and end Right 100 give width 99. Height comes from GetRowHeight for the row's type.
		/// Nothing after base.Recalculate runs when Columns is null.
		/// </summary>
		public override void Recalculate()
		{
			base.Recalculate();
			if (this.columns != null)
			{
				this.columns.Recalculate();
				base.Width = this.columns.TotalWidth;
				IEnumerator enumerator = this.rows.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						GridControl.GridRow row = (GridControl.GridRow)enumerator.Current;
						IEnumerator enumerator2 = row.Cells.GetEnumerator();
						try
						{
							while (enumerator2.MoveNext())
							{
								GridControl.GridCell cell = (GridControl.GridCell)enumerator2.Current;
								cell.Bounds = new Rectangle(this.columns.Columns[cell.StartColumn].Bounds.X, 0, this.columns.Columns[cell.EndColumn].Bounds.Right - this.columns.Columns[cell.StartColumn].Bounds.X - 1, this.GetRowHeight(row.RowType));
								if (cell.Field != null)
								{
									Rectangle bounds = cell.Bounds;
									bounds.Height -= 1;
									// The field is one pixel shorter than its cell, so an editor
									// placed on it stays above the row's separator line.
									cell.Field.Bounds = bounds;
								}
							}
						}
						finally
						{
							IDisposable disposable = enumerator2 as IDisposable;
							if (disposable != null)
							{
								disposable.Dispose();
							}
						}
					}
				}
				finally
				{
					IDisposable disposable2 = enumerator as IDisposable;
					if (disposable2 != null)
					{
						disposable2.Dispose();
					}
				}
				// While editing, the editor control is moved onto the active field's new bounds,
				// offset by the current row's area, so it follows column resizes.
				if (this.Editing)
				{
					Rectangle editorBounds = this.ActiveField.Bounds;
					editorBounds.Offset(this.CurrentRow.Area.X, this.CurrentRow.Area.Y);
					this.EditorControl.Bounds = editorBounds;
				}
			}
		}

		public override void BeginEdit(bool keydown)
		{
		}

		public override bool ValidateEdit()
		{
			return true;
		}

		public override void EndEdit()
		{
		}

		/// <summary>
		/// Template for one row type: the cells to paint and the fields that can be edited. Cells
		/// and Fields are views over lists that this class owns.
		/// </summary>
		public class GridRow
		{
			private int rowType;

			private int height;

			private ArrayList cells;

			private GridControl.GridRow.CellList cellList;

			private ArrayList fields;

			private GridControl.GridRow.FieldList fieldList;

			/// <summary>
			/// Next index handed out by FieldList.Add; FieldList.Clear sets it back to 0, so
			/// numbering restarts with the next field added.
			/// </summary>
			private int counter;

			public GridRow(int type, int height)
			{
				this.rowType = type;
				this.height = height;
				this.cells = new ArrayList();
				this.cellList = new GridControl.GridRow.CellList(this);
				this.fields = new ArrayList();
				this.fieldList = new GridControl.GridRow.FieldList(this);
				this.counter = 0;
			}

			public int RowType
			{
				get
				{
					return this.rowType;
				}
				set
				{
					this.rowType = value;
				}
			}

			public int Height
			{
				get
				{
					return this.height;
				}
				set
				{
					this.height = value;
				}
			}

			public GridControl.GridRow.CellList Cells
			{
				get
				{
					return this.cellList;
				}
			}

			public GridControl.GridRow.FieldList Fields
			{
				get
				{
					return this.fieldList;
				}
			}

			public class CellList : IEnumerable
			{
				private GridControl.GridRow owner;

				public CellList(GridControl.GridRow rowType)
				{
					this.owner = rowType;
				}

				public int Count
				{
					get
					{
						return this.owner.cells.Count;
					}
				}

				public void Clear()
				{
					this.owner.cells.Clear();
				}

				public void Add(GridControl.GridCell cell)
				{
					this.owner.cells.Add(cell);
				}

				public IEnumerator GetEnumerator()
				{
					return this.owner.cells.GetEnumerator();
				}
			}

			public class FieldList : IEnumerable
			{
				private GridControl.GridRow owner;

				public FieldList(GridControl.GridRow rowType)
				{
					this.owner = rowType;
				}

				public int Count
				{
					get
					{
						return this.owner.fields.Count;
					}
				}

				public void Clear()
				{
					this.owner.fields.Clear();
					this.owner.counter = 0;
				}

				/// <summary>
				/// Fields are numbered in the order they are added, so a field's Index is its
				/// position in the row.
				/// </summary>
				public void Add(EditableGrid.EditField field)
				{
					field.Index = this.owner.counter++;
					this.owner.fields.Add(field);
				}

				public IEnumerator GetEnumerator()
				{
					return this.owner.fields.GetEnumerator();
				}

				public EditableGrid.EditField this[int index]
				{
					get
					{
						return (EditableGrid.EditField)this.owner.fields[index];
					}
				}
			}
		}

		/// <summary>
		/// One painted span of a template row, from StartColumn to EndColumn inclusive, with a fill
		/// color and an optional edit field; Bounds is filled in by GridControl.Recalculate.
		/// </summary>
		public class GridCell
		{
			private int startColumn;

			private int endColumn;

			private Color color;

			private EditableGrid.EditField field;

			private Rectangle bounds;

			private object tag;

			private Setting property;

			public GridCell(int startColumn, int endColumn, Color color, EditableGrid.EditField field)
			{
				this.startColumn = startColumn;
				this.endColumn = endColumn;
				this.color = color;
				this.field = field;
			}

			public GridCell(int startColumn, int endColumn, Setting prop, EditableGrid.EditField field)
			{
				this.startColumn = startColumn;
				this.endColumn = endColumn;
				this.color = Color.White;
				this.property = prop;
				this.field = field;
			}

			public int StartColumn
			{
				get
				{
					return this.startColumn;
				}
				set
				{
					this.startColumn = value;
				}
			}

			public int EndColumn
			{
				get
				{
					return this.endColumn;
				}
				set
				{
					this.endColumn = value;
				}
			}

			public Color Color
			{
				get
				{
					Color result;
					// When Property is set, the color is read from the application config on every
					// get and overrides the stored color, including one set through this
					// property's setter.
					if (this.property != null)
					{
						result = AppHost.Config.GetColor(this.property);
					}
					else
					{
						result = this.color;
					}
					return result;
				}
				set
				{
					this.color = value;
				}
			}

			public Setting Property
			{
				get
				{
					return this.property;
				}
				set
				{
					this.property = value;
				}
			}

			public EditableGrid.EditField Field
			{
				get
				{
					return this.field;
				}
				set
				{
					this.field = value;
				}
			}

			public Rectangle Bounds
			{
				get
				{
					return this.bounds;
				}
				set
				{
					this.bounds = value;
				}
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
		}
	}
}
