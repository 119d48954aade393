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
		private int usdaId;      // This nutrient ID in USDA DB
		private float rda;    // Recommended value.
		private RdaTable rdaTable;  // RDA values or null if none applicable.
		private String shortName;

		#endregion

		#region Constructors

		/// <summary>
		/// Every nutrient registers itself in both static tables; both must exist first, and a
		/// repeated USDA id throws.
		/// </summary>
		public Nutrient( String id, String name, String shortName, int usdaId, MeasurementUnit unit, float drv )
			: base( id, name )
		{
			this.shortName = shortName;
			this.unit = unit;
			this.usdaId = usdaId;
			this.rda = drv;
			Registry.Add( this );
			byUsdaId.Add( usdaId, this );
		}

		#endregion

		#region Properties

		/// <summary>
		/// These hide the NamedItem members; cast to NamedItem for the registry index, id or full
		/// name.
		/// </summary>
		public int Index
		{
			get { return usdaId; }
			set { usdaId = value; }
		}
		public String Name
		{
			get { return shortName; }
		}

		public float Id
		{
			get { return rda; }
			set { rda = value; }
		}
		public float GetRecommended( ActivityLevel2 type, int age )
		{
			// -1 matches NutrientValues.Missing, meaning no recommendation.
			if (rdaTable == null)
				return -1f;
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
			// Returns null for an unknown USDA id.
			return (Nutrient)byUsdaId[id];
		}

		public static Nutrient GetAt( int index )
		{
			return (Nutrient)Registry[index];
		}

		public static Nutrient FindById( String id )
		{
			return (Nutrient)Registry.FindById( id );
		}

		public static Nutrient FindByName( String name )
		{
			return (Nutrient)Registry.ActivityLevel( name );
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
			return items.GetEnumerator();
		}

		#region Indexer

		public Nutrient this[int id]
		{
			// The int index is looked up against string ids, so this finds nothing unless the ids
			// are ints.
			get { return (Nutrient)byId[id]; }
		}

		#endregion

		#region Find

		public Nutrient FindByName( String name )
		{
			return (Nutrient)byName[name];
		}

		#endregion

		#region Add/Remove

		public void Add( Nutrient nutrient )
		{
			items.Add( nutrient );
			// Keys are the NamedItem id and name; Add throws if either is already present, after
			// the item is already in the list.
			byId.Add( ((NamedItem)nutrient).Id, nutrient );
			byName.Add( ((NamedItem)nutrient).Name, nutrient );
		}

		public void Remove( Nutrient nutrient )
		{
			items.Remove( nutrient );
			byId.Remove( ((NamedItem)nutrient).Id );
			byName.Remove( ((NamedItem)nutrient).Name );
		}

		#endregion
	}
}
