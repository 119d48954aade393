using System;
using System.Collections;
using System.Windows.Forms;
using App.Commands;
using App.Model;

namespace FoodUi
{
	/// <summary>
	/// The day half of the binder: which user's day it shows, and the food line commands its
	/// edits run through the command history.
	/// </summary>
	public partial class FoodListBinder
	{
		/// <summary>
		/// Shows the user's lines on the given day; the day's entry is made if there is none yet.
		/// </summary>
		public void ShowDay(UserProfile user, DateTime date)
		{
			currentUser = user;
			currentEntry = user == null ? null : user.GetOrCreateEntry(date.Date);
			Load();
		}

		public UserProfile CurrentUser
		{
			get
			{
				return currentUser;
			}
		}

		public DayEntry CurrentEntry
		{
			get
			{
				return currentEntry;
			}
		}

		protected override FoodLineList GetLines()
		{
			if (currentEntry == null)
				return null;
			return currentEntry.FoodLines;
		}

		protected override NutrientValues GetTotals()
		{
			if (currentEntry == null || currentEntry.Totals == null)
				return null;
			return currentEntry.Totals.TotalValues;
		}

		/// <summary>
		/// Undo and redo of this binder's commands hand back the grid state saved with them.
		/// </summary>
		void OnStateChanged(object sender, object state)
		{
			if (sender == this && state is EditStateSaver)
			{
				try
				{
					((EditStateSaver)state).Restore(this);
				}
				catch (ArgumentOutOfRangeException)
				{
					// The state was saved on another day's list; that list is not shown now.
				}
			}
		}

		protected override void DbDelete(ItemList list)
		{
			if (currentEntry == null)
				return;
			AppHost.GetCommandStack().Execute(new RemoveFoodLinesCommand(currentUser, currentEntry, list, this, SaveEditState()));
		}

		protected override void DbMove(ItemList list, bool up)
		{
			if (currentEntry == null)
				return;
			AppHost.GetCommandStack().Execute(new MoveFoodLinesCommand(currentUser, currentEntry, list, up, this, SaveEditState()));
		}

		public override void DbUpdate(FoodLine foodLine, Meal meal, Food food, float qty, MeasurementUnit unit)
		{
			if (currentEntry == null)
				return;
			AppHost.GetCommandStack().Execute(new UpdateFoodLineCommand(currentUser, currentEntry, foodLine, meal, food, qty, unit, this, SaveEditState()));
		}

		/// <summary>
		/// Adds foods and copies of lines to the shown day, below the current line (or at the end),
		/// as one undoable command. A food is added with the quantity and unit asked in the
		/// quantity dialog; a line keeps its own meal, quantity and unit.
		/// </summary>
		public void AddItems(ArrayList items)
		{
			if (currentEntry == null || items.Count == 0)
				return;
			FoodLine current = CurrentLine;
			int pos = current == null ? currentEntry.FoodLines.Count : currentEntry.FoodLines.IndexOf(current) + 1;
			Meal meal = current != null ? current.Meal : DefaultMeal();

			ItemList list = new ItemList();
			foreach (object item in items)
			{
				FoodLine line = null;
				if (item is FoodLine)
				{
					line = (FoodLine)((FoodLine)item).Clone();
				}
				else if (item is Food)
				{
					line = AskLine((Food)item, meal);
					if (line == null)
						return;
				}
				if (line != null)
					list.Add(new FoodLinePosition(line, pos));
			}
			if (list.Count > 0)
				AppHost.GetCommandStack().Execute(new AddFoodLinesCommand(currentUser, currentEntry, list, this, SaveEditState()));
		}

		/// <summary>
		/// A new line of the food, with the quantity and unit the user gives; null when cancelled.
		/// </summary>
		FoodLine AskLine(Food food, Meal meal)
		{
			App.Views.UnitPickerView dialog = AppHost.MainWindow.UnitPickerDialog;
			float qty = food.Quantity > 0f ? food.Quantity : 1f;
			dialog.ShowUnits(food, qty, food.Unit, false);
			if (dialog.DialogResult != DialogResult.OK)
				return null;
			FoodLine line = new FoodLine();
			line.Meal = meal;
			line.Food = food;
			line.Quantity = dialog.Quantity;
			line.Unit = dialog.SelectedUnit;
			return line;
		}

		static Meal DefaultMeal()
		{
			Document doc = AppHost.CurrentDocument;
			if (doc != null && doc.Meals.Count > 0)
				return doc.Meals[0];
			return Meal.Undefined;
		}
	}
}
