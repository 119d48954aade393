namespace Widgets {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections;
	using System.Diagnostics;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// This is a basic editable list control which can be used to provide basic, but
	/// powerful editing capabilities to another list control. It does not work alone,
	/// unless given functionality in derived classes. The basic editablelist does fine
	/// with simple textual data with constant field layout.
	/// </summary>
	public abstract class EditableGrid : RowGrid {
		/// <summary>
		/// This can be used to record field data and layout information.
		/// </summary>
		public class EditField {
			int fieldIndex;
			Rectangle fieldBounds;
			int fieldType;
			
			/// <summary>
			/// Contruct new field for a list control row.
			/// </summary>
			/// <param name="type">type of the field</param>
			/// <returns>EditField object.</returns>
			public EditField(int type) {
				this.fieldType = type;
			}
			
			/// <summary>
			/// Return the index within the row.
			/// </summary>
			/// <value>int</value>
			public int Index {
				get {
					return fieldIndex;
				}
			
				set {
					fieldIndex = value;
				}
			}

			/// <summary>
			/// Return the bounding rectangle of the field.
			/// </summary>
			/// <value>Rectangle</value>
			public Rectangle Bounds {
				get {
					return fieldBounds;
				}
			
				set {
					fieldBounds = value;
				}
			}

			/// <summary>
			/// Return the field type. Type is up to the user, and can be used for editing
			/// different types of data (text, checkboxes, numbers etc.).
			/// </summary>
			/// <value>int</value>
			public int FieldType {
				get {
					return fieldType;
				}
			
				set {
					fieldType = value;
				}
			}
		}//EditField

		/// <summary>
		/// This class is used to store and restore the list state in order to undo changes made
		/// to the control. A typical use is when user presses ESC, and we wish to return
		/// to the state before the editing started.
		/// </summary>
		public class EditStateSaver {
			int[] selectedRows;
			int currentField;
			int currentRow;
			
			/// <summary>
			/// Save the state of the list control. 
			/// </summary>
			/// <param name="editList">List control to save.</param>
			public void Save(EditableGrid editList) {
				ArrayList selectedRows = new ArrayList();
				// Minus one marks no current row or no current field, and Restore then skips that
				// part.
				currentRow = -1;
				currentField = -1;
				foreach (GridRow row in editList.Rows) {
					if (row.IsSelected) {
						selectedRows.Add(row.Index);
					}
				}

				if (editList.ActiveRow != null) {
					this.currentRow = editList.ActiveRow.Index;
					if (editList.CurrentField != null)
						this.currentField = editList.CurrentField.Index;
				}

				this.selectedRows = new int[selectedRows.Count];
				for (int i = 0; i < selectedRows.Count; i++) 
					this.selectedRows[i] = (int)selectedRows[i];
			}
			
			/// <summary>
			/// Restore the state of the given list control.
			/// </summary>
			/// <param name="editList">List control to restore.</param>
			public void Restore(EditableGrid editList) {
				// Selection is restored by index, so rows inserted or removed since Save shift
				// which rows are selected.
				editList.ClearSelection();
				foreach (int rowIndex in selectedRows) {
					editList.SelectRange(rowIndex, rowIndex, true);
				}

				if (currentRow != -1) {
					// If the saved row no longer exists the first row is used; this indexes row 0,
					// so the list must not be empty.
					if (currentRow < editList.Rows.Count) 
						editList.SetCurrentRow(editList.Rows[currentRow], true);
					else
						editList.SetCurrentRow(editList.Rows[0], true);
						
					// The saved field index is looked up in the type of the restored row, so it
					// must be valid for that type.
					if (currentField != -1)
						editList.SetCurrentField(editList.GetField(editList.ActiveRow.RowType, currentField));
				}
			}
			
		}//EditStateSaver

		RefreshHandler onCurrentFieldChanged;
		
		protected EditField ActiveField;
				
		protected Control EditorControl;
		protected bool Editing;

		/// <summary>
		/// Row type of the current row at the time a field was last made current.
		/// Used to restore the field index when moving to a row of the same type.
		/// </summary>
		protected int LastRowType;
		
		/// <summary>
		/// Index of the field that was last made current.
		/// </summary>
		protected int LastFieldIndex;

		/// <summary>
		/// Returns the number of fields for the given row type.
		/// </summary>
		/// <value>int</value>
		public abstract int GetFieldCount(int type);
    
		/// <summary>
		/// Returns the handle for a given field.
		/// </summary>
		/// <value>Field</value>
		public abstract EditField GetField(int type, int index);

		/// <summary>
		/// Initiates the editing process. Optionally uses a keypressed to determine what to 
		/// put into the edit box.
		/// </summary>
		/// <param name="keydown"></param>
		public abstract void BeginEdit(bool keydown);

		/// <summary>
		/// Determine wether the data in edit field is valid.
		/// </summary>
		public abstract bool ValidateEdit();

		/// <summary>
		/// Announce to derived class that data in editbox is valid and the field can be closed.
		/// </summary>
		public abstract void EndEdit();

		/// <summary>
		/// Raised whenever the current field changes. Can be used to track
		/// propertychanges by hooking events into this event. 
		/// </summary>
		public event RefreshHandler CurrentFieldChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				onCurrentFieldChanged += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				onCurrentFieldChanged -= value;
			}
		}

		/// <summary>
		/// Constructs an instance of an editable list. 
		/// </summary>
		/// <returns>EditableGrid object.</returns>
		public EditableGrid() : base() {
			ActiveField = null;
			EditorControl = null;
			Editing = false;
		}

		/// <summary>
		/// Returns the handle to the currently active field.
		/// </summary>
		/// <value>Field</value>
		public EditField CurrentField {
			get {
				return ActiveField;
			}
		}

		/// <summary>
		/// Returns the handle to the editor control associated with this list editor.
		/// </summary>
		/// <value>Control</value>
		public Control Editor {
			get {
				return EditorControl;
			}
		}

		/// <summary>
		/// Returns the state of field editing.
		/// </summary>
		/// <value>bool</value>
		public bool IsEditing {
			get {
				return Editing;
			}
		}
    
		/// <summary>
		/// Handle keyboard commands sent by a hooked editor control. To be used by the editor
		/// control as a parent controls event handler.
		/// </summary>
		/// <param name="sender">object containing the sender object.</param>
		/// <param name="e">A handle to the keyboard event parameters.</param>
		protected virtual void EditorKeyDown(object sender, KeyEventArgs e) {
			// Only navigation and commit keys are forwarded from the editor; other keys stay in
			// the editor for text entry.
			switch (e.KeyCode) {
				case Keys.Tab:
				case Keys.Enter:
				case Keys.Escape:
				case Keys.Up:
				case Keys.Down:
					DoKeyDown(e.KeyCode, e.Shift, e.Control);
					break;
			}
		}

		/// <summary>
		/// Signal the list that a field has changed by calling the handler for the event.
		/// </summary>
		public virtual void OnCurrentFieldChanged() {
			if (onCurrentFieldChanged != null)
				onCurrentFieldChanged();
		}

		/// <summary>
		/// Draw the vertical lines between list fields. The implementation also prepares
		/// the drawing surface for rendering the list rows
		/// </summary>
		public override void BasicPaintRowBackground(Graphics g, GridRow row) {
			if (row.IsSelected)
				g.FillRectangle(SystemBrushes.Highlight, row.Area);

			Pen drawPen = new Pen(SystemColors.Control);
			g.DrawLine(drawPen, row.Area.Left, row.Area.Bottom-1, row.Area.Right, row.Area.Bottom-1);

			// A separator is drawn at the right edge of each field, and field bounds are relative
			// to the row, so they are shifted by the row's location.
			for (int i = 0; i < GetFieldCount(row.RowType); i++) {
				EditField field = GetField(row.RowType, i);
				Rectangle renderField = field.Bounds;
				renderField.Offset(row.Area.X, row.Area.Y);
				g.DrawLine(drawPen, renderField.Right, row.Area.Top, renderField.Right, row.Area.Bottom-1);
			}
			drawPen.Dispose();

				if ((row == CurrentRow) && focused) {
					// A row type with no fields shows the focus rectangle around the whole row;
					// otherwise it goes around the active field only.
					if (GetFieldCount(row.RowType) == 0)
						ControlPaint.DrawFocusRectangle(g, row.Area);
					else if (ActiveField != null) { 
						Rectangle cFieldBounds = ActiveField.Bounds;
						cFieldBounds.Offset(row.Area.X, row.Area.Y);
						ControlPaint.DrawFocusRectangle(g, cFieldBounds);
					}
				}
		}

		/// <summary>
		/// Special care is taken when the list gains focus. If an editor is visible, the focus
		/// is handed to the editor control instead of the list control. The focus is handed to 
		/// the list control as soon as the editor is hidden.
		/// </summary>
		protected override void OnGotFocus(EventArgs e) {
			// While editing, focus that lands on the list is passed to the editor so typing goes
			// on in the open field.
			if (Editing == true && !EditorControl.ContainsFocus) {
				EditorControl.Focus();
			}
			base.OnGotFocus (e);
		}

		/// <summary>
		/// Begin edit on valid textchars, by overriding the keypress event and invoking 
		/// editing from begin with the keyboard character as a start value for the editor.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e) {
			// Printable characters and Enter start editing; Enter opens the editor without sending
			// a character, while any other character is passed into the new editor as its first
			// input.
			if (e.KeyChar >= ' ' || e.KeyChar == '\r') {
				if (ActiveField != null) {
					// Editing applies to one row only, so a multi-selection collapses to the
					// current row before the editor opens.
					if (SelectedCount > 1) { 
						ClearSelection();
						SelectRange(CurrentRow.Index, CurrentRow.Index, true);
						OnSelectionChanged();
					}
					
					if (e.KeyChar != '\r') {
						BeginEdit(true);
						// BeginEdit may decline to open an editor, so the character is sent only
						// if Editing became true.
						if (Editing)
							((ICharReceiver)EditorControl).SendChar(e.KeyChar);
					}
					else {
						BeginEdit(false);
					}
				}
			}
			base.OnKeyPress (e);
		}
		
		/// <summary>
		/// Hand over the mouse position to the FieldAt method to change the cursor over
		/// the fields.
		/// </summary>
		/// <param name="e">The given mouseevent.</param>
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove (e);

			Cursor curs = Cursors.Default;			
			GridRow row = RowAtPoint(e.X, e.Y);
			if (row != null) {
				EditField field = FieldAt(row, e.X, e.Y);
				if (field != null) {
					curs = Cursors.IBeam;
				}
			}
			Cursor = curs;
		}

		/// <summary>
		/// Handle updating the field the cursor is pointing at. Calls SetCurrentField if current
		/// field changes.
		/// </summary>
		/// <param name="e">The given mouseevent.</param>
		protected override void OnMouseDown(MouseEventArgs e) {
			GridRow currentRow = RowAtPoint(e.X, e.Y);
			// The base handler runs first and may change CurrentRow; the field is set only when
			// the click stayed on the row that was clicked, so a rejected row change never moves
			// the field.
			base.OnMouseDown (e);

			EditField currentField = FieldAt(CurrentRow, e.X, e.Y);			
			if (currentField != ActiveField && currentRow == CurrentRow &&
				AllowFieldChange() && currentField != null)
				SetCurrentField(currentField);
		}

		/// <summary>
		/// Double click to start, if the row to be edited is already selected, i.e.
		/// the row is stand-alone.
		/// </summary>
		protected override void OnDoubleClick(EventArgs e) {
			// Double click starts editing only on a single selected current row, and only when the
			// pointer is over a field.
			if (CurrentRow != null && CurrentRow.IsSelected && SelectedCount == 1 && !Editing) {
				Point p = PointToClient(Control.MousePosition);
				EditField field = FieldAt(CurrentRow, p.X, p.Y);
				if (field != null) {
					BeginEdit(false);
				}
			}
			base.OnDoubleClick(e);
		}

		/// <summary>
		/// Common handling for all keyboard combinations.
		/// </summary>
		public override void DoKeyDown(Keys keyCode, bool shift, bool control) {
			switch (keyCode) {
			case Keys.Enter: //end editing
				// Enter closes the editor only when the data validates; invalid data leaves the
				// editor open.
				if (Editing && ValidateEdit())
					EndEdit();
				break;
					
			case Keys.Tab:
				if (shift) 
					MoveField(MoveDirection.Previous);
				else
					MoveField(MoveDirection.Next);
				break;

			case Keys.Escape: //cancel editing
				HideEditor();
				break;
				
			case Keys.Right:
				MoveField(MoveDirection.Next);
				break;
						
			case Keys.Left:
				MoveField(MoveDirection.Previous);
				break;
					
			default:
				base.DoKeyDown(keyCode, shift, control);
				break;
			}
		}

		/// <summary>
		/// Treat every key, tab included, as input so that it can be used for field navigation.
		/// </summary>
		protected override bool IsInputKey(Keys keyData) {
			// Unlike the base list, Tab is kept here so it moves between fields instead of leaving
			// the control.
			return true;
		}

		/// <summary>
		/// Direction in which the cursor moves between fields.
		/// </summary>
		protected enum MoveDirection {Next=0, Previous=1};
		
		/// <summary>
		/// Moves the cursor to the next or previous field, wrapping to the neighbouring row. 
		/// </summary>
		protected void MoveField(MoveDirection direction) {
			if (CurrentRow == null)
				return; //nothing to do.
			
			// When no field is active, or the current edit fails validation, counting starts from
			// field 0, so Next moves to field 1 and Previous wraps to the row above.
			int newField = 0;
			if (ActiveField != null && AllowFieldChange() == true) {
				newField = ActiveField.Index;
			}

			switch (direction) {
				case MoveDirection.Next:
					newField++;
					break;
				case MoveDirection.Previous:
					newField--;
					break;
			}

			// Moving before the first field goes to the last field of the row above; on the first
			// row DoKeyDown leaves the row unchanged, so this wraps within the same row.
			if (newField < 0) {
				DoKeyDown(Keys.Up, false, false);
				newField = GetFieldCount(CurrentRow.RowType) - 1;
			}

			// Moving past the last field goes to the first field of the row below; on the last row
			// this wraps to field 0 of the same row.
			if (newField >= GetFieldCount(CurrentRow.RowType)) {
				DoKeyDown(Keys.Down, false, false);
				newField = 0;
			}

			//need to clear selection and start the new selection from current row.
			ClearSelection();
			SelectRange(CurrentRow.Index, CurrentRow.Index, true);
			// Rows whose type has no fields keep ActiveField as it was.
			if (GetFieldCount(CurrentRow.RowType) > 0)
				SetCurrentField(GetField(CurrentRow.RowType, newField));
			Invalidate();
		}

		/// <summary>
		/// Make the given field the active one. Any open editor is closed first, and the
		/// field is scrolled into view.
		/// </summary>
		/// <param name="field">The new active field.</param>
		protected virtual void SetCurrentField(EditField field) {
			// An open editor is committed or discarded before the field changes, so an editor
			// never shows over a field other than ActiveField.
			if (field != ActiveField && Editing == true)
				CommitEdit();
			
			EditField oldField = ActiveField;
			ActiveField = field;

			if (field != null) {
				LastFieldIndex = field.Index;
				LastRowType = CurrentRow.RowType;
				EnsureFieldVisible();
				// Only the current row is repainted so the focus rectangle moves to the new field.
				Invalidate(CurrentRow.Area);
			}
			
			if (ActiveField != oldField)
				OnCurrentFieldChanged();
		}

		/// <summary>
		/// Because the list editor is not changing the behaviour of the undelying list other
		/// than in SetCurrentField, we can override the  row change it and take handle editing 
		/// status.
		/// </summary>
		public override void SetCurrentRow(GridRow row, bool select) {
			// Leaving the row closes any editor first; an invalid edit is discarded by CommitEdit
			// rather than blocking the move.
			if (row != CurrentRow && Editing == true)
				CommitEdit();

			GridRow oldRow = CurrentRow;
			this.CurrentRow = row;
			
			if (oldRow != CurrentRow)
				OnCurrentRowChanged();

			Invalidate();	
			// The field is kept when moving between rows of the same type, restored from
			// LastFieldIndex when returning to the type last edited, and otherwise reset to the
			// first field.
			if (CurrentRow != oldRow) {
				if (CurrentRow == null) //Special case cannot check fieldcount with null reference.
					SetCurrentField(null);
				else if (oldRow == null || CurrentRow.RowType != oldRow.RowType) {
					if (GetFieldCount(CurrentRow.RowType) == 0)
						SetCurrentField(null);
					else if (LastRowType == CurrentRow.RowType)
						SetCurrentField(GetField(CurrentRow.RowType, LastFieldIndex));
					else 
						SetCurrentField(GetField(CurrentRow.RowType, 0));
				}
				else 
					SetCurrentField(ActiveField);
			}
			// With an active field, scrolling was already done by EnsureFieldVisible for that
			// field, so the whole row is scrolled into view only when there is no field.
			if (parent != null && CurrentRow != null && ActiveField == null)
				parent.ScrollIntoView(CurrentRow.Area);		

			if (select)
				SelectRange(row.Index, row.Index, true);
		}

		/// <summary>
		/// Determine which field a point falls inside.
		/// </summary>
		/// <param name="row">The row the point falls inside.</param>
		/// <param name="x">paint surface x coordinate.</param>
		/// <param name="y">paint surface y coordinate.</param>
		protected EditField FieldAt(GridRow row, int x, int y) {
			if (row != null) {
				x -= row.Area.X;
				y -= row.Area.Y;
				for (int i = 0; i < GetFieldCount(row.RowType); i++) {
					EditField field = GetField(row.RowType, i);
					if (field.Bounds.Contains(x, y)) {
						return field;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Either monitor the value of edited data or allow changes in selection 
		/// regardless of changes.
		/// </summary>
		protected virtual bool AllowFieldChange() {
			// While editing, changing field or selection is allowed only when the edited data
			// validates.
			if (Editing)
				return ValidateEdit();
			return true;
		}
		
		/// <summary>
		/// Do not allow selectionchanges if there is an editor open.
		/// </summary>
		public override bool AllowSelectionChange() {
			return AllowFieldChange();
		}

		/// <summary>
		/// Scroll the currently active field into view.
		/// </summary>
		public void EnsureFieldVisible() {
			if (parent != null && ActiveField != null) {
				Rectangle r = ActiveField.Bounds;
				Rectangle rowBounds = CurrentRow.Area;
				r.Offset(rowBounds.X, CurrentRow.Area.Y);
				parent.ScrollIntoView(r);
			}
		}
		
		/// <summary>
		/// Assosiate a field editor to an editable list. This editor control could be
		/// a subclass of any control defined above or any other object.
		/// </summary>
		/// <param name="editor">Control to use in editing.</param>
		public void ShowEditor(Control editor) {
			Debug.Assert(editor != null);
			
			EditorControl = editor;
			EditorControl.Parent = this;
			// The editor is placed over the active field in list coordinates, so ActiveField and
			// CurrentRow must be set before this is called.
			Rectangle r = ActiveField.Bounds;
			Rectangle rowBounds = CurrentRow.Area;
			r.Offset(rowBounds.X, CurrentRow.Area.Y);
			EditorControl.Bounds = r;	
			EditorControl.Show();
			EditorControl.Focus();
			Editing = true;
		}
		
		/// <summary>
		/// Remove editor from the list.
		/// </summary>
		public void HideEditor() {
			if (Editing) {
				EditorControl.Hide();
				Editing = false;
				Focus();
				Invalidate(CurrentRow.Area);
			}
		}

		/// <summary>
		/// Do EndEdit or HideEditor depending on is the edit valid.
		/// </summary>
		public void CommitEdit() {
			if (Editing) {
				if (ValidateEdit()) 
					EndEdit();
				else
					HideEditor();
			}
		}
	}//EditableGrid

}//namespace
