using System;




namespace App.Model
{
	[Serializable]
	public class FoodEntry {
		int mealIndex;
		int foodId;
		float quantity; 
		string unitId;

		public FoodEntry(FoodLine foodLine) {
			mealIndex = foodLine.Meal.Index;
			foodId = foodLine.Food.FoodId;
			quantity = foodLine.Quantity;
			// The entry stores the unit's id, a string, rather than a unit reference.
			unitId = foodLine.Unit.Id;
		}
		public int MealIndex {
			get {
				return mealIndex;
			}
		}
		public int FoodId {
			get {
				return foodId;
			}
		}
		public float Quantity {
			get {
				return quantity;
			}
		}
		public string UnitId {
			get {
				return unitId;
			}
		}
	}
}
