namespace App.Model
{
	public partial class DailyNutrientTotals
	{
		/// <summary>
		/// One total for each meal of the day, and one for lines with no meal.
		/// </summary>
		private void CreateMealTotals()
		{
			foreach (Meal meal in MealList.Standard)
			{
				mealTotals[meal] = new NutrientValues();
			}
			mealTotals[Meal.Undefined] = new NutrientValues();
		}
	}
}
