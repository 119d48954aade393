/*
 * Defines the built-in measurement units as shared, self-registering instances, each with a kind
 * and a factor to the base unit of that kind. Callers can find units, or add custom ones, by id or
 * by name. The built-in units are system units. Units added through GetOrAddById or GetOrAddByName
 * are of Custom kind with factor 1, flagged as food units and not as system units. Conversions go
 * through the factor: 2 lb is 2 * 453.6 = 907.2 g, and dividing by Ounce's 28.35 gives 32 oz.
 */
using System;
using System.Xml.Schema;

namespace App.Model
{
	public class MeasurementUnit : Core.NamedItem
	{	
        /// <summary>
        /// Declared first so it already exists when the static instances below run their
        /// constructors, which add to it.
        /// </summary>
        public static Core.NamedItemList Registry = new Core.NamedItemList();

		public static MeasurementUnit KiloCalorie = new MeasurementUnit("kcal", "kcal", MeasureKind.Other, 1, false, true);
		public static MeasurementUnit Gram = new MeasurementUnit("gm", "g", MeasureKind.Mass, 1, true, true);
		public static MeasurementUnit Ounce = new MeasurementUnit("oz", "oz", MeasureKind.Mass, 28.35f, true, true);
		public static MeasurementUnit Pound = new MeasurementUnit("lb", "lb", MeasureKind.Mass, 453.6f, true, true);
		public static MeasurementUnit Kilogram = new MeasurementUnit("kg", "kg", MeasureKind.Mass, 1000, false, true);
		public static MeasurementUnit Milligram = new MeasurementUnit("mg", "mg", MeasureKind.Mass, 0.001f, false, true);
		public static MeasurementUnit Microgram = new MeasurementUnit("ug", "ug", MeasureKind.Mass, 0.000001f, false, true);
		public static MeasurementUnit InternationalUnit = new MeasurementUnit("IU", "IU", MeasureKind.Mass, 0.000001f, false, true);
		public static MeasurementUnit Milliliter = new MeasurementUnit("ml", "ml", MeasureKind.Volume, 1, true, true);
		public static MeasurementUnit FluidOunce = new MeasurementUnit("floz", "floz", MeasureKind.Volume, 29.57f, true, true);
		public static MeasurementUnit Cup = new MeasurementUnit("cup", "cup", MeasureKind.Volume, 240, true, true);
		public static MeasurementUnit Tablespoon = new MeasurementUnit("tbsp", "tbsp", MeasureKind.Volume, 15, true, true);
		public static MeasurementUnit Teaspoon = new MeasurementUnit("tsp", "tsp", MeasureKind.Volume, 5, true, true);
		public static MeasurementUnit Calories = new MeasurementUnit("calories", "calories", MeasureKind.Other, 1, false, true);
		public static MeasurementUnit Centimeter = new MeasurementUnit("cm", "cm", MeasureKind.Length, 1, false, true);
		public static MeasurementUnit Inch = new MeasurementUnit("in", "inches", MeasureKind.Length, 2.54f, false, true);
		public static MeasurementUnit Minute = new MeasurementUnit("minutes", "minutes", MeasureKind.Time, 60, false, true);
		public static MeasurementUnit Percent = new MeasurementUnit("percent", "%", MeasureKind.Other, 1, false, true);
		public static MeasurementUnit MillimetersOfMercury = new MeasurementUnit("mmHg", "mm Hg", MeasureKind.Other, 1, false, true);

		private MeasureKind type;
		/// <summary>
		/// Marks units offered for food portions; IsUsableName relies on it.
		/// </summary>
		private bool foodUnit;
		/// <summary>
		/// Multiplier to the base unit of the kind.
		/// </summary>
		private float factor;
		/// <summary>
		/// Set only for the built-in units; the GetOrAdd methods leave system units unchanged.
		/// </summary>
		private bool systemUnit;

		public MeasurementUnit(string id, string name, MeasureKind type, float factor, bool foodUnit, bool systemUnit) : base(id, name)
		{
			this.type = type;
			this.factor = factor;
			this.foodUnit = foodUnit;
			this.systemUnit = systemUnit;

			MeasurementUnit.Registry.Add(this);
		}

