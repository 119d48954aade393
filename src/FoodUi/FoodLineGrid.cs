using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using App.Commands;
using App.Model;
using Widgets;

namespace FoodUi
{
	/// <summary>
	/// Grid of food lines: one row per line (meal, food, quantity, unit, energy, fat,
	/// carbohydrate, protein) and, when the subclass has totals, a total row at the end. Row i
	/// shows line i of GetLines(). Meal, quantity and unit are edited in place; edits, moves and
	/// deletions go to the Db methods, which subclasses run as commands. The grid follows the
	/// changes through UpdateLine, InsertList, DeleteList and MoveList.
	/// </summary>
	public abstract class FoodLineGrid: GridControl
	{
		protected const int LineRow = 0;
		protected const int TotalRow = 1;

		const int MealColumn = 0;
		const int FoodColumn = 1;
		const int QuantityColumn = 2;
		const int UnitColumn = 3;
		const int EnergyColumn = 4;
		const int FatColumn = 5;
		const int CarbohydrateColumn = 6;
		const int ProteinColumn = 7;

		const int MealField = 0;
		const int QuantityField = 1;
		const int UnitField = 2;

		protected LineActions lineActions;
		protected ListActions listActions;

		InlineTextBox textEditor;
		ChoiceEditor choiceEditor;

		public FoodLineGrid()
		{
			BackColor = SystemColors.Window;
			MultiSelect = true;
			TabStop = true;

			Widgets.ColumnHeader.Column[] cols = new Widgets.ColumnHeader.Column[] {
				new Widgets.ColumnHeader.Column("Meal", 76, true),
				new Widgets.ColumnHeader.Column("Food", 220, true),
				new Widgets.ColumnHeader.Column(new ColumnContent("Qty", null, SortDirection.Center, SortDirection.Far), 48, true),
				new Widgets.ColumnHeader.Column("Unit", 64, true),
				new Widgets.ColumnHeader.Column(new ColumnContent("Calories", null, SortDirection.Center, SortDirection.Far), 60, true),
				new Widgets.ColumnHeader.Column(new ColumnContent("Fat", null, SortDirection.Center, SortDirection.Far), 50, true),
				new Widgets.ColumnHeader.Column(new ColumnContent("Carbs", null, SortDirection.Center, SortDirection.Far), 50, true),
				new Widgets.ColumnHeader.Column(new ColumnContent("Protein", null, SortDirection.Center, SortDirection.Far), 54, true)
			};
			columns.Columns.AddRange(cols);

			// Line rows: white cells, with fields over meal, quantity and unit.
			GridControl.GridRow lineRow = new GridControl.GridRow(LineRow, 0);
			for (int i = 0; i < cols.Length; i++)
			{
				EditableGrid.EditField field = null;
				if (i == MealColumn)
					field = new EditableGrid.EditField(MealField);
				else if (i == QuantityColumn)
					field = new EditableGrid.EditField(QuantityField);
				else if (i == UnitColumn)
					field = new EditableGrid.EditField(UnitField);
				if (field != null)
					lineRow.Fields.Add(field);
				lineRow.Cells.Add(new GridControl.GridCell(i, i, SystemColors.Window, field));
			}
			// The total row has no fields; it spans meal to unit with its caption.
			GridControl.GridRow totalRow = new GridControl.GridRow(TotalRow, 0);
			totalRow.Cells.Add(new GridControl.GridCell(MealColumn, UnitColumn, SystemColors.Control, null));
			for (int i = EnergyColumn; i < cols.Length; i++)
				totalRow.Cells.Add(new GridControl.GridCell(i, i, SystemColors.Control, null));
			rows.Add(lineRow);
			rows.Add(totalRow);

			textEditor = new InlineTextBox();
			textEditor.Visible = false;
			textEditor.TextBox.AllowedChars = "0123456789" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			textEditor.TextBox.PassThroughKeys = new Keys[] {
				Keys.Tab, Keys.Tab | Keys.Shift, Keys.Up, Keys.Down, Keys.Enter, Keys.Escape };
			textEditor.TextBox.KeyDown += new KeyEventHandler(EditorKeyDown);

			choiceEditor = new ChoiceEditor();
			choiceEditor.Visible = false;
			choiceEditor.KeyDown += new KeyEventHandler(ChoiceKeyDown);

			lineActions = new LineActions(this);
			listActions = new ListActions(this);
			ContextMenu = lineActions;

			Recalculate();
		}

		/// <summary>
		/// The lines shown, or null for none.
		/// </summary>
		protected virtual FoodLineList GetLines()
		{
			return null;
		}

