/*
 * A text box with a drop-down list that picks one food of the current document. Typing a name that
 * matches a visible food exactly (trimmed, ignoring case) selects it; other text selects
 * Food.Empty. Opening the list, or typing while it is open, fills it with the visible foods whose
 * names contain the trimmed text, sorted by name. The settingText flag lets the SelectedFood
 * setter write the editor text without re-running the name match. Changed fires when typing
 * changes the food and every time a list entry is picked.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace FoodUi
{
	/// <summary>
	/// Picks one food of the document: the editor takes a name, and the drop-down lists the foods
	/// whose names contain what is typed. Food.Empty means no food is picked.
	/// </summary>
	public class FoodPicker: Widgets.DropDownBox
	{
		/// <summary>
		/// Never null: the constructor and the setter store Food.Empty in its place.
		/// </summary>
		App.Model.Food selectedFood;
		ListBox foodList;
		/// <summary>
		/// True only while the setter writes Editor.Text, so OnEditorTextChanged ignores that
		/// write.
		/// </summary>
		bool settingText;

		public event EventHandler Changed;

		public FoodPicker()
		{
			selectedFood = App.Model.Food.Empty;
			foodList = new ListBox();
			foodList.Dock = DockStyle.Fill;
			foodList.IntegralHeight = false;
			foodList.BorderStyle = BorderStyle.FixedSingle;
			foodList.Click += new EventHandler(OnListClick);
			foodList.KeyDown += new KeyEventHandler(OnListKeyDown);
			dropDown.Controls.Add(foodList);
			dropDown.Height = 160;
			dropDown.VisibleChanged += new EventHandler(OnDropDownVisibleChanged);
			Editor.TextChanged += new EventHandler(OnEditorTextChanged);
			Editor.KeyDown += new KeyEventHandler(OnEditorKeyDown);
		}

		public App.Model.Food SelectedFood
		{
			get
			{
				return selectedFood;
			}
			set
			{
				// Setting this raises no Changed event, because the text write below is skipped by
				// OnEditorTextChanged.
				selectedFood = value == null ? App.Model.Food.Empty : value;
				settingText = true;
				Editor.Text = selectedFood == App.Model.Food.Empty ? "" : selectedFood.Name;
				settingText = false;
			}
		}

		/// <summary>
		/// Opening the list fills it with the foods matching the editor text.
		/// </summary>
		protected override void OnButtonClick(object sender, EventArgs e)
		{
			if (!dropDown.Visible)
				FillList(Editor.Text);
			base.OnButtonClick(sender, e);
		}

		void FillList(string text)
		{
			foodList.BeginUpdate();
			foodList.Items.Clear();
			App.Model.Document doc = App.Model.AppHost.CurrentDocument;
			if (doc != null)
			{
				// Both sides are upper-cased, so the contains test ignores case; an empty key
				// lists every visible food.
				string key = text.Trim().ToUpper();
				SortedList found = new SortedList();
				foreach (App.Model.Food food in doc.GetFoods())
				{
					if (food.IsHidden || food.Name == null)
						continue;
					string name = food.Name.Trim().ToUpper();
					// The key is the name plus a separator and the id padded to ten digits (42
					// becomes "0000000042"), so foods with the same name are all kept.
					if (key.Length == 0 || name.IndexOf(key) >= 0)
						found[name + "\u0001" + food.FoodId.ToString("D10")] = food;
				}
				foreach (App.Model.Food food in found.Values)
				{
					// The entry holding the current food is selected.
					int i = foodList.Items.Add(new FoodItem(food));
					if (food == selectedFood)
						foodList.SelectedIndex = i;
				}
			}
			foodList.EndUpdate();
		}

		/// <summary>
		/// A name typed in full picks that food; typing narrows an open list.
		/// </summary>
		void OnEditorTextChanged(object sender, EventArgs e)
		{
			if (settingText)
				return;
			App.Model.Food food = App.Model.Food.Empty;
			App.Model.Document doc = App.Model.AppHost.CurrentDocument;
			if (doc != null && Editor.Text.Trim().Length > 0)
			{
				foreach (App.Model.Food f in doc.GetFoods())
				{
					// The first match in GetFoods order wins, so a duplicate visible name always
					// picks the earlier food.
					if (!f.IsHidden && f.Name != null && string.Compare(f.Name.Trim(), Editor.Text.Trim(), true) == 0)
					{
						food = f;
						break;
					}
				}
			}
			// Changed fires only when the matched food differs from the current one.
			SetFood(food);
			if (dropDown.Visible)
				FillList(Editor.Text);
		}

		void OnEditorKeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Down:
					if (!dropDown.Visible)
					{
						FillList(Editor.Text);
						// The editor takes the focus back, so typing goes on while the list is
						// open.
						dropDown.ShowAt((Form)TopLevelControl, this);
						Editor.Focus();
					}
					if (foodList.Items.Count > 0)
						foodList.SelectedIndex = Math.Min(foodList.SelectedIndex + 1, foodList.Items.Count - 1);
					e.Handled = true;
					break;
				case Keys.Up:
					if (dropDown.Visible && foodList.SelectedIndex > 0)
						foodList.SelectedIndex--;
					e.Handled = true;
					break;
				case Keys.Enter:
					// When the list is closed, Enter is left unhandled for other handlers.
					if (dropDown.Visible)
					{
						PickListItem();
						e.Handled = true;
					}
					break;
				case Keys.Escape:
					HideDropDown(this, EventArgs.Empty);
					break;
			}
		}

		/// <summary>
		/// While the list is open, Enter and Escape in the editor go to the list.
		/// </summary>
		void OnDropDownVisibleChanged(object sender, EventArgs e)
		{
			if (dropDown.Visible)
				((Widgets.RestrictedTextBox)Editor).PassThroughKeys = new Keys[] {Keys.Up, Keys.Down, Keys.Enter, Keys.Escape};
			else
				((Widgets.RestrictedTextBox)Editor).PassThroughKeys = new Keys[] {Keys.Up, Keys.Down};
		}

		void OnListClick(object sender, EventArgs e)
		{
			PickListItem();
		}

		void OnListKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
				PickListItem();
			else if (e.KeyCode == Keys.Escape)
				HideDropDown(this, EventArgs.Empty);
		}

		void PickListItem()
		{
			FoodItem item = foodList.SelectedItem as FoodItem;
			// The list closes whether or not an entry is selected.
			HideDropDown(this, EventArgs.Empty);
			if (item != null)
			{
				// Changed fires after this even when the same food is picked again.
				SelectedFood = item.Food;
				if (Changed != null)
					Changed(this, EventArgs.Empty);
			}
			Editor.Focus();
		}

		void SetFood(App.Model.Food food)
		{
			if (food != selectedFood)
			{
				selectedFood = food;
				if (Changed != null)
					Changed(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// A list entry showing the food's name.
		/// </summary>
		class FoodItem
		{
			public App.Model.Food Food;

			public FoodItem(App.Model.Food food)
			{
				Food = food;
			}

			/// <summary>
			/// The ListBox shows this text for the entry.
			/// </summary>
			public override string ToString()
			{
				return Food.Name;
			}
		}
	}
}
