/*
 * Two fixed sets of named choices for report columns: what a column shows, and how it combines the
 * days of a period. Each constructor adds the new instance to its own class's static Registry, and
 * FromId looks an id up there, so an instance created later with new can be found too.
 */
using Core;

namespace App.Model
{
	//-----------------------------------------------------------------
	// What a report column shows.
	public class ReportKind : NamedItem
	{
		/// <summary>
		/// Registry must stay above the static instances: static fields initialize in textual
		/// order, so it has to exist before each constructor adds to it.
		/// </summary>
		public static NamedItemList Registry = new NamedItemList();

		public static ReportKind Nutrient = new ReportKind( "Nutrient", "Nutrient" );
		public static ReportKind NutrientRda = new ReportKind( "NutrientRda", "Nutrient %RDA" );
		public static ReportKind Measurement = new ReportKind( "Measurement", "Measurement" );
		public static ReportKind ExerciseCalories = new ReportKind( "ExerciseCalories", "Exercise Calories" );
		public static ReportKind ExerciseMinutes = new ReportKind( "ExerciseMinutes", "Exercise Minutes" );
		public static ReportKind NetCalories = new ReportKind( "NetCalories", "Net Calories" );
		public static ReportKind FatPercent = new ReportKind( "FatPercent", "Fat %" );
		public static ReportKind CarbohydratePercent = new ReportKind( "CarbohydratePercent", "Carbohydrate %" );
		public static ReportKind ProteinPercent = new ReportKind( "ProteinPercent", "Protein %" );
		public static ReportKind AlcoholPercent = new ReportKind( "AlcoholPercent", "Alcohol %" );

		public ReportKind( string id, string name ) : base( id, name ){ Registry.Add( this ); }

		/// <summary>
		/// Searches only ReportKind's own registry, so a SummaryType id is not looked up here.
		/// </summary>
		public static ReportKind FromId( string id ){ return (ReportKind) Registry.FindById( id ); }
	}

	//-----------------------------------------------------------------
	// How a report column combines the days of a period.
	public class SummaryType : NamedItem
	{
		/// <summary>
		/// Kept apart from ReportKind's registry and, like it, declared before the instances that
		/// add themselves to it.
		/// </summary>
		public static NamedItemList Registry = new NamedItemList();

		public static SummaryType Total = new SummaryType( "Total", "Total" );
		public static SummaryType Average = new SummaryType( "Average", "Average" );

		public SummaryType( string id, string name ) : base( id, name ){ Registry.Add( this ); }

		public static SummaryType FromId( string id ){ return (SummaryType) Registry.FindById( id ); }
	}
}
