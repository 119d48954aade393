using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace FoodUi
{
	/// <summary>
	/// The food result list of the detail panels: search results, favourites, one food, or the
	/// lines of a day. Rows hold Food or FoodLine objects; the current one is the status object.
	/// </summary>
	public class FoodController: Widgets.ScrollPanel
	{
		/// <summary>
		/// A search request; the results of any but the latest request are dropped.
		/// </summary>
		class SearchRequest
		{
			public string Text;
			public bool AllFoods;

			public SearchRequest(string text, bool allFoods)
			{
				Text = text;
				AllFoods = allFoods;
			}
		}

		ResultList list;
		SearchRequest pendingSearch;
		bool showAll;

		public event EventHandler ResultsReplaced;
		public event EventHandler ItemActivated;

		public FoodController()
		{
			list = new ResultList(this);
			list.Font = App.Model.AppHost.Config.GetFont(App.Model.Setting.DisplayFont);
			list.BackColor = SystemColors.Window;
			list.AllowMultiSelect = true;
			list.ScrollParent = this;
			BackColor = SystemColors.Window;
			SetContent(list, null, null);
		}

		/// <summary>
		/// When set, the favourites lists (no text or one character) cover every food.
		/// </summary>
		public bool ShowAll
		{
			get
			{
				return showAll;
			}
			set
			{
				showAll = value;
			}
		}

		/// <summary>
		/// One character looks among the favourites (the foods the document's lines use), more among
		/// all foods. The search runs on the search thread and its results are posted back through
		/// invoker.
		/// </summary>
		public void Search(string text, Control invoker)
		{
			App.Model.Document doc = App.Model.AppHost.CurrentDocument;
			if (doc == null || App.Model.AppHost.Searcher == null)
			{
				ShowItems(new ArrayList(), false);
				return;
			}
			pendingSearch = new SearchRequest(text.Trim().ToUpper(), showAll || text.Length > 1);
			App.Model.AppHost.Searcher.BeginSearch(doc.GetFoods().GetEnumerator(), pendingSearch,
				new Core.SearchKeyFormatter(MatchFood), new Core.SearchResultHandler(OnSearchFinished), invoker);
		}

		/// <summary>
		/// Shows the given food alone and selected; null shows the favourites.
		/// </summary>
		public void ShowFood(App.Model.Food food)
		{
			pendingSearch = null;
			ArrayList items = new ArrayList();
			if (food != null)
			{
				items.Add(food);
			}
			else if (App.Model.AppHost.CurrentDocument != null)
			{
				SortedList found = new SortedList();
				SearchRequest all = new SearchRequest("", showAll);
				foreach (App.Model.Food f in App.Model.AppHost.CurrentDocument.GetFoods())
				{
					string key = MatchFood(f, all);
					if (key != null)
						found.Add(key, f);
				}
				items.AddRange(found.Values);
			}
			ShowItems(items, food != null);
		}

		/// <summary>
		/// Shows the food lines the user has on the given day.
		/// </summary>
		public void ShowDay(App.Model.UserProfile user, DateTime date)
		{
			pendingSearch = null;
			ArrayList items = new ArrayList();
			if (user != null)
			{
				App.Model.DayEntry entry = user.Entries[date.Date];
				if (entry != null)
				{
					foreach (App.Model.FoodLine line in entry.FoodLines)
						items.Add(line);
				}
			}
			ShowItems(items, false);
		}

		/// <summary>
		/// Copies the selected items to the clipboard, one per line.
		/// </summary>
		public void Copy()
		{
			StringBuilder sb = new StringBuilder();
			foreach (object item in GetSelectedItems())
				sb.Append(ItemText(item)).Append(Environment.NewLine);
			if (sb.Length > 0)
				Clipboard.SetDataObject(sb.ToString(), true);
		}

		/// <summary>
		/// Selects every item in the list.
		/// </summary>
		public void SelectAll()
		{
			list.SelectAll();
			list.OnSelectionChanged();
			list.Invalidate();
		}

		/// <summary>
		/// The current item: a Food, a FoodLine, or null.
		/// </summary>
		public object GetStatusBarObject()
		{
			Widgets.RowGrid.GridRow row = list.Current;
			if (row == null)
				return null;
			return row.Data;
		}

		/// <summary>
		/// The selected items in list order; the current item when none is selected.
		/// </summary>
		public ArrayList GetSelectedItems()
		{
			ArrayList items = new ArrayList();
			foreach (Widgets.RowGrid.GridRow row in list.Rows)
			{
				if (row.IsSelected)
					items.Add(row.Data);
			}
			if (items.Count == 0 && list.Current != null)
				items.Add(list.Current.Data);
			return items;
		}

		/// <summary>
		/// Search key: the food name when it matches, made unique by the food id, or null.
		/// </summary>
		string MatchFood(object item, object searchObj)
		{
			App.Model.Food food = item as App.Model.Food;
			SearchRequest request = (SearchRequest)searchObj;
			if (food == null || food.IsHidden || food.Name == null)
				return null;
			if (!request.AllFoods && App.Model.AppHost.CurrentDocument.GetFoodUsage().GetCount(food) == 0)
				return null;
			string name = food.Name.Trim().ToUpper();
			if (request.Text.Length > 0 && name.IndexOf(request.Text) < 0)
				return null;
			return name + "\u0001" + food.FoodId.ToString("D10");
		}

		void OnSearchFinished(object searchObj, SortedList found)
		{
			// A later search, or a list shown meanwhile, replaces these results.
			if (searchObj != pendingSearch)
				return;
			pendingSearch = null;
			ShowItems(new ArrayList(found.Values), false);
		}

		void ShowItems(ArrayList items, bool select)
		{
			ArrayList rows = new ArrayList();
			foreach (object item in items)
				rows.Add(new Widgets.RowGrid.GridRow(item));
			list.Rows.SetRange(rows);
			list.ClearSelection();
			if (rows.Count > 0)
			{
				list.SetCurrentRow((Widgets.RowGrid.GridRow)rows[0], select);
			}
			list.OnSelectionChanged();
			if (ResultsReplaced != null)
				ResultsReplaced(this, EventArgs.Empty);
		}

		/// <summary>
		/// The rows follow the width of the visible area.
		/// </summary>
		public override void Recalculate()
		{
			base.Recalculate();
			if (list != null)
				list.Recalculate();
		}

		internal void OnActivated()
		{
			if (ItemActivated != null)
				ItemActivated(this, EventArgs.Empty);
		}

		/// <summary>
		/// Text of one row: a food's name, or a line's quantity, unit and food.
		/// </summary>
		internal static string ItemText(object item)
		{
			if (item is App.Model.FoodLine)
			{
				App.Model.FoodLine line = (App.Model.FoodLine)item;
				string unit = line.Unit == null ? "" : line.Unit.Name;
				string food = line.Food == null ? "" : line.Food.Name;
				return line.Quantity.ToString() + " " + unit + " " + food;
			}
			if (item is App.Model.Food)
				return ((App.Model.Food)item).Name;
			return item == null ? "" : item.ToString();
		}

		/// <summary>
		/// The rows, as wide as the panel; double click and Enter activate the current row.
		/// </summary>
		class ResultList: Widgets.RowGrid
		{
			FoodController owner;

			public ResultList(FoodController owner)
			{
				this.owner = owner;
			}

			public Widgets.RowGrid.GridRow Current
			{
				get
				{
					return CurrentRow;
				}
			}

			public override void Recalculate()
			{
				if (owner != null)
					Width = Math.Max(1, owner.ViewportSize.Width);
				base.Recalculate();
			}

			protected override void OnPaintRow(Graphics g, GridRow row)
			{
				BasicPaintRowBackground(g, row);
				Brush brush = row.IsSelected ? SystemBrushes.HighlightText : SystemBrushes.WindowText;
				StringFormat style = new StringFormat(StringFormat.GenericTypographic);
				style.FormatFlags = StringFormatFlags.NoWrap;
				style.Trimming = StringTrimming.EllipsisCharacter;
				style.LineAlignment = StringAlignment.Center;
				Rectangle r = row.Area;
				r.Inflate(-2, -1);
				g.DrawString(ItemText(row.Data), Font, brush, r, style);
			}

			protected override void OnDoubleClick(EventArgs e)
			{
				base.OnDoubleClick(e);
				if (CurrentRow != null)
					owner.OnActivated();
			}

			protected override void OnKeyDown(KeyEventArgs e)
			{
				if (e.KeyCode == Keys.Return && CurrentRow != null)
				{
					owner.OnActivated();
					e.Handled = true;
					return;
				}
				base.OnKeyDown(e);
			}
		}
	}
}
