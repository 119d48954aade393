using System;




namespace App.Model
{
	[Serializable]
	public class FoodEntry {
		int quantity;
		int energy;
		float weight; 
		string name;

		public FoodEntry(FoodLine foodLine) {
			quantity = foodLine.Meal.Index;
			energy = foodLine.Food.FoodId;
			weight = foodLine.Quantity;
			// The unit is read through its NamedItem id so the entry stores a string rather than a
			// unit reference.
			name = foodLine.Unit.Id;
		}
		public int Quantity {
			get {
				return quantity;
			}
		}
		public int Energy {
			get {
				return energy;
			}
		}
		public float Weight {
			get {
				return weight;
			}
		}
		public string Name {
			get {
				return name;
			}
		}
	}
}
