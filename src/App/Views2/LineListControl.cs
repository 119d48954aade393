using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace App.Views2
{
	/// <summary>
	/// Grid of one day's exercise lines (exercise, minutes, calories); the exercise twin of the
	/// food line grid. The exercise and the minutes are edited in place; edits, deletes and moves
	/// go through the Db* methods, which a derived class turns into commands. The grid itself only
	/// mirrors the day's line collection when the model reports a change.
	/// </summary>
	public class LineListControl : Widgets.GridControl
	{
		/// <summary>
		/// Field types of the line row.
		/// </summary>
		protected const int ExerciseField = 0;
		protected const int MinutesField = 1;

		protected LineListMenu contextMenu;
		/// <summary>
		/// The lines shown; null when no day is shown.
		/// </summary>
		protected App.Model.ExerciseLineCollection lines;

		Widgets.InlineTextBox minutesEditor;
		ExercisePicker exerciseEditor;

		public LineListControl()
		{
			MultiSelect = true;
			BackColor = SystemColors.Window;

			Columns.Columns.AddRange(new Widgets.ColumnHeader.Column[] {
				new Widgets.ColumnHeader.Column("Exercise", 220, true),
				new Widgets.ColumnHeader.Column("Minutes", 70, true),
				new Widgets.ColumnHeader.Column("Calories", 70, true)});

			Widgets.GridControl.GridRow lineRow = new Widgets.GridControl.GridRow(0, 0);
			Widgets.EditableGrid.EditField exerciseField = new Widgets.EditableGrid.EditField(ExerciseField);
			Widgets.EditableGrid.EditField minutesField = new Widgets.EditableGrid.EditField(MinutesField);
			lineRow.Fields.Add(exerciseField);
			lineRow.Fields.Add(minutesField);
			lineRow.Cells.Add(new Widgets.GridControl.GridCell(0, 0, SystemColors.Window, exerciseField));
			lineRow.Cells.Add(new Widgets.GridControl.GridCell(1, 1, SystemColors.Window, minutesField));
			lineRow.Cells.Add(new Widgets.GridControl.GridCell(2, 2, SystemColors.Control, null));
			RowTypes.Add(lineRow);

			minutesEditor = new Widgets.InlineTextBox();
			minutesEditor.TextBox.AllowedChars = "0123456789" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			minutesEditor.TextBox.PassThroughKeys = new Keys[] {Keys.Enter, Keys.Escape, Keys.Tab, Keys.Up, Keys.Down};
			minutesEditor.TextBox.KeyDown += new KeyEventHandler(EditorKeyDown);
			minutesEditor.Visible = false;
			exerciseEditor = new ExercisePicker();
			exerciseEditor.KeyDown += new KeyEventHandler(EditorKeyDown);
			exerciseEditor.Visible = false;

			contextMenu = new LineListMenu(this);
			ContextMenu = contextMenu;
			Recalculate();
		}

		/// <summary>
		/// The line actions (edit minutes, delete, move), also used by the view's menu and toolbar.
		/// </summary>
		public LineListMenu Actions
		{
			get { return contextMenu; }
		}

		/// <summary>
		/// Rows are tall enough for the exercise drop-down used as the editor.
		/// </summary>
		public override int GetRowHeight(int rowType)
		{
			int height = base.GetRowHeight(rowType);
			if (exerciseEditor != null)
				height = Math.Max(height, exerciseEditor.Height);
			return height;
		}

		/// <summary>
		/// Shows the given collection (null for none) from scratch.
		/// </summary>
		public void SetLines(App.Model.ExerciseLineCollection collection)
		{
			HideEditor();
			lines = collection;
			ReloadLines();
			if (RowAccessor.Count > 0)
				SetCurrentRow(RowAccessor[0], false);
		}

		/// <summary>
		/// Rebuilds the rows from the line collection, keeping the selected lines selected. Each
		/// line's calories are brought up to date first.
		/// </summary>
		public void ReloadLines()
		{
			ArrayList selected = GetSelectedLines();
			App.Model.ExerciseLine current = CurrentRow == null ? null : (App.Model.ExerciseLine) CurrentRow.Data;
			ArrayList rows = new ArrayList();
			if (lines != null)
			{
				foreach (App.Model.ExerciseLine line in lines)
				{
					RecalcuateExerciseLine(line);
					Widgets.RowGrid.GridRow row = new Widgets.RowGrid.GridRow(line, 0);
					row.IsSelected = selected.Contains(line);
					rows.Add(row);
				}
			}
			RowAccessor.SetRange(rows);
			Widgets.RowGrid.GridRow currentRow = FindRow(current);
			if (currentRow != null)
				SetCurrentRow(currentRow, false);
			OnSelectionChanged();
			Invalidate();
		}

		/// <summary>
		/// An existing line changed (exercise, minutes or calories): its row is repainted.
		/// </summary>
		public void UpdateLine(App.Model.ExerciseLine line)
		{
			Widgets.RowGrid.GridRow row = FindRow(line);
			if (row == null)
			{
				ReloadLines();
				return;
			}
			Invalidate(row.Area);
		}

		/// <summary>
		/// Lines were inserted into the day: they are shown and become the selection.
		/// </summary>
		public void InsertLines(App.Commands.ExerciseLinePositions list)
		{
			ReloadLines();
			SelectLines(list);
		}

		/// <summary>
		/// Lines were taken out of the day; the row now at the first removed place becomes current.
		/// </summary>
		public void RemoveLines(App.Commands.ExerciseLinePositions list)
		{
			ReloadLines();
			if (list.Count > 0 && RowAccessor.Count > 0)
			{
				int pos = Math.Min(list[0].Position, RowAccessor.Count - 1);
				ClearSelection();
				SetCurrentRow(RowAccessor[Math.Max(0, pos)], true);
				OnSelectionChanged();
			}
		}

		/// <summary>
		/// Lines moved one place; they stay selected in their new places.
		/// </summary>
		public void MoveLines(App.Commands.ExerciseLinePositions list, bool up)
		{
			ReloadLines();
			SelectLines(list);
		}

		/// <summary>
		/// Brings a line's calories up to date; the derived class knows the user and the day.
		/// </summary>
		public virtual void RecalcuateExerciseLine(App.Model.ExerciseLine line)
		{
		}

		/// <summary>
		/// Edits, deletes and moves requested in the grid. They do nothing here.
		/// </summary>
		public virtual void DbUpdate(App.Model.ExerciseLine line, App.Model.Exercise exercise, float minutes)
		{
		}

		protected virtual void DbDelete(App.Commands.ExerciseLinePositions list)
		{
		}

		protected virtual void DbMove(App.Commands.ExerciseLinePositions list, bool up)
		{
		}

		void SelectLines(App.Commands.ExerciseLinePositions list)
		{
			if (list.Count == 0)
				return;
			ClearSelection();
			Widgets.RowGrid.GridRow first = null;
			foreach (App.Commands.ExerciseLinePosition position in list)
			{
				Widgets.RowGrid.GridRow row = FindRow(position.Line);
				if (row == null)
					continue;
				if (first == null)
					first = row;
				row.IsSelected = true;
			}
			if (first != null)
				SetCurrentRow(first, false);
			OnSelectionChanged();
			Invalidate();
		}

		protected Widgets.RowGrid.GridRow FindRow(App.Model.ExerciseLine line)
		{
			if (line == null)
				return null;
			foreach (Widgets.RowGrid.GridRow row in RowAccessor)
			{
				if (row.Data == line)
					return row;
			}
			return null;
		}

		/// <summary>
		/// The selected lines in list order.
		/// </summary>
		public ArrayList GetSelectedLines()
		{
			ArrayList selected = new ArrayList();
			foreach (Widgets.RowGrid.GridRow row in RowAccessor)
			{
				if (row.IsSelected)
					selected.Add(row.Data);
			}
			return selected;
		}

		/// <summary>
		/// The selected lines with their places in the day, in ascending order.
		/// </summary>
		public App.Commands.ExerciseLinePositions GetSelectedPositions()
		{
			App.Commands.ExerciseLinePositions list = new App.Commands.ExerciseLinePositions();
			foreach (Widgets.RowGrid.GridRow row in RowAccessor)
			{
				if (row.IsSelected)
					list.Add(new App.Commands.ExerciseLinePosition((App.Model.ExerciseLine) row.Data, row.Index));
			}
			return list;
		}

		/// <summary>
		/// The line of the current row, or null.
		/// </summary>
		public App.Model.ExerciseLine CurrentLine
		{
			get
			{
				if (CurrentRow == null)
					return null;
				return (App.Model.ExerciseLine) CurrentRow.Data;
			}
		}

		public int LineCount
		{
			get { return RowAccessor.Count; }
		}

		/// <summary>
		/// Makes the line at pos the only selected and current one.
		/// </summary>
		public void SelectLine(int pos)
		{
			if (pos < 0 || pos >= RowAccessor.Count)
				return;
			ClearSelection();
			SetCurrentRow(RowAccessor[pos], true);
			OnSelectionChanged();
			Focus();
		}

		public void DeleteSelected()
		{
			App.Commands.ExerciseLinePositions list = GetSelectedPositions();
			if (list.Count > 0)
				DbDelete(list);
		}

		public void MoveSelected(bool up)
		{
			App.Commands.ExerciseLinePositions list = GetSelectedPositions();
			if (list.Count > 0)
				DbMove(list, up);
		}

		/// <summary>
		/// Opens the minutes editor of the current line.
		/// </summary>
		public virtual void EditMinutes()
		{
			if (CurrentRow == null)
				return;
			SetCurrentField(GetField(CurrentRow.RowType, MinutesField));
			BeginEdit(false);
		}

		/// <summary>
		/// Delete removes the selected lines; Ctrl+Up and Ctrl+Down move them.
		/// </summary>
		public override void DoKeyDown(Keys keyCode, bool shift, bool control)
		{
			if (!Editing && keyCode == Keys.Delete)
				DeleteSelected();
			else if (!Editing && control && keyCode == Keys.Up)
				MoveSelected(true);
			else if (!Editing && control && keyCode == Keys.Down)
				MoveSelected(false);
			else
				base.DoKeyDown(keyCode, shift, control);
		}

		public override void BeginEdit(bool keydown)
		{
			if (CurrentRow == null || ActiveField == null)
				return;
			App.Model.ExerciseLine line = (App.Model.ExerciseLine) CurrentRow.Data;
			if (ActiveField.FieldType == MinutesField)
			{
				minutesEditor.TextBox.Text = line.Minutes.ToString(CultureInfo.CurrentCulture);
				minutesEditor.Font = Font;
				ShowEditor(minutesEditor);
				minutesEditor.TextBox.SelectAll();
			}
			else
			{
				exerciseEditor.SelectedExercise = line.Exercise;
				exerciseEditor.Font = Font;
				ShowEditor(exerciseEditor);
			}
		}

		public override bool ValidateEdit()
		{
			if (EditorControl == minutesEditor)
				return ReadMinutes() > 0;
			return exerciseEditor.SelectedExercise != App.Model.Exercise.Empty;
		}

		/// <summary>
		/// Closes the editor and hands a changed value to DbUpdate.
		/// </summary>
		public override void EndEdit()
		{
			if (CurrentRow == null)
			{
				HideEditor();
				return;
			}
			App.Model.ExerciseLine line = (App.Model.ExerciseLine) CurrentRow.Data;
			App.Model.Exercise exercise = line.Exercise;
			float minutes = line.Minutes;
			if (EditorControl == minutesEditor)
				minutes = ReadMinutes();
			else
				exercise = exerciseEditor.SelectedExercise;
			HideEditor();
			if (exercise != line.Exercise || minutes != line.Minutes)
				DbUpdate(line, exercise, minutes);
		}

		float ReadMinutes()
		{
			float minutes;
			if (!float.TryParse(minutesEditor.TextBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out minutes))
				return 0f;
			return minutes;
		}

		/// <summary>
		/// Draws the texts over the cells painted by the grid: the exercise name, the minutes and
		/// the calories, the numbers right-aligned.
		/// </summary>
		protected override void OnPaintRow(Graphics g, Widgets.RowGrid.GridRow row)
		{
			base.OnPaintRow(g, row);
			App.Model.ExerciseLine line = row.Data as App.Model.ExerciseLine;
			if (line == null)
				return;
			Brush brush = row.IsSelected ? SystemBrushes.HighlightText : SystemBrushes.WindowText;
			StringFormat style = new StringFormat(StringFormat.GenericTypographic);
			style.FormatFlags = StringFormatFlags.NoWrap;
			style.Trimming = StringTrimming.EllipsisCharacter;
			style.LineAlignment = StringAlignment.Center;
			Widgets.GridControl.GridRow lineRow = (Widgets.GridControl.GridRow) RowTypes[row.RowType];
			int i = 0;
			foreach (Widgets.GridControl.GridCell cell in lineRow.Cells)
			{
				Rectangle r = cell.Bounds;
				r.Offset(row.Area.X, row.Area.Y);
				r.Inflate(-3, 0);
				string text;
				if (i == 0)
				{
					text = line.Exercise.Name;
					style.Alignment = StringAlignment.Near;
				}
				else if (i == 1)
				{
					text = line.Minutes.ToString("0.#", CultureInfo.CurrentCulture);
					style.Alignment = StringAlignment.Far;
				}
				else
				{
					text = line.Calories.ToString("0", CultureInfo.CurrentCulture);
					style.Alignment = StringAlignment.Far;
				}
				g.DrawString(text, Font, brush, r, style);
				i++;
			}
		}
	}

	/// <summary>
	/// The line grid's context menu. It also reports the grid's current line to the status bar
	/// while the grid has the focus.
	/// </summary>
	public class LineListMenu : ContextMenu, Core.IActionHandler, Controls.IStatusBarProvider
	{
		LineListControl owner;

		public LineListMenu(LineListControl list)
		{
			owner = list;
			MenuItems.Add(CreateItem(Core.ActionId.EditExercise, "Change &Minutes..."));
			MenuItems.Add(CreateItem(Core.ActionId.RemoveExercise, "&Delete"));
			MenuItems.Add(new MenuItem("-"));
			MenuItems.Add(CreateItem(Core.ActionId.MoveUp, "Move &Up"));
			MenuItems.Add(CreateItem(Core.ActionId.MoveDown, "Move Do&wn"));
		}

		public MenuItem CreateItem(Core.ActionId id, string text)
		{
			Widgets.CommandMenuItem item = new Widgets.CommandMenuItem(id, this, null);
			item.Text = text;
			return item;
		}

		/// <summary>
		/// The items' state is worked out each time the menu opens.
		/// </summary>
		protected override void OnPopup(EventArgs e)
		{
			foreach (MenuItem menuItem in MenuItems)
			{
				Widgets.CommandMenuItem item = menuItem as Widgets.CommandMenuItem;
				if (item != null)
					item.Enabled = IsActionEnabled(item, item.CommandId, item.CommandTag);
			}
			base.OnPopup(e);
		}

		public void DoAction(object sender, Core.ActionId id, object tag)
		{
			switch (id)
			{
				case Core.ActionId.EditExercise:
					owner.EditMinutes();
					break;
				case Core.ActionId.RemoveExercise:
					owner.DeleteSelected();
					break;
				case Core.ActionId.MoveUp:
					owner.MoveSelected(true);
					break;
				case Core.ActionId.MoveDown:
					owner.MoveSelected(false);
					break;
			}
		}

		public bool IsActionEnabled(object sender, Core.ActionId id, object tag)
		{
			switch (id)
			{
				case Core.ActionId.EditExercise:
					return owner.CurrentLine != null;
				case Core.ActionId.RemoveExercise:
				case Core.ActionId.MoveUp:
				case Core.ActionId.MoveDown:
					return owner.GetSelectedLines().Count > 0;
			}
			return false;
		}

		public bool IsActionChecked(object sender, Core.ActionId id, object tag)
		{
			return false;
		}

		public object GetStatusBarObject()
		{
			if (owner.ContainsFocus)
				return owner.CurrentLine;
			return null;
		}
	}
}
