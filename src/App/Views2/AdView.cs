using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace App.Views2
{
	/// <summary>
	/// The exercise results list of the detail pane: catalogue search results, the favourites
	/// (exercises already in use) or the lines of another day; the exercise twin of the food
	/// controller. Rows hold Exercise or ExerciseLine objects.
	/// </summary>
	public class AdView : Widgets.ScrollPanel, Controls.IStatusBarProvider
	{
		ResultGrid list;
		bool favoritesOnly;
		object pendingSearch;
		EventHandler resultsReplaced;
		EventHandler activated;

		public AdView()
		{
			list = new ResultGrid();
			list.AllowMultiSelect = true;
			list.DoubleClick += new EventHandler(OnListActivated);
			list.KeyDown += new KeyEventHandler(OnListKeyDown);
			BackColor = SystemColors.Window;
			this.Border = new Widgets.InsetBorder();
			list.ScrollParent = this;
			SetContent(list, null, null);
		}

		/// <summary>
		/// Raised after the rows were replaced by a new search, favourites or day.
		/// </summary>
		public event EventHandler ResultsReplaced
		{
			add { resultsReplaced += value; }
			remove { resultsReplaced -= value; }
		}

		/// <summary>
		/// Raised when a row is double-clicked or Enter is pressed on it.
		/// </summary>
		public event EventHandler Activated
		{
			add { activated += value; }
			remove { activated -= value; }
		}

		/// <summary>
		/// With this set, searches look only through the favourites.
		/// </summary>
		public bool FavoritesOnly
		{
			get { return favoritesOnly; }
			set { favoritesOnly = value; }
		}

		/// <summary>
		/// The list is as wide as the visible area; only its height scrolls.
		/// </summary>
		public override void Recalculate()
		{
			base.Recalculate();
			if (list != null && list.Width != ViewportSize.Width)
				list.Width = ViewportSize.Width;
		}

		/// <summary>
		/// Searches the catalogue (or the favourites) on the search thread for exercises whose name
		/// contains the text, ignoring case. The results arrive through the invoker's thread.
		/// </summary>
		public void Search(string text, Control invoker)
		{
			App.Model.Document document = App.Model.AppHost.CurrentDocument;
			if (document == null)
			{
				SetRows(new ArrayList(), null);
				return;
			}
			IEnumerable source = favoritesOnly ? (IEnumerable)document.GetExerciseUsage() : (IEnumerable)document.GetExercises();
			string key = text.Trim().ToUpper();
			pendingSearch = key;
			if (key.Length == 0 || !invoker.IsHandleCreated)
			{
				// Listing everything needs no search thread, which runs one search at a time; and
				// results can only be posted back to a control that has a window. Both run here.
				SortedList found = new SortedList();
				foreach (object item in source)
				{
					string title = MatchExercise(item, key);
					if (title != null)
						found[title] = item;
				}
				OnSearchFinished(key, found);
				return;
			}
			App.Model.AppHost.Searcher.BeginSearch(source.GetEnumerator(), key,
				new Core.SearchKeyFormatter(MatchExercise), new Core.SearchResultHandler(OnSearchFinished), invoker);
		}

		/// <summary>
		/// The key sorts by name; the id keeps two equal names apart.
		/// </summary>
		static string MatchExercise(object item, object searchObj)
		{
			App.Model.Exercise exercise = (App.Model.Exercise) item;
			if (exercise.Name == null || exercise.Name.ToUpper().IndexOf((string) searchObj) < 0)
				return null;
			return exercise.Name.ToUpper() + "\u0001" + exercise.ExerciseId;
		}

		void OnSearchFinished(object searchObj, SortedList found)
		{
			// A later search, or the favourites shown meanwhile, replaces these results.
			if (searchObj != pendingSearch)
				return;
			pendingSearch = null;
			SetRows(new ArrayList(found.Values), null);
		}

		/// <summary>
		/// Shows the favourites, the exercises the document's lines use, in name order, with the
		/// given exercise (if any) made current.
		/// </summary>
		public void ShowFavorites(App.Model.Exercise exercise)
		{
			pendingSearch = null;
			SortedList sorted = new SortedList();
			App.Model.Document document = App.Model.AppHost.CurrentDocument;
			if (document != null)
			{
				foreach (App.Model.Exercise e in document.GetExerciseUsage())
				{
					if (e.Name != null)
						sorted[e.Name.ToUpper() + "\u0001" + e.ExerciseId] = e;
				}
			}
			SetRows(new ArrayList(sorted.Values), exercise);
		}

		/// <summary>
		/// Shows the exercise lines the user logged on the given day.
		/// </summary>
		public void ShowDay(App.Model.UserProfile user, DateTime date)
		{
			ArrayList rows = new ArrayList();
			if (user != null)
			{
				App.Model.DayEntry entry = user.Entries[date];
				if (entry != null)
				{
					foreach (App.Model.ExerciseLine line in entry.ExerciseLog)
						rows.Add(line);
				}
			}
			SetRows(rows, null);
		}

		void SetRows(ArrayList items, object current)
		{
			ArrayList rows = new ArrayList();
			Widgets.RowGrid.GridRow currentRow = null;
			foreach (object item in items)
			{
				Widgets.RowGrid.GridRow row = new Widgets.RowGrid.GridRow(item);
				if (item == current)
					currentRow = row;
				rows.Add(row);
			}
			list.Rows.SetRange(rows);
			if (currentRow == null && rows.Count > 0)
				currentRow = (Widgets.RowGrid.GridRow) rows[0];
			if (currentRow != null)
			{
				list.SetCurrentRow(currentRow, true);
				list.OnSelectionChanged();
			}
			if (resultsReplaced != null)
				resultsReplaced(this, EventArgs.Empty);
		}

		/// <summary>
		/// The exercises of the selected rows, in list order.
		/// </summary>
		public ArrayList GetSelectedExercises()
		{
			ArrayList exercises = new ArrayList();
			foreach (object item in GetSelectedItems())
			{
				if (item is App.Model.ExerciseLine)
					exercises.Add(((App.Model.ExerciseLine) item).Exercise);
				else
					exercises.Add(item);
			}
			return exercises;
		}

		/// <summary>
		/// The objects (Exercise or ExerciseLine) of the selected rows, in list order.
		/// </summary>
		public ArrayList GetSelectedItems()
		{
			ArrayList items = new ArrayList();
			foreach (Widgets.RowGrid.GridRow row in list.Rows)
			{
				if (row.IsSelected)
					items.Add(row.Data);
			}
			return items;
		}

		/// <summary>
		/// Copies the selected rows to the clipboard as text, one per line.
		/// </summary>
		public void Copy()
		{
			StringBuilder text = new StringBuilder();
			foreach (object item in GetSelectedItems())
				text.Append(ResultGrid.FormatItem(item)).Append(Environment.NewLine);
			if (text.Length > 0)
				Clipboard.SetDataObject(text.ToString(), true);
		}

		public void SelectAll()
		{
			list.SelectAll();
			list.OnSelectionChanged();
			list.Invalidate();
		}

		/// <summary>
		/// The current row's Exercise or ExerciseLine while the list has the focus, else null.
		/// </summary>
		public object GetStatusBarObject()
		{
			if (list.ContainsFocus && list.ActiveRow != null)
				return list.ActiveRow.Data;
			return null;
		}

		void OnListActivated(object sender, EventArgs e)
		{
			if (list.ActiveRow != null && activated != null)
				activated(this, EventArgs.Empty);
		}

		void OnListKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
				OnListActivated(sender, e);
		}

		/// <summary>
		/// Rows show the exercise name and, for lines, their minutes and calories.
		/// </summary>
		class ResultGrid : Widgets.RowGrid
		{
			public ResultGrid()
			{
				BackColor = SystemColors.Window;
			}

			public static string FormatItem(object item)
			{
				if (item is App.Model.ExerciseLine)
				{
					App.Model.ExerciseLine line = (App.Model.ExerciseLine) item;
					return line.Exercise.Name + "  " + line.Minutes + " min";
				}
				if (item is App.Model.Exercise)
					return ((App.Model.Exercise) item).Name;
				return "";
			}

			protected override void OnPaintRow(Graphics g, Widgets.RowGrid.GridRow row)
			{
				BasicPaintRowBackground(g, row);
				Brush brush = row.IsSelected ? SystemBrushes.HighlightText : SystemBrushes.WindowText;
				StringFormat style = new StringFormat(StringFormat.GenericTypographic);
				style.FormatFlags = StringFormatFlags.NoWrap;
				style.Trimming = StringTrimming.EllipsisCharacter;
				style.LineAlignment = StringAlignment.Center;
				Rectangle r = row.Area;
				r.Inflate(-2, -1);
				g.DrawString(FormatItem(row.Data), Font, brush, r, style);
			}
		}
	}
}
