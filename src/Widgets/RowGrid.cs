namespace Widgets {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// The RowGrid and its subsidiaries are used to create smooth, simple and easy-to-manage
	/// list  windows. The main functionality of the services RowGrid provides are listing
	/// navigation and managing visual representation of the stored rows.
	/// </summary>
	public class RowGrid : FramedControl {
		/// <summary>
		/// The content of the row, type and internal state information is stored in the
		/// following class.
		/// </summary>
		public class GridRow {
            internal object Payload;

            internal int Kind;

            internal int Position;
            internal bool Selected;

            internal Rectangle Bounds;

			/// <summary>
			/// Construct a grid row.
			/// </summary>
			/// <param name="obj">user defined object.</param>
			/// <param name="type">type of the row for rendering.</param>
			/// <returns>GridRow object.</returns>
			public GridRow(object obj, int type) {
				Payload = obj;
				Kind = type;
			}

			/// <summary>
			/// Construct a grid row with type = 0 
			/// (this constructor is mostly useful in non-editing grids).
			/// </summary>
			/// <param name="obj">user defined object.</param>
			/// <returns>GridRow object.</returns>
			public GridRow(object obj) : this(obj, 0) {
			}
			
			/// <summary>
			/// Return the user defined object associated with the row.
			/// </summary>
			/// <value>object</value>
            public object Data {
				get {
					return Payload;
				}
        
				set {
					Payload = value;
				}
			}

			/// <summary>
			/// Return the row type (row types are user defined and can be used in rendering 
			/// different rows.
			/// </summary>
			/// <value>int</value>
			public int RowType {
				get {
					return Kind;
				}

				set {
					Kind = value;
				}
			}				

			/// <summary>
			/// Return the index of the row in the list. (Index is calculated automatically
			/// by the RowGrid and is always correct).
			/// </summary>
			/// <value>int</value>
			/// <remarks>ASSIGNING WILL HAVE NO EFFECT!</remarks>
			public int Index {
				get {
					return Position;
				}
			}

			/// <summary>
			/// Return the selection state of the row. If the row is selected RowGrid will
			/// by default render the row in highlight color.
			/// </summary>
			/// <value>bool</value>
			public bool IsSelected {
				get {
					return Selected;
				}

				set {
					Selected = value;
				}
			}

			/// <summary>
			/// Return the bounding rectangle of the row. Bounding rectangle is always the
			/// rectangle that the row occupies in the control.
			/// </summary>
			public Rectangle Area {
				get {
					return Bounds;
				}
			}
        }//GridRow

		/// <summary>
		/// Row management is wrapped within the RowCollection class. Do not use the RowCollection class
		/// constructor to create new RowCollection objects, since the RowCollection class must always be 
		/// associated with a valid RowGrid object.
		/// </summary>
		public class RowCollection {
			RowGrid listControl;

			/// <summary>
			/// Constuct RowCollection object associated with given RowGrid. Is used
			/// by RowGrid constructor.
			/// </summary>
			/// <param name="listControl">RowGrid that the rows are associated with.</param>
			/// <returns>RowCollection object.</returns>
			public RowCollection(RowGrid listControl) {
				this.listControl = listControl;	
			}

			/// <summary>
			/// Return the count of rows in the RowGrid.
			/// </summary>
			/// <value>int</value>
			public int Count {
				get {
					return listControl.RowList.Count;
				}
			}

			/// <summary>
			/// Remove all the rows from the RowGrid. Recalculates RowGrid size and redraws it.
			/// </summary>
			public void Clear() {
				listControl.RowList.Clear();
				listControl.Recalculate();
			}

			/// <summary>
			/// Insert row into an arbitrary position in the list.
			/// </summary>
			/// <param name="index">the position where to row is to be insterted</param>
			/// <param name="row">row to be inserted.</param>
			public void Insert(int index, GridRow row) {
				listControl.RowList.Insert(index, row);
				listControl.Recalculate();
			}

			/// <summary>
			/// Add a row to the end of the list.
			/// </summary>
			/// <param name="row">row to be added.</param>
			public void Add(GridRow row) {
				listControl.RowList.Add(row);
				listControl.Recalculate();
			}

			/// <summary>
			/// Add array of rows to the end of the list.
			/// </summary>
			/// <param name="rows">rows to be added.</param>
			public void AddRange(GridRow[] rows) {
				foreach (GridRow row in rows)
					listControl.RowList.Add(row);
				listControl.Recalculate();
			}
			
			/// <summary>
			/// Add collection of rows to the end of the list.
			/// </summary>
			/// <param name="rows">rows to be added.</param>
			public void AddRange(System.Collections.ArrayList rows) {
				foreach (GridRow row in rows)
					listControl.RowList.Add(row);
				listControl.Recalculate();
			}

			/// <summary>
			/// Add collection of rows to the list after clearing the original content. 
			/// (Alternatealy the collection rows can be populated to the RowGrid,
			/// RowGrid can be cleared and then the rows added).
			/// </summary>
			/// <param name="rows">rows to be added.</param>
			public void SetRange(System.Collections.ArrayList rows) {
				listControl.RowList.Clear();
				foreach (GridRow row in rows)
					listControl.RowList.Add(row);
				listControl.Recalculate();
			}

			/// <summary>
			/// Delete a single row from the RowGrid.
			/// </summary>
			/// <param name="index">index of row to be deleted.</param>
			public void RemoveAt(int index) {
				listControl.RowList.RemoveAt(index);
				listControl.Recalculate();
			}
			
			/// <summary>
			/// Access an individual row using an indexer. The indexer is marked with the
			/// IndexerName attribute to avoid negative effects on many .NET IntelliSense 
			/// systems, which assume the class implementing the indexer to be a collection.
			/// </summary>
			/// <value>GridRow</value>
			[System.Runtime.CompilerServices.IndexerName("Indexer")]
			public GridRow this[int index] {
				get {
					return (GridRow)listControl.RowList[index];
				}
			
				set {
					listControl.RowList[index] = value;
					listControl.Recalculate();
				}
			}

			/// <summary>
			/// Return enumerator for RowCollection collection.
			/// </summary>
			/// <returns>IEnumerator</returns>
			public IEnumerator GetEnumerator() {
				return listControl.RowList.GetEnumerator();
			}
		}//RowCollection

		ListRowPaint onPaintRow;
		EventHandler onSelectionChanged;
		EventHandler onCurrentRowChanged;
		
		/// <summary>
		/// The scroll panel showing this grid, set by whoever puts the grid into one; null when the
		/// grid is not scrolled.
		/// </summary>
		protected ScrollPanel parent;

		protected ArrayList RowList;		
		protected RowCollection RowAccessor;
		protected GridRow CurrentRow;
		protected GridRow AnchorRow;
		protected Timer ScrollTimer;

		/// <summary>
		/// User can set the control to be horizontally resizable, in which case
		/// width settings syncronize with the bounds of the control. User may also
		/// set the minimum width of the list.
		/// </summary>
		protected bool UseMinWidth;
		protected int MinWidth;

		int listHeight;
		protected bool MultiSelect;

		/// <summary>
		/// Raised whenever the list needs to render a row. If not rendering event
		/// is not hooked, the RowGrid will draw some default representation.
		/// </summary>
		public event ListRowPaint PaintRow {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				onPaintRow += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				onPaintRow -= value;
			}
		}

		/// <summary>
		/// Raised whenever the selection state of the rows changes.
		/// </summary>
		public event EventHandler SelectionChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				onSelectionChanged += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				onSelectionChanged -= value;
			}
		}

		/// <summary>
		/// Raised whenever the current row changes.
		/// </summary>
		public event EventHandler CurrentRowChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				onCurrentRowChanged += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				onCurrentRowChanged -= value;
			}
		}

		/// <summary>
		/// Constructs an instance of a RowGrid. Sets the default value of the scroll
		/// timer to 100 ms. 
		/// </summary>
		/// <returns>RowGrid object.</returns>
		public RowGrid() {
			RowList = new ArrayList();
			RowAccessor = new RowCollection(this);
			ScrollTimer = new Timer();
			ScrollTimer.Interval = 100;
			ScrollTimer.Tick += new EventHandler(onMouseOutOfBounds);
			UseMinWidth = false;
			MultiSelect = false;
			TabStop = true;
		}

		/// <summary>
		/// Return the RowCollection object associated with this list.
		/// </summary>
		/// <value>RowCollection</value>
		/// <remarks>ASSIGNING WILL HAVE NO EFFECT!</remarks>
		public RowCollection Rows {
			get {
				return RowAccessor;
			}
		}

		/// <summary>
		/// Return the current active list row.
		/// </summary>
		/// <value>GridRow</value>
		/// <remarks>ASSIGNING WILL HAVE NO EFFECT!</remarks>
		public GridRow ActiveRow {
			get {
				return CurrentRow;
			}
		}

		/// <summary>
		/// The scroll panel that shows this grid, or null.
		/// </summary>
		public ScrollPanel ScrollParent {
			get {
				return parent;
			}
			set {
				parent = value;
			}
		}

		/// <summary>
		/// Return the state of multi row selection.
		/// </summary>
		/// <value>bool</value>
        public bool AllowMultiSelect {
			get {
				return MultiSelect;
			}

			set {
				MultiSelect = value;
			}
		}
		
		/// <summary>
		/// Set the list control to use all available horizontal space. This can be 
		/// used to make the list fit into a parent control, that is resized. The setting is
		/// turned on automatically when this method is called. The minWidth tells the minimum
		/// size of the list. This operation essentially locks the horizontal size of the
		/// control and does not allow setting of Width property.
		/// </summary>
		/// <param name="minWidth">Minimum width of list (list will 
		/// always be at least this width).</param>
		public void EnableMinWidth(int minWidth) {
			MinWidth = minWidth;
			UseMinWidth = true;
			Recalculate();
			if (parent != null)
				parent.SizeChanged += new EventHandler(onResize);
		}

		/// <summary>
		/// Do the recalculation resize of list when the container size changes and
		/// order relayout called.
		/// </summary>
		/// <param name="sender">container control.</param>
		/// <param name="e">eventargs.</param>
		void onResize(object sender, EventArgs e) {
			Recalculate();
		}

		/// <summary>
		/// Set the minum width of the control and syncronize width setting to parent width.
		/// </summary>
		/// <value>int</value>
		public int MinimumWidth {
			get {
				return MinWidth;
			}
        
			set {
				MinWidth = value;
				Recalculate();
			}
		}

		/// <summary>
		/// Recalculates the bounding rectangles of all rows. Must be called when
		/// layout changes (especially width).
		/// </summary>
		public override void Recalculate() {
			// Row height is the font height plus four pixels of padding; with a 13 pixel font
			// every row is 17 pixels tall unless GetRowHeight is overridden.
			listHeight = Font.Height + 4;
			// When min width is enabled the control follows the parent width but never shrinks
			// below MinWidth; for a 300 pixel parent and MinWidth 400 the width becomes 400.
			if (parent != null && UseMinWidth) 
				Width = Math.Max(parent.ViewportRect.Width, MinWidth);
			int rowWidth = Width - base.ContentPadding.HorizontalTotal;
			bool currentRowFound = false;

			int ypos = base.ContentPadding.Top;
			int rowIndex = 0;
			// Rows are stacked top to bottom in list order, so Position always equals the row's
			// index in RowList after this loop and RowAtY can rely on increasing Y values.
			foreach (GridRow row in RowList) {
				if (row == CurrentRow)
					currentRowFound = true;
				row.Bounds.Location = new Point(base.ContentPadding.Left, ypos);
				row.Bounds.Width = rowWidth;
				row.Bounds.Height = GetRowHeight(row.RowType);
				row.Position = rowIndex;
				rowIndex++;
				ypos += GetRowHeight(row.RowType);
			}

			// If the current row was removed from the list, the current row is reset so no stale
			// reference survives a Clear, RemoveAt or SetRange.
			if (currentRowFound == false)
				SetCurrentRow(null, false);
			
			// The control grows to fit all rows; scrolling is left to the parent container through
			// ScrollControlIntoView.
			Height = ypos + base.ContentPadding.Bottom;
			Invalidate();
		}
        
		/// <summary>
		/// Gets the height of the row of given type.
		/// </summary>
		/// <value>int</value>
		public virtual int GetRowHeight(int rowType) {
			return listHeight;
		}													

		/// <summary>
		/// Called when the selection state of the list changes. Propagates the
		/// message by raising SelectionChanged event.
		/// </summary>
		public virtual void OnSelectionChanged() {
			if (onSelectionChanged != null)
				onSelectionChanged(this, null);
		}
    
		/// <summary>
		/// Signals the application that the current row has changed.
		/// </summary>
		public virtual void OnCurrentRowChanged() {
			if (onCurrentRowChanged != null)
				onCurrentRowChanged(this, null);
		}

		/// <summary>
		/// Determines whether current selection state allows a change in selection. For 
		/// example can disable selecting rows from list, if user has not saved changes to
		/// an edited row.
		/// </summary>
		public virtual bool AllowSelectionChange() {
			return true;
		}

		/// <summary>
		/// Overrides list control paint method. Only visible rows will be rendered to the
		/// paint surface.
		/// </summary>
		protected override void OnPaintCenter(System.Drawing.Graphics g, System.Drawing.Rectangle rect) {
			// Only rows intersecting the clip rectangle are painted, so a partial invalidate of
			// one row repaints just that row.
			Rectangle visibleArea = Rectangle.Round(g.VisibleClipBounds);

			foreach (GridRow row in RowList) {
				if (row.Bounds.IntersectsWith(visibleArea))
					OnPaintRow(g, row);
			}
		}

		/// <summary>
		/// The undelying list class calls this whenever a partial refresh is needed.
		/// Default implementation draws rows to the middle of the control. The implementation
		/// highlights the row only if it is selected, and focus rectangle if the cursor is on the row.
		/// </summary>
		/// <param name="g">Graphics object used to draw the graphical representation.</param>
		protected virtual void OnPaintRow(Graphics g, GridRow row) {
			if (onPaintRow != null)
				onPaintRow(g, row);
			else {
				BasicPaintRowBackground(g, row);

				Brush paintBrush = SystemBrushes.ControlText;
				if (row.IsSelected)
					paintBrush = SystemBrushes.HighlightText;

				StringFormat style = new StringFormat(StringFormat.GenericTypographic);
				style.FormatFlags = StringFormatFlags.NoWrap;
				style.Trimming = StringTrimming.EllipsisCharacter;
				style.Alignment = StringAlignment.Near;
				style.LineAlignment = StringAlignment.Center;
				Rectangle stringRect = row.Area;
				stringRect.Inflate(-2, -1);
				g.DrawString(row.Data.ToString(), Font, paintBrush, stringRect, style);
				style.Dispose();

			}
		}

		/// <summary>
		/// This draws rectangles around the currently selected rows and otherwise prepared the
		/// drawing surface for drawing a simple representation of the row. Is seperated from 
		/// paintRow to allow sublists to use this paint mechanism but ignore paintRow (that will
		/// be overridden).
		/// </summary>
		/// <param name="g">Graphics object as usually.</param>
		/// <param name="row">GridRow as usually</param>
		public virtual void BasicPaintRowBackground(Graphics g, GridRow row) {
			if (row.IsSelected)
				g.FillRectangle(SystemBrushes.Highlight, row.Area);
			if ((row == CurrentRow) && focused) 
				ControlPaint.DrawFocusRectangle(g, row.Area);
		}

		/// <summary>
		/// Find the row that the point belongs to.
		/// </summary>
		/// <param name="x">paint surface x coordinate.</param>
		/// <param name="y">paint surface y coordinate.</param>
		/// <returns>GridRow</returns>
		public GridRow RowAtPoint(int x, int y) {
			foreach (GridRow row in RowList) {
				if (row.Bounds.Contains(x, y))
					return row;
			}
			return null;
		}

		/// <summary>
		/// Find the row containing the y coordinate.
		/// </summary>
		/// <param name="y">paint surface y coordinate.</param>
		/// <returns>GridRow.</returns>
		public GridRow RowAtY(int y) {
			foreach (GridRow row in RowList) {
				// The test is inclusive at the top and exclusive at the bottom, like
				// Rectangle.Contains; a y exactly on a row's top edge belongs to that row.
				if (row.Bounds.Y <= y && y < row.Bounds.Bottom)
					return row;
			}
			return null;
		}

		/// <summary>
		/// Overrides default behaviour considering the input enter and tab.
		/// </summary>
		protected override bool IsInputKey(Keys keyData) {
			// Tab is left to the form so focus can leave the list; every other key reaches
			// OnKeyDown.
			if ((keyData & Keys.KeyCode) == Keys.Tab)
				return false;
			return true;
		}
		
		
		/// <summary>
		/// Stop tracking mouse when the button is released.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e) {
			AnchorRow = null;
			ScrollTimer.Stop();
			base.OnMouseUp (e);
		}

		/// <summary>
		/// Handle row selection when the left button is pressed. That is,
		/// select a row if the new row was selected, and deselect the old
		/// row.
		/// </summary>
		/// <param name="e">The given mouse event.</param>
		protected override void OnMouseDown(MouseEventArgs e) {
			if (TabStop)
				Focus();

			GridRow currentRow = RowAtPoint(e.X, e.Y);

			bool wasChanged = false;
			// The anchor is recorded even when the click misses every row; a null anchor disables
			// drag selection in OnMouseMove.
			AnchorRow = currentRow;
			// Clicking the row that is already current changes nothing, so Ctrl-clicking the
			// current row never toggles it.
			if (currentRow != null && currentRow != CurrentRow && AllowSelectionChange()) {
				if (e.Button == MouseButtons.Left) {
					if (MultiSelect && (Control.ModifierKeys & Keys.Control) != 0) {
						currentRow.IsSelected = !(currentRow.IsSelected);
						wasChanged = true;
					}
					else {
						if (MultiSelect && (Control.ModifierKeys & Keys.Shift) != 0) {
							ClearSelection();
							// Shift-click selects from the old current row to the clicked row;
							// with no current row the range is just the clicked row.
							SelectRange(CurrentRow != null ? CurrentRow.Position : currentRow.Index, currentRow.Index, true);
							wasChanged = true;
						}
						else {
							ClearSelection();
							currentRow.IsSelected = true;
							wasChanged = true;
						}
					}
				}
				else {
					if (e.Button == MouseButtons.Right) {
						// A right click keeps an existing multi-selection when it lands on a
						// selected row, so a context menu can act on all selected rows.
						if (currentRow != null && currentRow.IsSelected == false) {
							ClearSelection();
							currentRow.IsSelected = true;
							wasChanged = true;
						}
					}
				}
				// The current row is moved after the selection is updated so CurrentRowChanged
				// handlers see the new selection.
				SetCurrentRow(currentRow, false);
				
				if (wasChanged)
					OnSelectionChanged();
			}

			base.OnMouseDown (e);

		}

		/// <summary>
		/// Handle updating the row the cursor is pointing at. The scroll timer is started
		/// if the move takes the mouse out of the container. The timer stays alive untill the mouse
		/// is up or is moved back to the paint area.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e) {
			if (Capture) {
				// Inside the parent's vertical bounds the row under the mouse is tracked directly;
				// outside them the timer scrolls one row per tick instead.
				if (parent == null || parent.ViewportRect.Y < e.Y && e.Y <= parent.ViewportRect.Bottom) {
					ScrollTimer.Stop();
					GridRow currentRow = RowAtY(e.Y);
					if (currentRow != null && currentRow != CurrentRow && 
						AnchorRow != null && AllowSelectionChange()) {
						if (MultiSelect) {
							// Holding Ctrl while dragging adds the dragged range to the earlier
							// selection instead of replacing it.
							if (((Control.ModifierKeys & Keys.Control) == 0))
								ClearSelection();
							SelectRange(AnchorRow.Index, currentRow.Index, true);
							OnSelectionChanged();
						}
						else {
							ClearSelection();
							SelectRange(currentRow.Index, currentRow.Index, true);
							OnSelectionChanged();						
						}
						SetCurrentRow(currentRow, false);
					}
				}
				else {
					ScrollTimer.Start();
				}
			}
			else 
				ScrollTimer.Stop();

		}

		/// <summary>
		/// Common handling for all KeyDown events.
		/// </summary>
		/// <param name="e">KeyEvent</param>
		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e) {
			DoKeyDown(e.KeyCode, e.Shift, e.Control);

			base.OnKeyDown (e);
		}
		
		/// <summary>
		/// Implements all keyboard commands.
		/// </summary>
		/// <remarks>This method is made virtual to allow overriding default keyboard 
		/// management in derived classes.</remarks>
		public virtual void DoKeyDown(Keys keyCode, bool shift, bool control) {
		
			if (CurrentRow != null) {
				int ixCurrentRow = CurrentRow.Position;
				switch (keyCode) {
					case Keys.Up:
						ixCurrentRow--;
						break;
					
					case Keys.Down:
						ixCurrentRow++;
						break;
					
					case Keys.Home:
						ixCurrentRow = 0;
						break;

					case Keys.End:
						ixCurrentRow = Rows.Count - 1;
						break;

					case Keys.PageDown:
						ixCurrentRow = ScrollDown();
						break;

					case Keys.PageUp:
						ixCurrentRow = ScrollUp();
						break;
				}
				
				// The target index is clamped to the list, so Up on the first row or Down on the
				// last row leaves the current row unchanged and no event is raised.
				ixCurrentRow = Math.Max(0, Math.Min(ixCurrentRow, Rows.Count - 1));
				
				if (ixCurrentRow != CurrentRow.Position) {
					GridRow row = Rows[ixCurrentRow];
					
					if (AllowSelectionChange() == true) {
						if (shift && MultiSelect) {
							// The first Shift+arrow press fixes the anchor at the current row;
							// later presses extend the range from that same anchor until a plain
							// arrow clears it.
							if (AnchorRow == null)
								AnchorRow = CurrentRow;
							SetCurrentRow(row, false);
							ClearSelection();
							SelectRange(AnchorRow.Position, row.Index, true);
							OnSelectionChanged();
						}
						else {
							SetCurrentRow(row, false);
							AnchorRow = null;
							ClearSelection();
							row.IsSelected = true;
							OnSelectionChanged();
						}
					}
				}
			}
		}

		/// <summary>
		/// Set the new current row. Optionally select the row.
		/// </summary>
		/// <param name="row">The new current row.</param>
		/// <param name="select">Should the row be selected.</param>
		public virtual void SetCurrentRow(GridRow row, bool select) {
			GridRow oldRow = CurrentRow;
			CurrentRow = row;

			if (parent != null && CurrentRow != null)
				parent.ScrollIntoView(CurrentRow.Area);		

			// Only SelectRange is used here, so selecting never clears other rows; callers that
			// want a single selection clear first.
			if (select)
				SelectRange(row.Index, row.Index, true);

			if (oldRow != CurrentRow)
				OnCurrentRowChanged();
			
			Invalidate();			
		}

		
		/// <summary>
		/// Determine on which row the list is scrolled to if user hits PageUp.
		/// </summary>
		int ScrollUp() {

			// Without a parent there is no viewport to measure, so PageUp and PageDown leave the
			// current row in place.
			if (parent == null)
				return CurrentRow.Index;

			int availableHeight = parent.ViewportSize.Height;
			int accumulatedHeight = 0;
			int rowIndex = CurrentRow.Index;
			// Rows are summed upward from the current row until one client height is filled; with
			// a 170 pixel client and 17 pixel rows from index 20, the loop stops after ten rows
			// and returns index 11.
			while (rowIndex >= 0 && accumulatedHeight < availableHeight) {
				accumulatedHeight += Rows[rowIndex].Area.Height;
				rowIndex--;
			}
			// The loop decrements once past the last counted row, so one is added back; when it
			// ran to the top this gives 0.
			return rowIndex+1;
		}

		/// <summary>
		/// Determine on which row the list is scrolled to if user hits PageDown.
		/// </summary>
		int ScrollDown() {
			if (parent == null)
				return CurrentRow.Index;
			
			int availableHeight = parent.ViewportSize.Height;
			int accumulatedHeight = 0;
			int rowIndex = CurrentRow.Index;
			// Same walk as ScrollUp but downward; the loop overshoots by one, hence the
			// subtraction.
			while (rowIndex < Rows.Count && accumulatedHeight < availableHeight) {
				accumulatedHeight += Rows[rowIndex].Area.Height;
				rowIndex++;
			}
			return rowIndex-1;
		}
		
		/// <summary>
		/// Called by the scroll timer when the cursor has moved out of list bounds.
		/// </summary>
		void onMouseOutOfBounds(object myObject, EventArgs myEventArgs) {
			// The timer runs at the 100 millisecond interval set in the constructor, so holding
			// the mouse above or below the parent moves the current row by one row ten times a
			// second.
			if (CurrentRow != null && AnchorRow != null && AllowSelectionChange() == true) {
				Point p = PointToClient(Control.MousePosition);
				int ixCurrentRow = CurrentRow.Index;
				Rectangle parentBounds = parent.ViewportRect;
				if (p.Y < parentBounds.Y)
					ixCurrentRow--;
				else if (p.Y > parentBounds.Bottom)
					ixCurrentRow++;
				ixCurrentRow = Math.Max(0, Math.Min(ixCurrentRow, Rows.Count - 1));
				GridRow row = Rows[ixCurrentRow];
				
				if (MultiSelect) {
					if ((Control.ModifierKeys & Keys.Control) == 0) 
						ClearSelection();
					SelectRange(AnchorRow.Index, row.Index, true);
				}
				else {
					ClearSelection();
					SelectRange(row.Index, row.Index, true);
				}
				SetCurrentRow(row, false);
				OnSelectionChanged();
			}
		}
    
		/// <summary>
		/// Clear the selected flag from all rows in the list.
		/// </summary>
		public void ClearSelection() {
			foreach (GridRow row in RowList)
				row.Selected = false;
		}
    
		/// <summary>
		/// Set the selected flag of all rows in the list.
		/// </summary>
		public void SelectAll() {
			foreach (GridRow row in RowList)
				row.Selected = true;
		}

		/// <summary>
		/// Set the selected flag from given range of rows.
		/// </summary>
		/// <param name="from">The starting row (included).</param>
		/// <param name="to">The end row (included).</param>
		/// <param name="select">The selection state to set.</param>
		public void SelectRange(int from, int to, bool select) {
			// The range is inclusive at both ends and may be given in either order; SelectRange(5,
			// 2, true) marks rows 2 to 5.
			int smaller = Math.Min(from, to);
			int larger = Math.Max(from, to);
			for (int i = smaller; i <= larger; i++) {
				GridRow row2 = (GridRow)RowList[i];
				row2.Selected = select;
			}
		}

		/// <summary>
		/// Returns the count of selected rows.
		/// </summary>
		public int SelectedCount {
			get {
				int count = 0;
				foreach (GridRow row in RowList) 
					if (row.Selected)
						count++;
				return count;
			}
		}

		/// <summary>
		/// Repaint the last current row when this control gets focus.
		/// </summary>
		protected override void OnGotFocus(EventArgs e) {
			if (CurrentRow != null)
				Invalidate(CurrentRow.Area);
			base.OnGotFocus (e);
		}

		/// <summary>
		/// Repaint the last current row when this control loses focus.
		/// </summary>
		protected override void OnLostFocus(EventArgs e) {
			if (CurrentRow != null)
				Invalidate(CurrentRow.Area);
			base.OnLostFocus (e);
		}
	}//RowGrid
}//Namespace
