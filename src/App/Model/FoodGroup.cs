/*
 * Defines the fixed set of food groups as static instances, each adding itself to Registry when
 * built, so it can be found by Id or by name. Registry is declared first because static field
 * initializers run in textual order, and the groups' constructors add to it.
 */
using Core;

namespace App.Model
{
	public class FoodGroup : NamedItem
	{
		public static NamedItemList Registry = new NamedItemList();

		public static FoodGroup Cereal = new FoodGroup( "Cereal", "Bread, Cereal, Rice and Pasta" );
		public static FoodGroup Fruit = new FoodGroup( "Fruit", "Fruit" );
		public static FoodGroup Vegetable = new FoodGroup( "Veg", "Vegetables" );
		public static FoodGroup Meat = new FoodGroup( "Meat", "Meat, Poultry, Fish, Dry Beans, Eggs and Nuts" );
		public static FoodGroup Dairy = new FoodGroup( "Dairy", "Milk, Yogurt & Cheese" );
		public static FoodGroup FatsAndOils = new FoodGroup( "Fat", "Fat, Oils & Sweets" );
		public static FoodGroup Undefined = new FoodGroup( "Undefined", "Undefined" );

		public FoodGroup( string id, string name ) : base( id, name ){ Registry.Add( this ); }

		/// <summary>
		/// Food.ReadXml treats a null result as an unknown Id and falls back to Undefined.
		/// </summary>
		public static FoodGroup FromId( string id ){ return (FoodGroup) Registry.FindById( id ); }
		public static FoodGroup FromName( string name ){ return (FoodGroup) Registry.FindByName( name ); }
	}
}
