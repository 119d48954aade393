using System;
using System.Windows.Forms;

namespace FoodUi
{
	/// <summary>
	/// Scrolling host of the day's food line grid, with its column header. It shows the current
	/// user's lines on the program-wide selected day.
	/// </summary>
	public class FoodListHost: Widgets.GridHost, Core.IActionHandler
	{
		public FoodListHost() : base(new FoodListBinder())
		{
		}

		public FoodListBinder Binder
		{
			get
			{
				return (FoodListBinder)grid;
			}
		}

		/// <summary>
		/// Shows the document's current user on the selected day; nothing without a document.
		/// </summary>
		public void LoadItems()
		{
			App.Model.Document doc = App.Model.AppHost.CurrentDocument;
			App.Model.UserProfile user = doc == null ? null : doc.GetCurrentUser();
			Binder.ShowDay(user, App.Model.AppHost.SharedJournal.SelectedDate);
		}

		/// <summary>
		/// Makes the line at pos the current and only selected line, and gives the grid the focus.
		/// </summary>
		public void SelectItem(int pos)
		{
			Binder.SelectLine(pos);
		}

		/// <summary>
		/// Puts another food on the line, keeping its meal, quantity and unit, as an undoable
		/// command.
		/// </summary>
		public void SaveItem(App.Model.UserProfile user, App.Model.DayEntry entry, App.Model.FoodLine fl, App.Model.Food food)
		{
			App.Model.AppHost.GetCommandStack().Execute(new App.Commands.UpdateFoodLineCommand(user, entry, fl, fl.Meal, food, fl.Quantity, fl.Unit, Binder, null));
		}

		public void DoAction(object sender, Core.ActionId id, object tag)
		{
			switch (id)
			{
				// Refresh reloads the shown day.
				case Core.ActionId.Refresh:
					LoadItems();
					break;
				case Core.ActionId.EditFood:
					Binder.EditQuantityAndUnit();
					break;
				case Core.ActionId.MoveUp:
					Binder.MoveSelected(true);
					break;
				case Core.ActionId.MoveDown:
					Binder.MoveSelected(false);
					break;
				case Core.ActionId.Delete:
					Binder.DeleteSelected();
					break;
				case Core.ActionId.SelectAll:
					Binder.SelectAllLines();
					break;
			}
		}

		public bool IsActionEnabled(object sender, Core.ActionId id, object tag)
		{
			switch (id)
			{
				case Core.ActionId.EditFood:
					return Binder.CurrentLine != null;
				case Core.ActionId.MoveUp:
				case Core.ActionId.MoveDown:
				case Core.ActionId.Delete:
					return Binder.HasSelectedLines;
				case Core.ActionId.SelectAll:
					return Binder.CurrentEntry != null;
			}
			return true;
		}

		public bool IsActionChecked(object sender, Core.ActionId id, object tag)
		{
			return false;
		}
	}
}
