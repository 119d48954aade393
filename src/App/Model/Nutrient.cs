/*
 * Defines the fixed set of nutrients, each with an id, a display name, a short name, a USDA
 * number, a default unit and a daily value. It also defines NutrientList, a list of nutrients that
 * can be looked up by position or name. The static constructor creates each nutrient once. Each
 * Nutrient constructor appends the nutrient to Registry and to a table keyed by USDA number, which
 * is what GetAt, FindById, FindByName and FindByUsdaId search. Age-based recommendations are
 * attached later through the Rda property and read by GetRecommended.
 */
using System;
using System.Collections;
using Core;

namespace App.Model
{
	// =======================================================================
	// A nutrient has a name, short name, and default unit.  The database file
	// has to provide RDA values.
	// =======================================================================
	public class Nutrient : NamedItem
	{
		#region Fields

		private MeasurementUnit unit;     // Default unit
		/// <summary>
		/// This is the key into byUsdaId, so it must be unique across nutrients. Hashtable.Add
		/// throws on a duplicate key.
		/// </summary>
		private int usdaId;      // This nutrient ID in USDA DB
		private float rda;    // Recommended value.
		/// <summary>
		/// This stays null until the Rda property is assigned, and GetRecommended treats null as
		/// having no recommendation.
		/// </summary>
		private RdaTable rdaTable;  // RDA values or null if none applicable.
		private String shortName;

		#endregion

		#region Constructors

		public Nutrient( String id, String name, String shortName, int usdaId, MeasurementUnit unit, float drv )
			: base( id, name )
		{
			this.shortName = shortName;
			this.unit = unit;
			this.usdaId = usdaId;
			this.rda = drv;
			// Registry and byUsdaId must already exist, which is why the static constructor
			// creates both before building any nutrient.
			Registry.Add( this );
			// A duplicate USDA number makes this Add throw after the nutrient has already been
			// added to Registry.
			byUsdaId.Add( usdaId, this );
		}

		#endregion

		#region Properties

		public int UsdaId
		{
			get { return usdaId; }
			// Changing the number does not re-key byUsdaId, so FindByUsdaId keeps finding the
			// nutrient only under its original number.
			set { usdaId = value; }
		}
		public String ShortName
		{
			get { return shortName; }
		}

		public float DailyValue
		{
			get { return rda; }
			set { rda = value; }
		}
		/// <summary>
		/// Returns the table's value for the group whose inclusive age range holds age. For
		/// example, Female at 25 uses the 19 to 30 range. If nothing matches, it returns Missing.
		/// </summary>
		public float GetRecommended( RdaGroup type, int age )
		{
			// Missing means no recommendation.
			if (rdaTable == null)
				return NutrientValues.Missing;
			return rdaTable.GetValue( type, age );
		}
		public RdaTable Rda
		{
			get { return rdaTable; }
			set { rdaTable = value; }
		}
		public MeasurementUnit Unit
		{
			get { return unit; }
			set { unit = value; }
		}

		#endregion

		#region Name lookup

		// Returns Nutrient with id or name given; null if no matching found.
		public static Nutrient FindByUsdaId( int id )
		{
			// The Hashtable indexer returns null for an unknown key, so an unknown USDA number
			// yields null rather than an exception.
			return (Nutrient)byUsdaId[id];
		}

		public static Nutrient GetAt( int index )
		{
			// Looks up by position in Registry. NutrientValues.WriteElements uses this to map an
			// array slot back to its nutrient and element name.
			return (Nutrient)Registry[index];
		}

		public static Nutrient FindById( String id )
		{
			return (Nutrient)Registry.FindById( id );
		}

		public static Nutrient FindByName( String name )
		{
			return (Nutrient)Registry.FindByName( name );
		}

		#endregion

		#region Static constants

		// The set of all nutrients.
		public static NamedItemList Registry;
		private static Hashtable byUsdaId;

		public static Nutrient Calories;
		public static Nutrient TotalFat;
		public static Nutrient SaturatedFat;
		public static Nutrient TransFat;
		public static Nutrient Cholesterol;
		public static Nutrient Sodium;
		public static Nutrient Potassium;
		public static Nutrient Fiber;
		public static Nutrient Carbohydrate;
		public static Nutrient Sugar;
		public static Nutrient Calcium;
		public static Nutrient Protein;
		public static Nutrient Alcohol;
		public static Nutrient VitaminC;
		public static Nutrient VitaminD;
		public static Nutrient VitaminE;
		public static Nutrient VitaminK;
		public static Nutrient Thiamin;
		public static Nutrient Riboflavin;
		public static Nutrient Niacin;
		public static Nutrient VitaminB6;
		public static Nutrient Folate;
		public static Nutrient VitaminB12;
		public static Nutrient PantothenicAcid;
		public static Nutrient Biotin;
		public static Nutrient Choline;
		public static Nutrient Magnesium;
		public static Nutrient Phosphorus;
		public static Nutrient Zinc;
		public static Nutrient Copper;
		public static Nutrient Manganese;
		public static Nutrient Selenium;
		public static Nutrient Iodine;

