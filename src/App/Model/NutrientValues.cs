using System;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using Core;

namespace App.Model
{
	// =======================================================================
	// An array of float nutrient values linked to the set of nutrients.
	// =======================================================================
	public class NutrientValues : ICloneable
	{
		#region Fields

		public const float Missing = -1f;    // Marks a value that is not known.
		private float[] values;

		// Conversion strings.
		public const String ElementName = "Nutrients";   // XmlFormat

		#endregion

		#region Constructors

		public NutrientValues()
		{
			// Sized from the registry at construction; nutrients registered later have no slot in
			// existing arrays.
			values = new float[ Nutrient.Registry.Count ];
			Reset();
		}


		public object Clone()
		{
			NutrientValues result = new NutrientValues();
			result.CopyFrom( this );
			return result;
		}

		public void CopyFrom( NutrientValues copy )
		{
			Trace.Assert( copy != null );
			// Assumes both arrays are the same length; a copy made before more nutrients were
			// registered throws here.
			for (int i = 0; i < values.Length; i++)
				values[i] = copy.values[i];
		}

		#endregion

		#region Compare

		// Returns true if nutrient values arrays are identical.
		public bool HasSameValues( NutrientValues nutrientValues )
		{
			for (int i = 0; i < values.Length; i++)
				if (values[i] != nutrientValues.values[i])
					return false;
			return true;
		}

		#endregion

		#region Clear

		public void Reset()
		{
			for (int i = 0; i < values.Length; i++)
				values[i] = Missing;
		}

		#endregion

		public float Get( Nutrient nutrient )
		{
			// Get maps Missing to zero for totalling; the indexer returns the raw -1.
			float value = values[nutrient.Index];
			if (value == Missing)
				value = 0f;
			return value;
		}

		// Adds the known values of nutrientValues; a value missing here counts as zero once the
		// other side knows it.
		public void Add( NutrientValues nutrientValues )
		{
			for (int i = 0; i < values.Length; i++)
			{
				if (nutrientValues.values[i] != Missing)
				{
					if (values[i] == Missing)
						values[i] = 0f;
					values[i] += nutrientValues.values[i];
				}
			}
		}

		#region Indexer and Properties

		public float this[Nutrient nutrient]
		{
			// The slot is the nutrient's registry index, so array order must match Nutrient.GetAt.
			get { return values[nutrient.Index]; }
			set { values[nutrient.Index] = value; }
		}

		// Rounds the known values to the given number of decimal places.
		public void RoundTo( int places )
		{
			for (int i = 0; i < values.Length; i++)
			{
				if (values[i] != Missing)
					values[i] = (float)System.Math.Round( values[i], places );
			}
		}

		public EnergySplit EnergySplit
		{
			get { return new EnergySplit( this ); }
		}
		#endregion

		#region Input/Output

		// Writes all values on one line, separated by commas; missing values
		// are left empty.
		public void WriteXml( Document db, XmlWriter writer )
		{
			Trace.Assert( writer != null );
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < values.Length; i++)
			{
				// Positions are kept by commas, e.g. values 5, Missing, 2 write "5,,2".
				if (values[i] != Missing)
					sb.Append( values[i].ToString( CultureInfo.InvariantCulture ) );
				// No trailing comma, so n values always produce n fields.
				if (i != values.Length-1)
					sb.Append( "," );
			}
			writer.WriteElementString( "Nutrients", sb.ToString() );
		}

		// Reads the comma separated values; extra values are ignored.
		public void ReadXml( Document db, XmlReader reader )
		{
			String valuesStr = reader.ReadElementString();
			String[] valuesStrList = valuesStr.Split( new char[] { ',' } );
			int index = 0;
			foreach (String s in valuesStrList)
			{
				// Split never returns a ","; missing fields are empty strings and become Missing.
				if (s != ",")
				{
					if (s == "")
						values[index] = Missing;
					else
						values[index] = float.Parse( s, CultureInfo.InvariantCulture );
					++index;
					// Extra fields are dropped; with fewer fields the remaining slots keep their
					// old values.
					if (index >= values.Length)
						break;
				}
			}
		}

		// Writes each known value as an element named by the nutrient's id.
		public void WriteElements( XmlWriter writer )
		{
			WriteElements( writer, "Nutrients" );
		}

		// As above, in an enclosing element with the given name.
		public void WriteElements( XmlWriter writer, String tagName )
		{
			writer.WriteStartElement( tagName );
			for (int i = 0; i < values.Length; ++i)
			{
				if (values[i] != Missing)
					writer.WriteElementString( Nutrient.GetAt( i ).Id, values[i].ToString( CultureInfo.InvariantCulture ) );
			}
			writer.WriteEndElement();
		}

		public void ReadElements( XmlReader reader )
		{
			// Read until the enclosing element ends.
			String endTag = reader.Name;
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement)
				{
					// Unknown element names are skipped, letting files carry nutrients not
					// registered here.
					Nutrient n = Nutrient.FindById( reader.Name );
					if (n != null)
						values[n.Index] = float.Parse( reader.ReadString(), CultureInfo.InvariantCulture );
				}
				else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == endTag)
				{
					break;
				}
			}
		}

		#endregion


		#region Printing

		public override String ToString()
		{
			String result = "";
			foreach (float f in values)
				result += f + ",\t";
			return result;
		}

		#endregion
	}

	// =======================================================================
	// Share of energy, in percent, from fat, carbohydrate, protein and
	// alcohol.
	// =======================================================================
	public class EnergySplit
	{
		#region Fields

		private float fatPercent = 0f;
		private float carbohydratePercent = 0f;
		private float proteinPercent = 0f;
		private float alcoholPercent = 0f;

		#endregion

		public EnergySplit( NutrientValues nv )
		{
			// All percentages stay 0 when none of the four are known.
			if (nv[Nutrient.TotalFat] != NutrientValues.Missing ||
				nv[Nutrient.Carbohydrate] != NutrientValues.Missing ||
				nv[Nutrient.Protein] != NutrientValues.Missing ||
				nv[Nutrient.Alcohol] != NutrientValues.Missing)
			{
				float fat = nv[Nutrient.TotalFat];
				if (fat == NutrientValues.Missing) fat = 0f;
				float carbs = nv[Nutrient.Carbohydrate];
				if (carbs == NutrientValues.Missing) carbs = 0f;
				float protein = nv[Nutrient.Protein];
				if (protein == NutrientValues.Missing) protein = 0f;
				float alcohol = nv[Nutrient.Alcohol];
				if (alcohol == NutrientValues.Missing) alcohol = 0f;

				// Energy per gram: fat 9, carbohydrate 4, protein 4, alcohol 7. E.g. 10 g fat and
				// 20 g carbs give 170, so fat is 90*100/170 ≈ 52.9%.
				float energy = fat * 9 + carbs * 4 + protein * 4 + alcohol * 7;
				// Guards against dividing by zero when every known value is 0.
				if (energy > 0f)
				{
					fatPercent = fat * 9f * 100f / energy;
					carbohydratePercent = carbs * 4f * 100f / energy;
					proteinPercent = protein * 4f * 100f / energy;
					alcoholPercent = alcohol * 7f * 100f / energy;
				}
			}
		}

		#region Properties

		public float FatPercent
		{
			get { return fatPercent; }
		}
		public float CarbohydratePercent
		{
			get { return carbohydratePercent; }
		}
		public float ProteinPercent
		{
			get { return proteinPercent; }
		}
		public float AlcoholPercent
		{
			get { return alcoholPercent; }
		}
		#endregion
	}
}