		public MeasureKind Kind
		{
			get {return this.type;}
			set {this.type = value;}
		}

		public float Factor
		{
			get {return this.factor;}
			set {this.factor = value;}
		}

		public bool IsFoodUnit
		{
			get {return this.foodUnit;}
		}

		public bool IsSystemUnit
		{
			get {return this.systemUnit;}
		}

		public static MeasurementUnit GetById(string id) 
		{
			return (MeasurementUnit)MeasurementUnit.Registry.FindById(id);
		}

		/// <summary>
		/// For an unknown id, creates and registers a Custom unit with that id as both Id and Name.
		/// A found non-system unit has its Name reset to the id, and a found system unit is
		/// returned untouched.
		/// </summary>
		public static MeasurementUnit GetOrAddById(string id) 
		{
			MeasurementUnit unit = (MeasurementUnit)MeasurementUnit.Registry.FindById(id);

			if (unit == null) 
			{
				unit = new MeasurementUnit(id, id, MeasureKind.Custom, 1, true, false);
			}
			else if (!unit.systemUnit)
			{
				unit.Name = id;
				unit.Id = id;
			}
			return unit;
		}

		public static MeasurementUnit FindByName(string name) 
		{
			return (MeasurementUnit)MeasurementUnit.Registry.FindByName(name);
		}

		/// <summary>
		/// Works like GetOrAddById but matches by name: a found non-system unit gets its Id set to
		/// the name.
		/// </summary>
		public static MeasurementUnit GetOrAddByName(string name) 
		{
			MeasurementUnit unit = (MeasurementUnit)MeasurementUnit.Registry.FindByName(name);

			if (unit == null) 
			{
				unit = new MeasurementUnit(name, name, MeasureKind.Custom, 1, true, false);
			}
			else if (!unit.systemUnit)
			{
				unit.Name = name;
				unit.Id = name;
			}
			return unit;
		}

		/// <summary>
		/// Identical units are always equivalent, and otherwise units are equivalent only when both
		/// are Mass kind or both are Volume kind. A null unit1 throws when the two differ.
		/// </summary>
		public static bool AreEquivalent(MeasurementUnit unit1, MeasurementUnit unit2)
		{
			if (unit1 == unit2)
			{
				return true;
			}
			else if (unit1.Kind == MeasureKind.Mass && unit2.Kind == MeasureKind.Mass)
			{
				return true;
			}
			else if (unit1.Kind == MeasureKind.Volume && unit2.Kind == MeasureKind.Volume)
			{
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// A name is usable when it names a food unit, or when it is neither a unit's name nor a
		/// unit's id. For example, "cup" names the food unit Cup and is usable, while "kg" names
		/// the non-food Kilogram and is refused. An unregistered name such as "slice" is usable.
		/// </summary>
		public static bool IsUsableName(string name)
		{
			MeasurementUnit unit = MeasurementUnit.FindByName(name);
			if (unit == null)
			{
				if (MeasurementUnit.GetById(name) != null) return false;
			}
			else
			{
				if (!unit.IsFoodUnit) return false;
			}

			return true;
		}

		/// <summary>
		/// Returns a new array on each call, listing in this fixed order the built-in mass units
		/// flagged as food units.
		/// </summary>
		public static MeasurementUnit[] GetMassUnits()
		{
			return new MeasurementUnit[] {MeasurementUnit.Gram, MeasurementUnit.Ounce, MeasurementUnit.Pound};
		}

		/// <summary>
		/// Also returns a new array on each call; every built-in volume unit is a food unit, so all
		/// five appear.
		/// </summary>
		public static MeasurementUnit[] GetVolumeUnits()
		{
			return new MeasurementUnit[] {MeasurementUnit.Milliliter, MeasurementUnit.FluidOunce, MeasurementUnit.Cup, MeasurementUnit.Tablespoon, MeasurementUnit.Teaspoon};
		}
	}
}
