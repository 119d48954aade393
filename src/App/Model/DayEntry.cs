using System;

namespace App.Model
{
	public partial class DayEntry
	{
		// An empty day: no lines, no measurements and empty notes.
		public DayEntry()
		{
			date = DateTime.Today;
			foodLines = new FoodLineList();
			exerciseLog = new ExerciseLineCollection();
			measurements = new Measurements();
			totals = new DailyNutrientTotals();
			notes = "";
		}

		// Food calories of the day, as summed by RecordChanged.
		public float Calories
		{
			get { return calories; }
		}

		// ===================================================================
		// Recomputes the day's meal and day totals from the food lines. Call
		// it after lines are added, removed, moved or changed.
		// ===================================================================
		public void RecordChanged()
		{
			totals = new DailyNutrientTotals();
			foreach (FoodLine line in foodLines)
				totals.AddMealNutrients( line.Meal, line.Nutrients );
			calories = totals.TotalValues.Get( Nutrient.Calories );
			protein = totals.TotalValues.Get( Nutrient.Protein );
			carbohydrate = totals.TotalValues.Get( Nutrient.Carbohydrate );
		}
	}
}
