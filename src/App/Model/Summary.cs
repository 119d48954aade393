/*
 * ReportItem describes one column of a report: what is summed (a kind, plus a nutrient or
 * measurement kind for some kinds), the unit, and whether the result is a total or an average.
 * Callers accumulate Total and Count, GetResult turns them into the figure shown, and Label,
 * Caption and ToString give its long and short titles. Key writes the item as four slash-separated
 * Ids, which the string constructor parses back. DateRange lists the named date ranges a report
 * can cover, each registered for lookup by Id or name.
 */
using System;
using System.Windows.Forms;
using Core;

namespace App.Model
{
	//-------------------------------------------------------------------------
	public class ReportItem
	{	
		public const float NoValue = -1;

		private ReportKind kind;
		private Object item;

		private MeasurementUnit itemUnit; //unit
		private SummaryType summaryType; //summaryType 
		private float total; //sum of the individual values of the entries
		private int count; //records the number of summed entries

		//---------------------------------------------------------------------
		public ReportItem( ReportKind type, Object obj, MeasurementUnit unit, SummaryType summary )
		{
			kind = type;	
			item = obj;	

			itemUnit = unit;
			summaryType = summary;
		}
	
		//---------------------------------------------------------------------
		public ReportItem( string key )
		{
			// Expects the form Key produces, kind/code/unit/summary; fewer than four parts makes
			// the indexing below throw IndexOutOfRangeException.
			String[] array = key.Split( '/' );

			kind = ReportKind.FromId( array[0] );

			// Only nutrient, nutrient RDA and measurement kinds carry an item; for the other kinds
			// the code part is empty and item stays null.
			if( kind == ReportKind.Nutrient || kind == ReportKind.NutrientRda ) {
				
				item = Nutrient.FindById( array[1] );
					
			} else if( kind == ReportKind.Measurement ) {
				
				item = MeasurementKind.FindById( array[1] );
			}

			itemUnit = MeasurementUnit.GetById( array[2] );
			summaryType = SummaryType.FromId( array[3] );
		}

		//---------------------------------------------------------------------
		public ReportKind Kind
		{ get{ return kind; } }

		//---------------------------------------------------------------------
		public Object Value
		{ get{ return item; } }

		//---------------------------------------------------------------------
		public float Total
		{ 
			get{ return total; } set{ total = value; }
		}

		//---------------------------------------------------------------------
		public int Count
		{
			get{ return count; } set{ count = value; }
		}

		//---------------------------------------------------------------------
		public string Label
		{
			get 
			{ 
				// Long title chosen by kind: nutrient and measurement kinds take the item's name,
				// and kinds not listed get an empty string. Both exercise kinds share the title
				// Exercise, and only Caption tells them apart.
				if( kind == ReportKind.Nutrient ) {
					
					return ((NamedItem) item).Name;
					
				} else if( kind == ReportKind.ExerciseCalories ) {

					return "Exercise";

				} else if( kind == ReportKind.ExerciseMinutes ) {

					return "Exercise";
					
				} else if( kind == ReportKind.Measurement ) {

					return ((NamedItem) item).Name;

				} else if( kind == ReportKind.NetCalories ) {

					return "Net Calories";

				} else if( kind == ReportKind.FatPercent ) {

					return "Fat";

				} else if( kind == ReportKind.CarbohydratePercent ) {
					
					return "Carbohydrate";
					
				} else if( kind == ReportKind.ProteinPercent ) {

					return "Protein";

				} else if( kind == ReportKind.AlcoholPercent ) {
					
					return "Alcohol";
					
				} else if( kind == ReportKind.NutrientRda ) {

					return "%RDA " + ((NamedItem) item).Name;

				} else {

					return "";
				}
			}
		}
		
		public string Caption
		{
			get 
			{ 
				if( kind == ReportKind.Nutrient ) {
					
					return ((Nutrient) item).ShortName;
					
				} else if( kind == ReportKind.ExerciseCalories ) {
					
					return "Exer Cal";
					
				} else if( kind == ReportKind.ExerciseMinutes ) {

					return "Exer Min";
					
				} else if( kind == ReportKind.Measurement ) {
					
					// Measurement captions add the unit's name, so the same kind in two units gets
					// two captions; itemUnit must be set here.
					return ((MeasurementKind) item).ShortName + " " + itemUnit.Name;
					
				} else if( kind == ReportKind.NetCalories ) {
					
					return "Net Cal";
					
				} else if( kind == ReportKind.FatPercent ) {
					
					return "%Fat";
					
				} else if( kind == ReportKind.CarbohydratePercent ) {
					
					return "%Carb";
					
				} else if( kind == ReportKind.ProteinPercent ) {

					return "%Prot";
					
				} else if( kind == ReportKind.AlcoholPercent ) {
					
					return "%Alch";
					
				} else if( kind == ReportKind.NutrientRda ) {
					
					return "%RDA " + ((Nutrient) item).ShortName;
					
				} else {
					
					return "";
				}
			}
		}