		// Registry order is the slot order of the comma "Nutrients" format, and the ids are the
		// element names of the long form. The last argument is the daily value, -1 for none.
		static Nutrient()
		{
			// Both tables are created before the first constructor call, because each constructor
			// adds itself to them.
			Registry = new NamedItemList();
			byUsdaId = new Hashtable();

			MeasurementUnit g = MeasurementUnit.Gram;
			MeasurementUnit mg = MeasurementUnit.Milligram;
			MeasurementUnit ug = MeasurementUnit.Microgram;

			// Calories is built first, so it comes first in Registry. Inserting a new nutrient
			// anywhere but the end moves every later nutrient's position, so comma-format values
			// written before would be read into the wrong nutrients.
			Calories = new Nutrient( "Calories", "Calories", "Cal", 208, MeasurementUnit.KiloCalorie, 2000f );
			TotalFat = new Nutrient( "TotalFat", "Total Fat", "Fat", 204, g, 78f );
			SaturatedFat = new Nutrient( "SaturatedFat", "Saturated Fat", "Sat Fat", 606, g, 20f );
			// The value -1f is the same number as NutrientValues.Missing, the marker used for
			// unknown nutrient values.
			TransFat = new Nutrient( "TransFat", "Trans Fat", "Trans Fat", 605, g, -1f );
			Cholesterol = new Nutrient( "Cholesterol", "Cholesterol", "Chol", 601, mg, 300f );
			Sodium = new Nutrient( "Sodium", "Sodium", "Sodium", 307, mg, 2300f );
			Potassium = new Nutrient( "Potassium", "Potassium", "Potas", 306, mg, 4700f );
			Fiber = new Nutrient( "Fiber", "Dietary Fiber", "Fiber", 291, g, 28f );
			Carbohydrate = new Nutrient( "Carbohydrate", "Total Carbohydrate", "Carb", 205, g, 275f );
			Sugar = new Nutrient( "Sugar", "Sugars", "Sugar", 269, g, -1f );
			Calcium = new Nutrient( "Calcium", "Calcium", "Calc", 301, mg, 1300f );
			Protein = new Nutrient( "Protein", "Protein", "Prot", 203, g, 50f );
			Alcohol = new Nutrient( "Alcohol", "Alcohol", "Alc", 221, g, -1f );
			VitaminC = new Nutrient( "VitaminC", "Vitamin C", "Vit C", 401, mg, 90f );
			VitaminD = new Nutrient( "VitaminD", "Vitamin D", "Vit D", 328, ug, 20f );
			VitaminE = new Nutrient( "VitaminE", "Vitamin E", "Vit E", 323, mg, 15f );
			VitaminK = new Nutrient( "VitaminK", "Vitamin K", "Vit K", 430, ug, 120f );
			Thiamin = new Nutrient( "Thiamin", "Thiamin", "Thiam", 404, mg, 1.2f );
			Riboflavin = new Nutrient( "Riboflavin", "Riboflavin", "Ribof", 405, mg, 1.3f );
			Niacin = new Nutrient( "Niacin", "Niacin", "Niacin", 406, mg, 16f );
			VitaminB6 = new Nutrient( "VitaminB6", "Vitamin B6", "Vit B6", 415, mg, 1.7f );
			Folate = new Nutrient( "Folate", "Folate", "Folate", 417, ug, 400f );
			VitaminB12 = new Nutrient( "VitaminB12", "Vitamin B12", "Vit B12", 418, ug, 2.4f );
			PantothenicAcid = new Nutrient( "PantothenicAcid", "Pantothenic Acid", "Panto", 410, mg, 5f );
			Biotin = new Nutrient( "Biotin", "Biotin", "Biotin", 416, ug, 30f );
			Choline = new Nutrient( "Choline", "Choline", "Cholin", 421, mg, 550f );
			Magnesium = new Nutrient( "Magnesium", "Magnesium", "Magn", 304, mg, 420f );
			Phosphorus = new Nutrient( "Phosphorus", "Phosphorus", "Phos", 305, mg, 1250f );
			Zinc = new Nutrient( "Zinc", "Zinc", "Zinc", 309, mg, 11f );
			Copper = new Nutrient( "Copper", "Copper", "Copper", 312, mg, 0.9f );
			Manganese = new Nutrient( "Manganese", "Manganese", "Mang", 315, mg, 2.3f );
			Selenium = new Nutrient( "Selenium", "Selenium", "Selen", 317, ug, 55f );
			Iodine = new Nutrient( "Iodine", "Iodine", "Iodine", 314, ug, 150f );
		}

		#endregion
	}

	// =======================================================================
	// NutrientList - A list of nutrients.
	// =======================================================================
	public class NutrientList : IEnumerable
	{
		private ArrayList items;
		private Hashtable byId;
		private Hashtable byName;   // Name -> Nutrient

		public NutrientList()
		{
			items = new ArrayList();
			byId = new Hashtable();
			byName = new Hashtable();
		}

		#region Properties

		public int Count
		{
			get { return items.Count; }
		}

		#endregion

		#region Clear

		public void Clear()
		{
			items.Clear();
			byId.Clear();
			byName.Clear();
		}

		#endregion

		public IEnumerator GetEnumerator()
		{
			// Enumerates in the order nutrients were added.
			return items.GetEnumerator();
		}

		#region Indexer

		public Nutrient this[int index]
		{
			// The nutrient at that position in the list, as NamedItemList's int indexer.
			get { return (Nutrient)items[index]; }
		}

		#endregion

		#region Find

		public Nutrient FindByName( String name )
		{
			// The Hashtable indexer returns null when no nutrient has that exact name.
			return (Nutrient)byName[name];
		}

		#endregion

		#region Add/Remove

		public void Add( Nutrient nutrient )
		{
			// Ids and names must be unique within the list. If either is a duplicate,
			// Hashtable.Add throws after the nutrient has already been appended to items.
			items.Add( nutrient );
			byId.Add( nutrient.Id, nutrient );
			byName.Add( nutrient.Name, nutrient );
		}

		public void Remove( Nutrient nutrient )
		{
			// Removes the nutrient by reference from items and by its current Id and Name from the
			// two tables.
			items.Remove( nutrient );
			byId.Remove( nutrient.Id );
			byName.Remove( nutrient.Name );
		}

		#endregion
	}
}
