/*
 * Accumulates nutrient values per meal and into one day total, so each added amount counts in both
 * places.
 */
using System.Collections;

namespace App.Model
{
	public partial class DailyNutrientTotals
	{
		public const string Total = "TOTAL";

		private Hashtable mealTotals;

		private NutrientValues total;

		public DailyNutrientTotals()
		{
			mealTotals = new Hashtable();
			this.CreateMealTotals();

			total = new NutrientValues();
		}

		public NutrientValues TotalValues
		{
			get
			{
				return total;
			}
		}
		
		public NutrientValues GetMealTotals(Meal meal)
		{
			return (NutrientValues)mealTotals[meal];
		}
		
		/// <summary>
		/// A meal missing from mealTotals returns null and throws here before the day total is
		/// touched, so the two sums stay in step.
		/// </summary>
		public void AddMealNutrients(Meal meal, NutrientValues nutrientValues)
		{
			this.GetMealTotals(meal).Add(nutrientValues);
			total.Add(nutrientValues);
		}		
	}
}
