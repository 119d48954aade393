using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using Core;

namespace App.Model
{
	// =======================================================================
	// Diet Diary serving line.
	//
	// A FoodLine represents a food in the diet diary and the quantity eaten.
	// =======================================================================
	public class FoodLine : ICloneable
	{
		#region Fields

		private Meal meal;  // Meal to which the food was added.
		private int foodId;  // Food id read from file while the food is not found; -1 otherwise.
		private Food food;  // Reference to food.
		private float quantity;  // Amount eaten in given unit.
		private MeasurementUnit unit;  // Unit of measure.
		private NutrientValues nutrients;  // Computed nutrient values.

		// Conversion formats.
		public const String ElementName = "FoodLine";  // XmlFormat

		#endregion


		// A blank line: no meal, the empty food, none of it in grams.
		public FoodLine()
		{
			meal = Meal.Undefined;
			foodId = -1;
			food = Food.Empty;
			quantity = 0;
			unit = MeasurementUnit.Gram;
			nutrients = new NutrientValues();
		}


		#region Clone

		public object Clone()
		{
			// Shallow copy: meal, food and unit stay shared with the source, only the nutrient
			// array is duplicated so the copy's totals can change independently.
			FoodLine result = new FoodLine();
			result.meal = meal;
			result.foodId = foodId;
			result.food = food;
			result.quantity = quantity;
			result.unit = unit;
			result.nutrients = (NutrientValues)nutrients.Clone();
			return result;
		}

		// Returns true if lines have same values.
		public bool IsSameAs( FoodLine line )
		{
			// Nutrients are left out of the comparison; two lines with the same inputs count as
			// equal even if one has not been recalculated.
			if (meal == line.meal &&
				foodId == line.foodId &&
				food == line.food &&
				quantity == line.quantity &&
				unit == line.unit)
				return true;
			else
				return false;
		}

		#endregion


		#region Properties

		public Meal Meal
		{
			get { return meal; }
			set { meal = value; }
		}
		public int FoodId
		{
			get { return foodId; }
			set { foodId = value; }
		}
		public Food Food
		{
			get { return food; }
			set { food = value; }
		}
		public float Quantity
		{
			get { return quantity; }
			set { quantity = value; }
		}
		public MeasurementUnit Unit
		{
			get { return unit; }
			set { unit = value; }
		}
		public NutrientValues Nutrients  // NutrientValues
		{
			get { return nutrients; }
		}

		#endregion


		#region Update

		// ===================================================================
		// Recalculate nutrient values for the line, updating memorized value.
		// Call this when creating a new line (except copies), when changing
		// meals or the linked food, or the food's nutrient values.
		// ===================================================================
		public void UpdateNutrients()
		{
			// The shared Food.Empty marker resets every value to Missing; a null food leaves the
			// previous values untouched.
			if (food == Food.Empty)
			{
				// Blank line or array has no value.
				nutrients.Reset();
			}
			else if (food != null)
			{
				// The food writes its result into this line's own NutrientValues object rather
				// than returning a new one.
				food.ComputeNutrients( unit, quantity, nutrients );
			}
		}

		#endregion


		#region Output

		public void WriteXml( Document db, XmlWriter writer, bool includeMeal )
		{
			writer.WriteStartElement( "FoodLine" );

			if (includeMeal)
				writer.WriteElementString( "Meal", (meal.Index+1).ToString() );

			// A blank line writes no FoodId at all, so reading it back leaves foodId and food at
			// their defaults; a line whose food was not found writes the id it was read with.
			if (food != Food.Empty || foodId != -1)
				writer.WriteElementString( "FoodId", (food != Food.Empty ? food.FoodId : foodId).ToString() );

			// Written and read with the invariant culture, so the file reads the same under any
			// decimal separator.
			writer.WriteElementString( "Qty", quantity.ToString( CultureInfo.InvariantCulture ) );
			writer.WriteElementString( "Unit", unit.Id );

			writer.WriteEndElement();
		}