		/// <summary>
		/// The totals shown in the last row, or null for no total row.
		/// </summary>
		protected virtual NutrientValues GetTotals()
		{
			return null;
		}

		protected abstract void DbDelete(ItemList list);

		protected abstract void DbMove(ItemList list, bool up);

		public abstract void DbUpdate(FoodLine foodLine, Meal meal, Food food, float qty, MeasurementUnit unit);

		/// <summary>
		/// The grid state (selection, current row and field), for a command to hand back on undo.
		/// </summary>
		protected EditableGrid.EditStateSaver SaveEditState()
		{
			EditableGrid.EditStateSaver state = new EditableGrid.EditStateSaver();
			state.Save(this);
			return state;
		}

		/// <summary>
		/// Rebuilds every row from the lines.
		/// </summary>
		public void Load()
		{
			int current = CurrentRow == null ? 0 : CurrentRow.Index;
			Rebuild(null, current);
		}

		/// <summary>
		/// A line changed in place: its row and the totals are repainted.
		/// </summary>
		protected void UpdateLine(FoodLine line)
		{
			foreach (RowGrid.GridRow row in RowList)
			{
				if (row.Data == line)
				{
					Invalidate();
					return;
				}
			}
			Load();
		}

		/// <summary>
		/// Lines were inserted: they are shown selected, the first one current.
		/// </summary>
		protected void InsertList(ItemList list)
		{
			Rebuild(LinesOf(list), 0);
		}

		/// <summary>
		/// Lines were removed: the row that takes the place of the first one becomes current.
		/// </summary>
		protected void DeleteList(ItemList list)
		{
			int first = int.MaxValue;
			foreach (FoodLinePosition p in list)
				first = Math.Min(first, p.Position);
			if (first == int.MaxValue)
				first = CurrentRow == null ? 0 : CurrentRow.Index;
			Rebuild(null, first);
		}

		/// <summary>
		/// Lines moved up or down: they stay selected.
		/// </summary>
		protected void MoveList(ItemList list, bool up)
		{
			ArrayList lines = LinesOf(list);
			if (lines.Count == 0 && CurrentRow != null && CurrentRow.RowType == LineRow)
				lines.Add(CurrentRow.Data);
			Rebuild(lines, CurrentRow == null ? 0 : CurrentRow.Index);
		}

		static ArrayList LinesOf(ItemList list)
		{
			ArrayList lines = new ArrayList();
			foreach (FoodLinePosition p in list)
				lines.Add(p.Line);
			return lines;
		}

		/// <summary>
		/// Makes one row per line (and the total row), selects the given lines, or else the row at
		/// currentIndex, and makes the first selected row current.
		/// </summary>
		void Rebuild(ArrayList selectLines, int currentIndex)
		{
			if (Editing)
				HideEditor();
			ArrayList newRows = new ArrayList();
			FoodLineList lines = GetLines();
			if (lines != null)
			{
				foreach (FoodLine line in lines)
					newRows.Add(new RowGrid.GridRow(line, LineRow));
			}
			if (GetTotals() != null)
				newRows.Add(new RowGrid.GridRow(null, TotalRow));
			RowAccessor.SetRange(newRows);

			ClearSelection();
			RowGrid.GridRow current = null;
			if (selectLines != null)
			{
				foreach (RowGrid.GridRow row in newRows)
				{
					if (row.Data != null && selectLines.Contains(row.Data))
					{
						row.IsSelected = true;
						if (current == null)
							current = row;
					}
				}
			}
			if (current == null && newRows.Count > 0)
			{
				current = (RowGrid.GridRow)newRows[Math.Max(0, Math.Min(currentIndex, newRows.Count - 1))];
				current.IsSelected = true;
			}
			SetCurrentRow(current, false);
			OnSelectionChanged();
			Invalidate();
		}

		/// <summary>
		/// The selected lines with their positions, in list order; the current line when no line
		/// is selected.
		/// </summary>
		protected ItemList GetSelectedLines()
		{
			ItemList list = new ItemList();
			foreach (RowGrid.GridRow row in RowList)
			{
				if (row.IsSelected && row.RowType == LineRow)
					list.Add(new FoodLinePosition((FoodLine)row.Data, row.Index));
			}
			if (list.Count == 0 && CurrentRow != null && CurrentRow.RowType == LineRow)
				list.Add(new FoodLinePosition((FoodLine)CurrentRow.Data, CurrentRow.Index));
			return list;
		}

