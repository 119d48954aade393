/*
 * One entry of exercise done: a reference to an Exercise, a length in minutes with its unit, and a
 * multiplier for the user's body weight. Calories scales the exercise's calories by the line's
 * share of the exercise's quantity and by that multiplier. UpdateCalories has to set the
 * multiplier first, because the constructor leaves it at 0. Only the exercise id and the minutes
 * go to XML, and on reading the id is resolved through the document's exercise catalog.
 */
using System;
using System.Globalization;
using System.Xml;

namespace App.Model
{
	public class ExerciseLine : System.ICloneable
	{
		public const string ExerciseLineElement = "ExerciseLine";

		private Exercise exercise;
		private float minutes;
		private MeasurementUnit unit;

		private float multiplier;

		//-----------------------------------------------------------------
		public ExerciseLine()
		{
			// Starts on Exercise.Empty rather than null, so ToString and WriteXml work on a fresh
			// line.
			exercise = Exercise.Empty;
			minutes = 0;
			unit = MeasurementUnit.Minute;
			// With 0 here, Calories returns 0 until UpdateCalories or the Multiplier setter
			// supplies a value.
			multiplier = 0; 
		}

		//-----------------------------------------------------------------
		public object Clone()
		{
			ExerciseLine clone = new ExerciseLine();
			// The clone refers to the same Exercise object, so IsEquivalentTo, which compares
			// exercises by reference, still finds the two lines equal.
			clone.exercise = exercise;
			clone.minutes = minutes;
			clone.unit = unit;
			clone.multiplier = multiplier;
			return clone;
		}

		//-----------------------------------------------------------------
		public bool IsEquivalentTo( ExerciseLine line )
		{
			if( exercise == line.exercise && minutes == line.minutes && unit == line.unit && multiplier == line.multiplier ) {
				
				return true;
				
			} else {
				
				return false;
			}
		}

		//-----------------------------------------------------------------
		public Exercise Exercise
		{
			get{ return exercise; }
			set{ exercise = value; }
		}
		
		//-----------------------------------------------------------------
		public float Minutes
		{
			get{ return minutes; }
			set{ minutes = value; }
		}
		
		//-----------------------------------------------------------------
		public MeasurementUnit Unit
		{
			get{ return unit; }
			set{ unit = value; }
		}
		
		//-----------------------------------------------------------------
		public float Multiplier
		{
			get{ return multiplier; }
			set{ multiplier = value; }
		}		
						
		//-----------------------------------------------------------------
		// Calories burnt: the exercise's calories for its quantity, scaled by the minutes of the
		// line and by the multiplier.
		public float Calories
		{
			get
			{
				if( exercise == null || exercise == Exercise.Empty || exercise.Quantity <= 0 || exercise.QuantityUnit == null ) {

					return 0;
				}

				// Both lengths are scaled by their unit factors. For an exercise of 300 calories
				// per 30 minutes and a line of 45 minutes in the same unit, duration is 45 / 30 =
				// 1.5, and with multiplier 1 the result is 300 * 1.5 = 450.
				float duration = minutes * unit.Factor / ( exercise.Quantity * exercise.QuantityUnit.Factor );
				return exercise.Calories * duration * multiplier;
			}
		}

		//-----------------------------------------------------------------
		// Sets the multiplier from the user's weight on the date against the weight the exercise's
		// calories are given for; 1 when either weight is unknown.
		public void UpdateCalories( UserProfile user, DateTime date )
		{
			// Reset first, so an exercise without a weight, or a user without a weight on that
			// date, gives 1 rather than a stale value.
			multiplier = 1;

			if( exercise == null || exercise.WeightUnit == null || exercise.Weight <= 0 ) {

				return;
			}

			float weight = user.GetMeasurement( MeasurementKind.Weight, date );

			if( weight > 0 ) {

				// The user's weight is used as returned, while the exercise's weight is scaled by
				// its unit factor; for example, 90 against an exercise weight of 60 with factor 1
				// gives 1.5.
				multiplier = weight / ( exercise.Weight * exercise.WeightUnit.Factor );
			}
		}

		//-----------------------------------------------------------------------------
		public void WriteXml( Document db, XmlWriter writer )
		{
			writer.WriteStartElement( ExerciseLineElement );

			//the empty exercise is written without an id
			if( exercise != Exercise.Empty ) {
				
				writer.WriteElementString( "ExerciseId", exercise.ExerciseId.ToString() );
			}

			// Unit and multiplier are not stored, so a line read back has the constructor's Minute
			// unit and a multiplier of 0 until UpdateCalories runs.
			writer.WriteElementString( "Minutes", minutes.ToString( CultureInfo.InvariantCulture ) );
			
			writer.WriteEndElement();
		}

		//-----------------------------------------------------------------------------
		public void ReadXml( Document db, XmlReader reader )
		{
			String parentNode = reader.Name;
			
			while( reader.Read() ) {
				
				if( reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement ) {									

					int exId = 0;
					
					switch( string.IsInterned( reader.Name ) ) {
						
						case "ExerciseId":
							
							// Int32.Parse throws FormatException on text that is not an integer.
							exId = Int32.Parse( reader.ReadString() );

							//set the exercise; an id not in the catalog leaves the empty exercise
							exercise = db.GetExercises()[ exId ];
							if( exercise == null ) { exercise = Exercise.Empty; }
							break;
				
						case "Minutes":

							minutes = float.Parse( reader.ReadString(), CultureInfo.InvariantCulture );
							break;						
					}
					
				} else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == parentNode) {
					
					break;
				}
			}
		}			

		public override string ToString()
		{
			// Delegates to the exercise, so a line prints as its exercise does.
			return exercise.ToString();
		}
	}
}
