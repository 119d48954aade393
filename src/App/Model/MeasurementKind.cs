/*
 * Defines the fixed set of measurement kinds, each with an id, a display name, a short name, the
 * units it accepts and a priority. The static constructor builds every kind once, and each
 * constructor call adds the new kind to the shared Registry. FindById and FindByName search that
 * Registry, so Measurement.ReadXml can turn a stored id back into the same shared instance.
 * Registry must be assigned before the first kind is constructed.
 */
using System;
using Core;

namespace App.Model
{
	// =======================================================================
	// MeasurementKind represents one type of data to be collected; height,
	// weight, etc.
	// =======================================================================
	public class MeasurementKind : NamedItem
	{
		#region Field

		private Priority priority;
		private String shortName;
		/// <summary>
		/// Each element is a unit this kind accepts. The array may be shared with other kinds, so
		/// it should be replaced rather than edited in place.
		/// </summary>
		private MeasurementUnit[] units;

		#endregion

		#region Static

		// The set of all possible MeasurementKind objects.
		public static NamedItemList Registry;

		public static MeasurementKind Weight;
		public static MeasurementKind Height;
		public static MeasurementKind Waist;
		public static MeasurementKind Hips;
		public static MeasurementKind Chest;
		public static MeasurementKind Neck;
		public static MeasurementKind BloodPressure;
		public static MeasurementKind HeartRate;
		public static MeasurementKind BloodGlucose;
		public static MeasurementKind Steps;
		public static MeasurementKind Sleep;
		public static MeasurementKind Water;
		public static MeasurementKind Temperature;
		public static MeasurementKind Cholesterol;
		public static MeasurementKind Triglycerides;
		public static MeasurementKind Hemoglobin;

		// The first unit of each kind is its default. Units the food units don't cover are made
		// here, outside the food unit set.
		static MeasurementKind()
		{
			// This must run before any kind is built, because the constructor adds each new kind
			// to Registry.
			Registry = new NamedItemList();

			// These units exist only inside this constructor and are reached only through the
			// kinds' Units arrays. For example, mgdl is one instance shared by BloodGlucose,
			// Cholesterol and Triglycerides.
			MeasurementUnit bpm = new MeasurementUnit( "bpm", "bpm", MeasureKind.Other, 1, false, true );
			MeasurementUnit mgdl = new MeasurementUnit( "mgdl", "mg/dL", MeasureKind.Other, 1, false, true );
			MeasurementUnit gdl = new MeasurementUnit( "gdl", "g/dL", MeasureKind.Other, 1, false, true );
			MeasurementUnit steps = new MeasurementUnit( "steps", "steps", MeasureKind.Other, 1, false, true );
			MeasurementUnit fahrenheit = new MeasurementUnit( "degF", "F", MeasureKind.Other, 1, false, true );
			MeasurementUnit celsius = new MeasurementUnit( "degC", "C", MeasureKind.Other, 1, false, true );
			// Height, Waist, Hips, Chest and Neck all receive this same array instance. Changing
			// one of its elements changes the units of all five kinds.
			MeasurementUnit[] lengths = new MeasurementUnit[] { MeasurementUnit.Inch, MeasurementUnit.Centimeter };

			// The arguments are id, display name, short name, units and priority. The id is what
			// Measurement XML stores, so renaming it makes ids in existing files find no kind.
			Weight = new MeasurementKind( "Weight", "Weight", "Weight", new MeasurementUnit[] { MeasurementUnit.Pound, MeasurementUnit.Kilogram }, Priority.High );
			Height = new MeasurementKind( "Height", "Height", "Height", lengths, Priority.Normal );
			Waist = new MeasurementKind( "Waist", "Waist", "Waist", lengths, Priority.Normal );
			Hips = new MeasurementKind( "Hips", "Hips", "Hips", lengths, Priority.Normal );
			Chest = new MeasurementKind( "Chest", "Chest", "Chest", lengths, Priority.Normal );
			Neck = new MeasurementKind( "Neck", "Neck", "Neck", lengths, Priority.Low );
			BloodPressure = new MeasurementKind( "BloodPressure", "Blood Pressure", "BP", new MeasurementUnit[] { MeasurementUnit.MillimetersOfMercury }, Priority.Normal );
			HeartRate = new MeasurementKind( "HeartRate", "Heart Rate", "Pulse", new MeasurementUnit[] { bpm }, Priority.Normal );
			BloodGlucose = new MeasurementKind( "BloodGlucose", "Blood Glucose", "Glucose", new MeasurementUnit[] { mgdl }, Priority.Normal );
			Steps = new MeasurementKind( "Steps", "Steps", "Steps", new MeasurementUnit[] { steps }, Priority.Low );
			Sleep = new MeasurementKind( "Sleep", "Sleep", "Sleep", new MeasurementUnit[] { MeasurementUnit.Minute }, Priority.Low );
			Water = new MeasurementKind( "Water", "Water", "Water", new MeasurementUnit[] { MeasurementUnit.Cup, MeasurementUnit.FluidOunce, MeasurementUnit.Milliliter }, Priority.Low );
			Temperature = new MeasurementKind( "Temperature", "Temperature", "Temp", new MeasurementUnit[] { fahrenheit, celsius }, Priority.Low );
			Cholesterol = new MeasurementKind( "Cholesterol", "Cholesterol", "Chol", new MeasurementUnit[] { mgdl }, Priority.Low );
			Triglycerides = new MeasurementKind( "Triglycerides", "Triglycerides", "Trig", new MeasurementUnit[] { mgdl }, Priority.Low );
			Hemoglobin = new MeasurementKind( "Hemoglobin", "Hemoglobin", "Hgb", new MeasurementUnit[] { gdl }, Priority.Low );
		}

		#endregion

		#region Constructor

		public MeasurementKind( String id, String name, String shortName, MeasurementUnit[] units, Priority type ) : base( id, name )
		{
			this.shortName = shortName;
			this.units = units;
			this.priority = type;
			// Registration happens here rather than in the static constructor, so a kind built
			// anywhere later also becomes findable by id and name.
			Registry.Add( this );
		}

		#endregion

		#region Properties

		public String ShortName
		{
			get { return shortName; }
		}
		public Priority Priority
		{
			get { return priority; }
			set { priority = value; }
		}
		public MeasurementUnit[] Units
		{
			get { return units; }
			// Assigning a new array only replaces this kind's reference. Kinds that shared the old
			// array keep it.
			set { units = value; }
		}

		#endregion

		#region Name lookup

		// Returns MeasurementKind with id or name given; null if no matching found.
		public static MeasurementKind FindById( String id )
		{
			// The lookup is delegated to Registry, and the cast assumes every item there is a
			// MeasurementKind.
			return (MeasurementKind)Registry.FindById( id );
		}

		public static MeasurementKind FindByName( String name )
		{
			// This matches the display name, such as "Blood Pressure", not the id "BloodPressure".
			return (MeasurementKind)Registry.FindByName( name );
		}

		#endregion
	}
}
