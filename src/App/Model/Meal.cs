using System;

namespace App.Model
{
	// =======================================================================
	// This is one of the possible meals you can eat in a day.  Unique index
	// followed by Name string.
	// =======================================================================
	public class Meal
	{
		#region Fields
		private int index;
		private String name;
		#endregion

		#region Constructor

		public Meal( int index, String name )
		{
			this.index = index;
			this.name = name;
		}

		#endregion

		#region Properties

		public int Index
		{
			get { return index; }
			set { index = value; }
		}
		public String Name
		{
			get { return name; }
			set { name = value; }
		}

		#endregion

		#region Override support

		public override String ToString()
		{
			return name;
		}

		#endregion

		#region Static methods

		// The default value for a FoodLine.
		public static Meal Undefined = new Meal( 0, "Undefined" );

		#endregion
	}
}