		/// <summary>
		/// The line of the current row, or null.
		/// </summary>
		public FoodLine CurrentLine
		{
			get
			{
				if (CurrentRow != null && CurrentRow.RowType == LineRow)
					return (FoodLine)CurrentRow.Data;
				return null;
			}
		}

		public void DeleteSelected()
		{
			if (Editing)
				return;
			ItemList list = GetSelectedLines();
			if (list.Count > 0)
				DbDelete(list);
		}

		public void MoveSelected(bool up)
		{
			if (Editing)
				return;
			ItemList list = GetSelectedLines();
			if (list.Count > 0)
				DbMove(list, up);
		}

		/// <summary>
		/// Makes line index the current and only selected line, and focuses the grid.
		/// </summary>
		public void SelectLine(int index)
		{
			if (index < 0 || index >= RowList.Count)
				return;
			RowGrid.GridRow row = (RowGrid.GridRow)RowList[index];
			ClearSelection();
			row.IsSelected = true;
			SetCurrentRow(row, false);
			OnSelectionChanged();
			Focus();
			Invalidate();
		}

		public void SelectAllLines()
		{
			foreach (RowGrid.GridRow row in RowList)
				row.IsSelected = row.RowType == LineRow;
			OnSelectionChanged();
			Invalidate();
		}

		/// <summary>
		/// Asks the quantity and unit of the current line in the quantity dialog.
		/// </summary>
		public void EditQuantityAndUnit()
		{
			FoodLine line = CurrentLine;
			if (line == null || line.Food == null || Editing)
				return;
			App.Views.UnitPickerView dialog = AppHost.MainWindow.UnitPickerDialog;
			dialog.ShowUnits(line.Food, line.Quantity, line.Unit, true);
			if (dialog.DialogResult == DialogResult.OK)
			{
				MeasurementUnit unit = dialog.SelectedUnit;
				if (dialog.Quantity != line.Quantity || unit != line.Unit)
					DbUpdate(line, line.Meal, line.Food, dialog.Quantity, unit);
			}
		}

		public bool HasSelectedLines
		{
			get
			{
				return GetSelectedLines().Count > 0;
			}
		}

		#region Editing

		public override void BeginEdit(bool keydown)
		{
			FoodLine line = CurrentLine;
			if (line == null || ActiveField == null || Editing)
				return;
			switch (ActiveField.FieldType)
			{
				case QuantityField:
					textEditor.Font = Font;
					textEditor.TextBox.Text = FormatNumber(line.Quantity, "0.##");
					ShowEditor(textEditor);
					textEditor.TextBox.SelectAll();
					break;
				case MealField:
					if (AppHost.CurrentDocument == null)
						return;
					choiceEditor.Font = Font;
					choiceEditor.SetItems(AppHost.CurrentDocument.Meals, line.Meal);
					ShowEditor(choiceEditor);
					break;
				case UnitField:
					if (line.Food == null)
						return;
					choiceEditor.Font = Font;
					choiceEditor.SetItems(line.Food.GetUnits(), line.Unit);
					ShowEditor(choiceEditor);
					break;
			}
		}

		public override bool ValidateEdit()
		{
			if (!Editing || ActiveField == null)
				return true;
			if (ActiveField.FieldType == QuantityField)
			{
				float qty;
				return ParseQuantity(textEditor.TextBox.Text, out qty);
			}
			return choiceEditor.SelectedItem != null;
		}

		/// <summary>
		/// Closes the editor and hands a changed value to DbUpdate.
		/// </summary>
		public override void EndEdit()
		{
			FoodLine line = CurrentLine;
			int field = ActiveField == null ? -1 : ActiveField.FieldType;
			string text = textEditor.TextBox.Text;
			object choice = choiceEditor.SelectedItem;
			HideEditor();
			if (line == null)
				return;
			switch (field)
			{
				case QuantityField:
					float qty;
					if (ParseQuantity(text, out qty) && qty != line.Quantity)
						DbUpdate(line, line.Meal, line.Food, qty, line.Unit);
					break;
				case MealField:
					if (choice is Meal && choice != line.Meal)
						DbUpdate(line, (Meal)choice, line.Food, line.Quantity, line.Unit);
					break;
				case UnitField:
					if (choice is MeasurementUnit && choice != line.Unit)
						DbUpdate(line, line.Meal, line.Food, line.Quantity, (MeasurementUnit)choice);
					break;
			}
		}

		static bool ParseQuantity(string text, out float qty)
		{
			return float.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out qty) && qty > 0f;
		}

