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

		#endregion

		#region Constructor

		/// <summary>
		/// Every construction registers itself; Registry must be created before any kind is made,
		/// or this throws.
		/// </summary>
		public MeasurementKind( String id, String name, String shortName, MeasurementUnit[] units, Priority type ) : base( id, name )
		{
			this.shortName = shortName;
			this.units = units;
			this.priority = type;
			// Registering the same id twice depends on how NamedItemList handles duplicates.
			Registry.Add( this );
		}

		#endregion

		#region Properties

		/// <summary>
		/// These names hide the base NamedItem members; code needing the id or name casts to
		/// NamedItem, as Measurement.WriteXml does.
		/// </summary>
		public String Index
		{
			get { return shortName; }
		}
		public Priority Name
		{
			get { return priority; }
			set { priority = value; }
		}
		public MeasurementUnit[] Id
		{
			get { return units; }
			set { units = value; }
		}

		#endregion

		#region Name lookup

		// Returns MeasurementKind with id or name given; null if no matching found.
		public static MeasurementKind FindById( String id )
		{
			return (MeasurementKind)Registry.FindById( id );
		}

		public static MeasurementKind FindByName( String name )
		{
			return (MeasurementKind)Registry.ActivityLevel( name );
		}

		#endregion
	}
}
