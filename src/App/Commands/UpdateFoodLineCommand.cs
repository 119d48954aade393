/*
 * Replaces a food line's meal, food, quantity and unit, and can put the old values back. The
 * constructor records the line's current values next to the new ones. Do and Undo each swap one
 * set into the line, recompute its nutrients and mark the day entry changed. Each also moves one
 * food-usage count from the outgoing food to the incoming one, then notifies listeners.
 */
using App.Model;

namespace App.Commands
{
	public class UpdateFoodLineCommand : FoodLineCommand
	{
		#region Constructor

		public UpdateFoodLineCommand(UserProfile user, DayEntry entry, FoodLine foodLine,
			Meal meal, Food food, float qty, MeasurementUnit unit, object sender, object state)
		{
			cmdUser = user;
			cmdEntry = entry;
			cmdLine = foodLine;

			newMeal = meal;
			newFood = food;

			newQty = qty;

			newUnit = unit;

			// Save the original command state.

            origMeal = foodLine.Meal;
            origFood = foodLine.Food;
            origQty = foodLine.Quantity;
            origUnit = foodLine.Unit;

            cmdSender = sender;

            cmdState = state;
        }

		#endregion

		#region Public Properties

		public override string Description
		{
			get
			{
				return "Update FoodLine";
			}
		}

		#endregion

		#region Public Methods

		public override void Do()
		{
			// Decrementing before the food is replaced and incrementing after keeps the usage
			// counts right even when the new food differs from the old one.
			AppHost.CurrentDocument.GetFoodUsage().Decrement(cmdLine.Food);

			cmdLine.Meal = newMeal;
			cmdLine.Food = newFood;
			cmdLine.Quantity = newQty;
			cmdLine.Unit = newUnit;
            cmdLine.UpdateNutrients();

            cmdEntry.RecordChanged();

			AppHost.CurrentDocument.GetFoodUsage().Increment(cmdLine.Food);

			// Listeners are told the line changed; views repaint it in place.
			AppHost.OnFoodLineChanged(cmdUser, cmdEntry, cmdLine);
		}

		public override void Undo()
		{
			// Undo restores the values captured when the command was built, not the values the
			// line held just before Do ran.
			AppHost.CurrentDocument.GetFoodUsage().Decrement(cmdLine.Food);

            cmdLine.Meal = origMeal;
            cmdLine.Food = origFood;
            cmdLine.Quantity = origQty;
            cmdLine.Unit = origUnit;

            cmdLine.UpdateNutrients();

            cmdEntry.RecordChanged();

			AppHost.CurrentDocument.GetFoodUsage().Increment(cmdLine.Food);

			AppHost.OnFoodLineChanged(cmdUser, cmdEntry, cmdLine);
		}

		#endregion
	}
}