		/// <summary>
		/// The choice editor keeps Up and Down for its own list.
		/// </summary>
		void ChoiceKeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Tab:
				case Keys.Enter:
				case Keys.Escape:
					DoKeyDown(e.KeyCode, e.Shift, e.Control);
					e.Handled = true;
					break;
			}
		}

		/// <summary>
		/// Delete removes the selected lines; Ctrl+Up and Ctrl+Down move them.
		/// </summary>
		public override void DoKeyDown(Keys keyCode, bool shift, bool control)
		{
			if (!Editing)
			{
				if (keyCode == Keys.Delete)
				{
					DeleteSelected();
					return;
				}
				if (control && (keyCode == Keys.Up || keyCode == Keys.Down))
				{
					MoveSelected(keyCode == Keys.Up);
					return;
				}
			}
			base.DoKeyDown(keyCode, shift, control);
		}

		/// <summary>
		/// A double click outside the fields asks the quantity and unit in the dialog.
		/// </summary>
		protected override void OnDoubleClick(EventArgs e)
		{
			Point p = PointToClient(Control.MousePosition);
			if (CurrentRow != null && !Editing && FieldAt(CurrentRow, p.X, p.Y) == null && CurrentRow.Area.Contains(p))
				EditQuantityAndUnit();
			else
				base.OnDoubleClick(e);
		}

		#endregion

		#region Painting

		protected override void OnPaintRow(Graphics g, RowGrid.GridRow row)
		{
			base.OnPaintRow(g, row);
			GridControl.GridRow template = (GridControl.GridRow)rows[row.RowType];
			Brush brush = row.IsSelected ? SystemBrushes.HighlightText : SystemBrushes.WindowText;
			Font font = row.RowType == TotalRow ? new Font(Font, FontStyle.Bold) : Font;
			StringFormat style = new StringFormat(StringFormat.GenericTypographic);
			style.FormatFlags = StringFormatFlags.NoWrap;
			style.Trimming = StringTrimming.EllipsisCharacter;
			style.LineAlignment = StringAlignment.Center;
			foreach (GridControl.GridCell cell in template.Cells)
			{
				string text = GetCellText(row, cell.StartColumn);
				if (text == null || text.Length == 0)
					continue;
				Rectangle r = cell.Bounds;
				r.Offset(row.Area.X, row.Area.Y);
				r.Inflate(-3, 0);
				ColumnContent header = columns.Columns[cell.StartColumn].Header;
				style.Alignment = header.HorizontalAlign == SortDirection.Far ? StringAlignment.Far : StringAlignment.Near;
				g.DrawString(text, font, brush, r, style);
			}
			if (font != Font)
				font.Dispose();
		}

		string GetCellText(RowGrid.GridRow row, int column)
		{
			if (row.RowType == TotalRow)
			{
				NutrientValues totals = GetTotals();
				if (column == MealColumn)
					return "Total";
				return totals == null ? "" : NutrientText(totals, column);
			}
			FoodLine line = (FoodLine)row.Data;
			switch (column)
			{
				case MealColumn:
					return line.Meal == null ? "" : line.Meal.Name;
				case FoodColumn:
					return line.Food == null ? "" : line.Food.Name;
				case QuantityColumn:
					return FormatNumber(line.Quantity, "0.##");
				case UnitColumn:
					return line.Unit == null ? "" : line.Unit.Name;
				default:
					return line.Nutrients == null ? "" : NutrientText(line.Nutrients, column);
			}
		}

		static string NutrientText(NutrientValues values, int column)
		{
			switch (column)
			{
				case EnergyColumn:
					return ValueText(values, Nutrient.Calories, "0");
				case FatColumn:
					return ValueText(values, Nutrient.TotalFat, "0.#");
				case CarbohydrateColumn:
					return ValueText(values, Nutrient.Carbohydrate, "0.#");
				case ProteinColumn:
					return ValueText(values, Nutrient.Protein, "0.#");
			}
			return "";
		}

		static string ValueText(NutrientValues values, Nutrient nutrient, string format)
		{
			float v = values[nutrient];
			if (v == NutrientValues.Missing)
				return "";
			return FormatNumber(v, format);
		}

		static string FormatNumber(float v, string format)
		{
			return v.ToString(format, CultureInfo.CurrentCulture);
		}

		#endregion

		/// <summary>
		/// Drop-down list editor for the meal and unit fields; a typed character picks the first
		/// item starting with it.
		/// </summary>
		protected class ChoiceEditor: ComboBox, ICharReceiver
		{
			public ChoiceEditor()
			{
				DropDownStyle = ComboBoxStyle.DropDownList;
				IntegralHeight = false;
			}

			public void SetItems(IEnumerable items, object selected)
			{
				Items.Clear();
				foreach (object item in items)
				{
					int i = Items.Add(item);
					if (item == selected)
						SelectedIndex = i;
				}
				if (SelectedIndex < 0 && Items.Count > 0)
					SelectedIndex = 0;
			}

			public void SendChar(char c)
			{
				string s = c.ToString();
				for (int i = 0; i < Items.Count; i++)
				{
					if (GetItemText(Items[i]).StartsWith(s, StringComparison.CurrentCultureIgnoreCase))
					{
						SelectedIndex = i;
						break;
					}
				}
			}

			protected override bool IsInputKey(Keys keyData)
			{
				if ((keyData & Keys.KeyCode) == Keys.Tab || (keyData & Keys.KeyCode) == Keys.Escape || (keyData & Keys.KeyCode) == Keys.Enter)
					return true;
				return base.IsInputKey(keyData);
			}
		}

		/// <summary>
		/// The line commands of the grid, as its context menu and as an action handler; it reports
		/// the current line to the status bar while the grid has the focus.
		/// </summary>
		protected class LineActions: ContextMenu, Core.IActionHandler, Controls.IStatusBarProvider
		{
			FoodLineGrid owner;

			public LineActions(FoodLineGrid owner)
			{
				this.owner = owner;
				MenuItems.Add(NewItem("&Quantity and Unit...", Core.ActionId.EditFood));
				MenuItems.Add("-");
				MenuItems.Add(NewItem("Move &Up", Core.ActionId.MoveUp));
				MenuItems.Add(NewItem("Move &Down", Core.ActionId.MoveDown));
				MenuItems.Add("-");
				MenuItems.Add(NewItem("&Delete", Core.ActionId.Delete));
			}

			MenuItem NewItem(string text, Core.ActionId id)
			{
				CommandMenuItem item = new CommandMenuItem(id, this, null);
				item.Text = text;
				return item;
			}

			protected override void OnPopup(EventArgs e)
			{
				foreach (MenuItem item in MenuItems)
				{
					CommandMenuItem command = item as CommandMenuItem;
					if (command != null)
						command.Enabled = IsActionEnabled(this, command.CommandId, null);
				}
				base.OnPopup(e);
			}

			public void DoAction(object sender, Core.ActionId id, object tag)
			{
				switch (id)
				{
					case Core.ActionId.EditFood:
						owner.EditQuantityAndUnit();
						break;
					case Core.ActionId.MoveUp:
						owner.MoveSelected(true);
						break;
					case Core.ActionId.MoveDown:
						owner.MoveSelected(false);
						break;
					case Core.ActionId.Delete:
						owner.DeleteSelected();
						break;
				}
			}

			public bool IsActionEnabled(object sender, Core.ActionId id, object tag)
			{
				switch (id)
				{
					case Core.ActionId.EditFood:
						return owner.CurrentLine != null;
					case Core.ActionId.MoveUp:
					case Core.ActionId.MoveDown:
					case Core.ActionId.Delete:
						return owner.HasSelectedLines;
				}
				return false;
			}

			public bool IsActionChecked(object sender, Core.ActionId id, object tag)
			{
				return false;
			}

			public object GetStatusBarObject()
			{
				if (owner.Visible && owner.ContainsFocus)
					return owner.CurrentLine;
				return null;
			}
		}

		/// <summary>
		/// The whole-list commands of the grid; it reports the totals to the status bar while the
		/// total row is current in the focused grid.
		/// </summary>
		protected class ListActions: Core.IActionHandler, Controls.IStatusBarProvider
		{
			FoodLineGrid owner;

			public ListActions(FoodLineGrid owner)
			{
				this.owner = owner;
			}

			public void DoAction(object sender, Core.ActionId id, object tag)
			{
				switch (id)
				{
					case Core.ActionId.SelectAll:
						owner.SelectAllLines();
						break;
					case Core.ActionId.Refresh:
						owner.Load();
						break;
				}
			}

			public bool IsActionEnabled(object sender, Core.ActionId id, object tag)
			{
				return owner.GetLines() != null;
			}

			public bool IsActionChecked(object sender, Core.ActionId id, object tag)
			{
				return false;
			}

			public object GetStatusBarObject()
			{
				if (owner.Visible && owner.ContainsFocus && owner.CurrentRow != null && owner.CurrentRow.RowType == TotalRow)
					return owner.GetTotals();
				return null;
			}
		}
	}
}
