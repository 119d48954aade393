/*
 * Holds one exercise's data: the calories it burns for a given quantity of a unit, the body weight
 * (with its unit) those calories are given for, and its name, code, source and flags. Clone and
 * CopyFrom copy the fields one by one, and IsEquivalentTo compares them one by one, so a new field
 * has to be added to all three. WriteXml and ReadXml store the exercise as one element of child
 * elements, with numbers in the invariant culture and units by Id. Code, isCustom and isHidden are
 * kept by neither method, and ReadXml fills only the fields it finds.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Windows.Forms;
using Core;
using System.Diagnostics;

namespace App.Model
{
	public class Exercise : System.ICloneable
	{
		public const string ExerciseElement = "Exercise";

		/// <summary>
		/// Stands for "no exercise": ExerciseLine and ExerciseUsage test for it by reference (==),
		/// so a copy of it does not count as empty. It is built with no constructor, so its name,
		/// units and strings are null and its numbers 0.
		/// </summary>
		public static Exercise Empty = new Exercise();	
		public static Exercise NewExercise;
		
		//-----------------------------------------------------------------
		private int exerciseId;
		private string name;
		private float calories;

		private float quantity;
		private MeasurementUnit quantityUnit;
		
		private float weight;
		private MeasurementUnit weightUnit;
		
		private string code;
		private string source;

		private bool isCustom;
		private bool isHidden;		

		/// <summary>
		/// Runs after the static field initializers, so Empty already exists when NewExercise is
		/// built; the two differ only in the name set here.
		/// </summary>
		static Exercise()
		{
			NewExercise = new Exercise();
			NewExercise.Name = "--- New Exercise ---";
		}
		//-----------------------------------------------------------------
		public object Clone()
		{
			// The clone gets its values through CopyFrom; strings and the two MeasurementUnit
			// references are assigned, so they are shared with the original.
			Exercise clone = new Exercise();		
			clone.CopyFrom( this );
			return clone;
		}

		public void CopyFrom( Exercise copy )
		{
			// A null copy is reported by the assertion; the field reads below would then throw
			// NullReferenceException.
			Trace.Assert( !( copy == null ) );

			exerciseId = copy.exerciseId;
			name = copy.name;
			calories = copy.calories;
			quantity = copy.quantity;
			
			quantityUnit = copy.quantityUnit;
			weight = copy.weight;
			weightUnit = copy.weightUnit;
			
			code = copy.code;
			source = copy.source;
			isCustom = copy.isCustom;
			isHidden = copy.isHidden;
		}

		//-----------------------------------------------------------------
		public int ExerciseId
		{
			get{ return exerciseId; }
			set{ exerciseId = value; }
		}

		public string Name
		{
			get{ return name; }
			set{ name = value; }
		}
		
		public float Calories
		{
			get{ return calories; }
			set{ calories = value; }
		}

		public float Quantity
		{
			get{ return quantity; }
			set{ quantity = value; }
		}
		
		public MeasurementUnit QuantityUnit
		{
			get{ return quantityUnit; }
			set{ quantityUnit = value; }
		}

		public float Weight
		{
			get{ return weight; }
			set{ weight = value; }
		}
		
		public MeasurementUnit WeightUnit
		{
			get{ return weightUnit; }
			set{ weightUnit = value; }
		}

		public string Code
		{
			get{ return code; }
			set{ code = value; }
		}

		public string Source
		{
			get{ return source; }
			set{ source = value; }
		}

		public bool IsCustom
		{
			get{ return isCustom; }
			set{ isCustom = value; }
		}
		
		public bool IsHidden
		{
			get{ return isHidden; }
			set{ isHidden = value; }
		}				

		//---------------------------------------------------------------------
		public void WriteXml( Document db, XmlWriter writer )
		{
			Trace.Assert( !(writer == null ) );

			// The seven core children are always written, even when zero, and the two units are
			// written by Id, so both units must be set before writing.
			writer.WriteStartElement( ExerciseElement );

			writer.WriteElementString( "ExerciseId", exerciseId.ToString() );
			writer.WriteElementString( "Name", name );
			writer.WriteElementString( "Calories", calories.ToString( CultureInfo.InvariantCulture ) );
			writer.WriteElementString( "Qty", quantity.ToString( CultureInfo.InvariantCulture ) );
			writer.WriteElementString( "QtyUnit", quantityUnit.Id );
			writer.WriteElementString( "Weight", weight.ToString( CultureInfo.InvariantCulture ) );
			writer.WriteElementString( "WeightUnit", weightUnit.Id );
			
			// Omitted when null or empty, so ReadXml leaves source unchanged for such a file.
			if( source != "" && source != null ) {
				
				writer.WriteElementString( "Source", source );
			}
			
			writer.WriteEndElement();
		}
		
		//---------------------------------------------------------------------
		public void ReadXml( Document db, XmlReader reader )
		{
			// The reader must be on the exercise's start element; its name is kept so the loop
			// stops at the matching end tag.
			String parentNode = reader.Name;
			
			while( reader.Read() ) {
				
				// Empty elements such as <Name/> are skipped and keep the field's previous value;
				// unknown element names match no case.
				if( reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement ) {									
					
					// IsInterned returns the pooled string equal to the name, or null when none is
					// pooled; the case labels are literals and therefore pooled, and a null
					// matches no case.
					switch( string.IsInterned( reader.Name ) ) {
						
						case "ExerciseId":
							
							// Int32.Parse uses the current culture and throws FormatException on
							// text that is not an integer, which ends the read.
							exerciseId = Int32.Parse( reader.ReadString() ); 
							break;
				
						case "Name":
							
							name = reader.ReadString(); 
							break;		
							
						case "Calories":
							
							// Parsing uses the invariant culture, like the ToString calls in
							// WriteXml, so a file reads back the same under any number format.
							calories = float.Parse( reader.ReadString(), CultureInfo.InvariantCulture ); 
							break;		
														
						case "Qty":
							
							quantity = float.Parse( reader.ReadString(), CultureInfo.InvariantCulture ); 
							break;		
							
						case "QtyUnit":
							
							// Uses GetById, where Food.ReadXml uses GetOrAddById for its units.
							quantityUnit = MeasurementUnit.GetById( reader.ReadString() );								
							break;		
							
						case "Weight":
							
							weight = float.Parse( reader.ReadString(), CultureInfo.InvariantCulture ); 
							break;		
							
						case "WeightUnit":
							
							weightUnit = MeasurementUnit.GetById( reader.ReadString() );								
							break;

						case "Source":
							
							source = reader.ReadString(); 
							break;		
					}
					
				} else if(reader.NodeType == XmlNodeType.EndElement && reader.Name == parentNode) {
						
					// Stops on the parent's end tag, leaving the reader there for the caller.
					break;
				}
			}
		}

		//-----------------------------------------------------------------
		public bool IsEquivalentTo( Exercise exercise )
		{
			// Compares every field but code; strings by value, units by reference, and floats with
			// ==, so only an exact match counts.
			if( exerciseId == exercise.exerciseId && name == exercise.name && calories == exercise.calories &&
					quantity == exercise.quantity && quantityUnit == exercise.quantityUnit && weight == exercise.weight &&
					weightUnit == exercise.weightUnit && isHidden == exercise.isHidden && isCustom == exercise.isCustom &&
					source == exercise.source ) {
				
				return true;
				
			} else {
				
				return false;
			}
		}

		//-----------------------------------------------------------------		
		public override string ToString()
		{
			// For example, id 12 named Run prints as "Exercise: 12 Run".
			return "Exercise: " + exerciseId + " " + name;
		}
	}
}