		public void ReadXml( Document db, XmlReader reader, bool includeMeal )
		{
			// Remembers the element the reader is on so the loop stops at its matching end tag and
			// not at a nested one.
			String endTag = reader.Name;
			while (reader.Read())
			{
				// Empty elements are skipped, so an empty Qty or Unit keeps its previous value.
				if (reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement)
				{
					// xsd says items can come in any order within line.
					switch (reader.Name)
					{
						case "Meal":
							// Older files use the meal name, newer ones the meal number.
							if (includeMeal)
							{
								String m = reader.ReadString();
								if (m == "Breakfast")
									meal = db.Meals[0];
								else if (m == "Lunch")
									meal = db.Meals[1];
								else if (m == "Dinner")
									meal = db.Meals[2];
								else if (m == "Snacks")
									meal = db.Meals[3];
								else
								{
									// User-defined meal name.
									int i = int.Parse(m);
									// Any other text must be a 1-based number; a non-number throws
									// FormatException and 0 or an out-of-range value throws from
									// the meal list.
									meal = db.Meals[i-1];
								}
							}
							break;
						case "FoodId":
							foodId = int.Parse( reader.ReadString() );
							// -1 in the file marks a deliberately blank line.
							if (foodId == -1)
							{
								// A blank line.
								food = Food.Empty;
							}
							else
							{
								food = db.GetFoods()[ foodId ];
								// foodId is kept only while the food cannot be resolved; once
								// found it is set back to -1, matching the field's rule.
								if (food != null)
									foodId = -1;
								else
									food = Food.Empty;  // Oops, missing ... shouldn't happen.
							}
							break;
						case "Qty":
							quantity = float.Parse( reader.ReadString(), CultureInfo.InvariantCulture );
							break;
						case "Unit":
							String u = reader.ReadString();
							// Unknown unit ids are registered rather than rejected, so reading
							// never leaves the unit null when the element is present.
							unit = MeasurementUnit.GetOrAddById( u );
							break;
					}
				}
				else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == endTag)
				{
					break;
				}
			}
			// Runs after the whole element is read, because the tags may arrive in any order and
			// the result needs food, unit and quantity together.
			UpdateNutrients();  // Compute the nutrient values for the line
		}

		#endregion