		public string Code
		{
			get
			{
				// The item's Id for the kinds that carry an item, and empty otherwise; Key puts it
				// in second place.
				if( kind == ReportKind.Nutrient ) {
					
					return ((NamedItem) item).Id;
				
				} else if( kind == ReportKind.Measurement ) {
					
					return ((NamedItem) item).Id;
					
				} else if( kind == ReportKind.NutrientRda ) {
					
					return ((NamedItem) item).Id;
					
				} else {

					return "";
				}
			}
		}

		//---------------------------------------------------------------------
		public MeasurementUnit Unit
		{ get{ return itemUnit; } }

		//---------------------------------------------------------------------
		public SummaryType Summary
		{ get{ return summaryType; } }

		public float GetResult()
		{
			if( summaryType == SummaryType.Total ) {

				return total;

			} else if ( summaryType == SummaryType.Average ) {

				// The accumulated total divided by the count of entries: a total of 300 over a
				// count of 4 gives 75. The division is on floats, so a count of 0 gives infinity
				// or NaN rather than an exception.
				return total / count;
			}
						
			// Any other summary type yields 0.
			return 0;
		}
		//---------------------------------------------------------------------
		public override string ToString()
		{
			// The label, then the unit's name in brackets, then Average or Total when the summary
			// is one of those.
			string str = Label + " (" + itemUnit.Name + ")";

			if( summaryType == SummaryType.Average ) {

				str += " Average";

			} else if( summaryType == SummaryType.Total ) {

				str += " Total";
			}

			return str;
		}

		public string GetShortCaption()
		{
			string str = Caption;

			if( summaryType == SummaryType.Average ) {
				
				// Only averages are marked; totals use the bare caption.
				str += " Avg";
			}

			return str;
		}

		//---------------------------------------------------------------------
		// One item for each nutrient, in registry order, totalled in the nutrient's own unit.
		public static System.Collections.ArrayList GetAll()
		{
			System.Collections.ArrayList items = new System.Collections.ArrayList();

			foreach( Nutrient nutrient in Nutrient.Registry ) {

				items.Add( new ReportItem( ReportKind.Nutrient, nutrient, nutrient.Unit, SummaryType.Total ) );
			}

			return items;
		}

		public string Key
		{
			get
			{
				// Joins four Ids with '/', the format the string constructor splits; a kind
				// without an item leaves the second part empty, giving two slashes in a row.
				return kind.Id + "/" + Code + "/" + Unit.Id + "/" + summaryType.Id;
			}
		}
	}

	//-----------------------------------------------------------------
	public class DateRange : NamedItem
	{
		/// <summary>
		/// Declared before the ranges for the same reason as in FoodGroup: each range's constructor
		/// adds itself to Registry while static fields initialize in order.
		/// </summary>
		public static NamedItemList Registry = new NamedItemList();

		public static DateRange CurrentDate = new DateRange( "Current", "Current Date" );
		
		public static DateRange Today = new DateRange( "Today", "Today" );
		public static DateRange Yesterday = new DateRange( "Yesterday", "Yesterday" );

		public static DateRange ThisWeek = new DateRange( "CurrentWeek", "This week" );
		public static DateRange ThisMonth = new DateRange( "CurrentMonth", "This Month" );
			
		public static DateRange Last7Days = new DateRange( "Day7", "Last 7 days" );
		public static DateRange Last30Days = new DateRange( "Day30", "Last 30 days" );
		public static DateRange Last60Days = new DateRange( "Day60", "Last 60 days" );

		public static DateRange SelectDate = new DateRange( "SelectDate", "Select Date" );
		public static DateRange SelectRange = new DateRange( "SelectRange", "Select Range" );			
		
		public static DateRange AllRecorded = new DateRange( "All", "All Recorded" );

		public DateRange( string id, string name ) : base( id, name ){ Registry.Add( this ); }

		public static DateRange FromId( string id ){ return (DateRange) Registry.FindById( id ); }
		public static DateRange FromName( string name ){ return (DateRange) Registry.FindByName( name ); }		
	}
}