		public override string ToString()
		{
			return food.ToString();
		}
	}

	// =======================================================================
	// List of individual serving lines.
	// =======================================================================
	public class FoodLineList : IEnumerable
	{
		#region Fields

		private ArrayList lines;

		#endregion


		public FoodLineList()
		{
			lines = new ArrayList();
		}


		#region Properties

		public int Count
		{
			get { return lines.Count; }
		}

		#endregion


		#region Compare, List

		// Compare sequentially, comparing all elements.
		public bool ContentEquals( FoodLineList list )
		{
			// Compares in order, so the same lines in a different order are not equal.
			if (list.Count != lines.Count)
				return false;
			for (int i = 0; i < lines.Count; i++)
			{
				FoodLine line1 = (FoodLine)lines[i];
				FoodLine line2 = (FoodLine)list[i];
				if (!line1.IsSameAs( line2 ))
					return false;
			}
			return true;
		}

		#endregion


		#region Add/Remove

		public void Clear()
		{
			lines.Clear();
		}

		#endregion


		public IEnumerator GetEnumerator()
		{
			return lines.GetEnumerator();
		}


		#region Indexer

		public FoodLine this[int index]
		{
			get { return (FoodLine)lines[index]; }
		}

		#endregion


		#region Insert/Add/Remove

		public void Insert( int pos, FoodLine line )
		{
			lines.Insert( pos, line );
		}

		public void Add( FoodLine line )
		{
			lines.Add( line );
		}

		public void RemoveAt( int pos )
		{
			lines.RemoveAt( pos );
		}

		#endregion


		#region Find

		public int IndexOf( FoodLine line )
		{
			return lines.IndexOf( line );
		}

		#endregion
	}
	
	// =======================================================================
	// Diet Diary list of foods.
	//
	// A sorted list, for looking up foods by their name strings in order.
	// A hashtable, for looking up id -> food.
	// =======================================================================
	public class FoodIndex : IEnumerable
	{
		#region Fields

		/// <summary>
		/// Keys are trimmed upper-case names, so lookups ignore case and surrounding spaces; two
		/// foods whose names differ only in that way collide.
		/// </summary>
		private SortedList byName;
		private Hashtable byId;
		private bool nameIndexBuilt;

		#endregion


		public FoodIndex()
		{
			byName = new SortedList();
			byId = new Hashtable();
			nameIndexBuilt = false;
		}

		/// <summary>
		/// The name index is built lazily and only once; before this, foods added go only into the
		/// id table.
		/// </summary>
		public void BuildNameIndex()
		{
			if (!nameIndexBuilt)
			{
				foreach (Food food in byId.Values)
					byName.Add( food.Name.Trim().ToUpper(), food );
				nameIndexBuilt = true;
			}
		}


		#region Properties

		public int Count
		{
			get { return byId.Count; }
		}

		#endregion


		#region Clear

		public void Clear()
		{
			// The built flag stays set, so foods added after Clear go into both tables.
			byName.Clear();
			byId.Clear();
		}

		#endregion


		public IEnumerator GetEnumerator()
		{
			// Enumerates in name order only after the name index exists; otherwise the order is
			// the hash table's.
			if (nameIndexBuilt)
				return byName.Values.GetEnumerator();
			else
				return byId.Values.GetEnumerator();
		}


		#region Indexer

		public Food this[int id]
		{
			get { return (Food)byId[id]; }
		}

		#endregion


		#region Find

		// Returns Food object with the name given, or null if none match.
		public Food FindByName( String name )
		{
			// Returns null when the index has not been built yet, even for a food that exists.
			return (Food)byName[ name.Trim().ToUpper() ];
		}

		#endregion


		#region Add/Remove

		public void Add( Food food )
		{
			if (nameIndexBuilt)
				byName.Add( food.Name.Trim().ToUpper(), food );
			byId.Add( food.FoodId, food );
		}

		public void Remove( Food food )
		{
			// Removing a missing key is a no-op, so this works whether or not the name index was
			// built.
			byName.Remove( food.Name.Trim().ToUpper() );
			byId.Remove( food.FoodId );
		}

		#endregion
	}
	
	// =======================================================================
	// Diet Diary food use list.
	// =======================================================================
	public class FoodUsage : IEnumerable
	{
		#region Fields

		private Hashtable counts;

		#endregion


		public FoodUsage()
		{
			counts = new Hashtable();
		}


		#region Properties

		public int Count
		{
			get { return counts.Count; }
		}

		#endregion


		#region Clear

		public void Clear()
		{
			counts.Clear();
		}

		#endregion


		public IEnumerator GetEnumerator()
		{
			return counts.Keys.GetEnumerator();
		}


		#region Use Log

		/// <summary>
		/// Foods never used, or counted back down to zero, report 0.
		/// </summary>
		public int GetCount( Food food )
		{
			object o = counts[food];
			if (o != null)
				return (int)o;
			else
				return 0;
		}

		public void Increment( Food food )
		{
			// The blank-line marker is never counted.
			if (food == Food.Empty)
				return;
			int count;
			object o = counts[food];
			if (o != null)
			{
				count = (int)o;
				count++;
				counts[food] = count;
			}
			else
			{
				count = 1;
				counts[food] = count;
			}
		}

		public void Decrement( Food food )
		{
			if (food == Food.Empty)
				return;
			int count;
			object o = counts[food];
			if (o != null)
			{
				count = (int)o;
				count--;
				// The entry is dropped at zero so Count and the enumerator list only foods still
				// in use.
				if (count == 0)
					counts.Remove( food );
				else
					counts[food] = count;
			}
		}

		#endregion
	}

	// =======================================================================
	// One days worth of meals, one line for each food added.
	//
	// Note the NutrientValues and FoodUse classes are not synchronized with
	// entries in the database, they just track the meals with respect to
	// the moment.
	// =======================================================================

	public partial class DayEntry
	{
		#region Fields

		private DateTime date;
		private FoodLineList foodLines;
		private ExerciseLineCollection exerciseLog;
		private Measurements measurements;
		private DailyNutrientTotals totals;
		private float calories;
		private float protein;
		private float carbohydrate;
		private String notes;

		// Conversion strings.
		public const String ElementName = "Day";  // XmlFormat

		#endregion


		#region Properties

		public DateTime Date
		{
			get { return date; }
			set { date = value; }
		}
		public DailyNutrientTotals Totals
		{
			get { return totals; }
		}
		public float Protein
		{
			get { return protein; }
		}
		public float Carbohydrate
		{
			get { return carbohydrate; }
		}
		public FoodLineList FoodLines
		{
			get { return foodLines; }
		}
		public ExerciseLineCollection ExerciseLog
		{
			get { return exerciseLog; }
		}
		public Measurements Measurements
		{
			get { return measurements; }
		}
		public String Notes
		{
			get { return notes; }
			set { notes = value; }
		}

		#endregion

		#region Clear

		// Empty day entry, only has date or notes causing it to show on calendar.
		public bool IsEmpty()
		{
			// Throws if notes is null; a day with only whitespace notes counts as empty.
			if (foodLines.Count == 0 &&
				exerciseLog.Count == 0 &&
				measurements.Count == 0 &&
				notes.Trim() == "")
				return true;
			else
				return false;
		}

		#endregion

		#region Input/Output

		public void WriteXml( Document db, XmlWriter writer )
		{
			Trace.Assert( writer != null );
			writer.WriteStartElement( "Day" );

			// The "/" in a custom format is the culture's date separator, so under some cultures
			// the written text is not "yyyy/MM/dd" literally.
			writer.WriteElementString( "Date", String.Format( "{0:yyyy/MM/dd}", date ) );

			// Write meals, exercises, then measurements.

			foreach (FoodLine line in this.FoodLines)
				line.WriteXml( db, writer, true );

			foreach (ExerciseLine line in this.ExerciseLog)
				line.WriteXml( db, writer );

			foreach (Measurement mv in this.Measurements)
				mv.WriteXml( db, writer );

			// Notes are written even when empty, so every day has a Text element.
			writer.WriteElementString( "Text", notes );

			writer.WriteEndElement();  // Day
		}

		public void ReadXml( Document db, XmlReader reader )
		{
			String endTag = reader.Name;
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement)
				{
					// xsd says items can come in any order within day.
					switch (reader.Name)
					{
						case "Date":
							// Can't use "d/m/y" style dates.
							DateTimeFormatInfo formatInfo = new DateTimeFormatInfo();
							formatInfo.LongDatePattern = "yyyy/MM/dd";
							date = DateTime.Parse( reader.ReadString(), formatInfo );
							break;
						case "FoodLine":
							FoodLine line = new FoodLine();
							line.ReadXml( db, reader, true );
							this.FoodLines.Add( line );
							// Usage counts are global to the database and grow on every load;
							// reading the same day twice counts its foods twice.
							db.GetFoodUsage().Increment( line.Food );
							break;
						case "ExerciseLine":
							ExerciseLine exer = new ExerciseLine();
							exer.ReadXml( db, reader );
							this.ExerciseLog.Add( exer );
							db.GetExerciseUsage().Increment( exer.Exercise );
							break;
						case "Measurement":
							Measurement mv = new Measurement();
							mv.ReadXml( db, reader );
							// Measurements are keyed by kind, so a second measurement of the same
							// kind in one day throws.
							measurements.Add( mv );
							break;
						case "Text":
							notes = reader.ReadString();
							break;
					}
				}
				else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == endTag)
				{
					break;
				}
			}
			// Done once after all lines are read, since each line already computed its own values
			// in FoodLine.ReadXml.
			RecordChanged();  // recalculate the day's totals from the lines.
		}

		#endregion
	}

	// =======================================================================
	// Collection of entries, one for each day.
	//
	// Entries must have a unique date and are kept in date order.
	// =======================================================================
	public class DayCollection : IEnumerable, IComparer
	{
		#region Fields

		SortedList days;

		#endregion


		public DayCollection()
		{
			// The collection is its own comparer, so date keys are ordered by
			// CommonHelpers.CompareDates, not DateTime's default.
			days = new SortedList( this );
		}

		#region Properties

		public int Count
		{
			get { return days.Count; }
		}

		#endregion


		#region Clear

		public void Clear()
		{
			days.Clear();
		}

		#endregion


		public IEnumerator GetEnumerator()
		{
			return days.Values.GetEnumerator();
		}


		#region Indexer

		public DayEntry this[DateTime date]
		{
			get { return (DayEntry)days[date]; }
		}

		#endregion


		#region Find
		public int IndexOfDate( DateTime date )
		{
			return days.IndexOfKey( date );
		}

		public DayEntry GetAt( int index )
		{
			return (DayEntry)days.GetByIndex( index );
		}

		#endregion


		#region Add/Remove
		
		public void Add( DayEntry entry )
		{
			// SortedList.Add throws on a date the comparer treats as already present, enforcing
			// one entry per date.
			days.Add( entry.Date, entry );
		}

		public void Remove( DayEntry entry )
		{
			// Removes by the entry's current date; changing Date after adding leaves the entry
			// under its old key.
			days.Remove( entry.Date );
		}

		#endregion


		#region IComparer

		public int Compare( object x, object y )
		{
			DateTime d1 = (DateTime)x;
			DateTime d2 = (DateTime)y;
			// Keys must be DateTime; any other key type throws InvalidCastException here.
			return CommonHelpers.CompareDates( d1, d2 );
		}

		#endregion
	}
}
