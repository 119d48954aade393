/*
 * Stores one nutrient's recommended values as entries of group, inclusive age range and value, and
 * answers lookups by group and age. ReadXml splits the comma list inside each Male, Female,
 * Pregnant or Lactation element. It pairs the n-th number with the n-th age range from the static
 * tables. GetValue then returns the first entry whose group matches and whose range contains the
 * age.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Xml;

namespace App.Model
{
	// =======================================================================
	// Recommended daily values by group and age, read from the XML file.
	// =======================================================================
	public class RdaTable
	{
		#region Static

		// Age ranges for the general values and for the pregnancy and
		// lactation values.
		private static int[] fromAges;
		private static int[] toAges;
		private static int[] pregnancyFromAges;
		private static int[] pregnancyToAges;

		// Conversion strings.
		public const String ElementName = "RDA";  // XmlFormat

		// The dietary reference intake age groups: eight general ones, and three for pregnancy
		// and lactation.
		static RdaTable()
		{
			// The ranges are inclusive and paired by position with toAges. For example, slot 0
			// covers ages 1 to 3 and slot 7 covers 71 to 150, so age 0 falls in no range.
			fromAges = new int[] { 1, 4, 9, 14, 19, 31, 51, 71 };
			toAges = new int[] { 3, 8, 13, 18, 30, 50, 70, 150 };
			// Pregnancy and lactation values share these three ranges: 14 to 18, 19 to 30 and 31
			// to 50.
			pregnancyFromAges = new int[] { 14, 19, 31 };
			pregnancyToAges = new int[] { 18, 30, 50 };
		}

		#endregion

		private ArrayList entries;

		public RdaTable()
		{
			entries = new ArrayList();
		}

		public void ReadXml( XmlReader reader, Document db )
		{
			// The reader must stand on the RDA element, and the loop ends at that element's
			// matching end tag.
			String closeTag = reader.Name;
			String s = "";
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement)
				{
					switch (reader.Name)
					{
						case "Male":
							s = reader.ReadString();
							String[] vmals = s.Split( new Char[] { ',' } );
							// Debug.Assert checks only in debug builds. With more than eight
							// values, fromAges[i] throws IndexOutOfRangeException. With fewer, the
							// later age ranges get no entry.
							Debug.Assert( vmals.Length == fromAges.Length );
							for (int i = 0; i < vmals.Length; i++)
								entries.Add( new RdaEntry(
									RdaGroup.Male,
									fromAges[i],
									toAges[i],
									float.Parse( vmals[i] )
									) );
							break;
						case "Female":
							s = reader.ReadString();
							String[] vfemales = s.Split( new Char[] { ',' } );
							Debug.Assert( vfemales.Length == fromAges.Length );
							for (int i = 0; i < vfemales.Length; i++)
								entries.Add( new RdaEntry(
									RdaGroup.Female,
									fromAges[i],
									toAges[i],
									float.Parse( vfemales[i] )
									) );
							break;
						case "Pregnant":
							s = reader.ReadString();
							String[] vpregs = s.Split( new Char[] { ',' } );
							// Pregnant and Lactation lists must hold three values, one for each
							// pregnancy range.
							Debug.Assert( vpregs.Length == pregnancyFromAges.Length );
							for (int i = 0; i < vpregs.Length; i++)
								entries.Add( new RdaEntry(
									RdaGroup.Pregnant,
									pregnancyFromAges[i],
									pregnancyToAges[i],
									float.Parse( vpregs[i] )
									) );
							break;
						case "Lactation":
							s = reader.ReadString();
							String[] vlacts = s.Split( new Char[] { ',' } );
							Debug.Assert( vlacts.Length == pregnancyFromAges.Length );
							for (int i = 0; i < vlacts.Length; i++)
								entries.Add( new RdaEntry(
									RdaGroup.Lactation,
									pregnancyFromAges[i],
									pregnancyToAges[i],
									float.Parse( vlacts[i] )
									) );
							break;
					}
				}
				else if (reader.NodeType == XmlNodeType.EndElement
					&& reader.Name == closeTag) break;
			}
		}

		public float GetValue( RdaGroup type, int age )
		{
			// Missing when no group and age range match.
			float result = NutrientValues.Missing;
			// This is a linear scan. For example, Male at age 51 matches the 51 to 70 entry, while
			// age 200 matches nothing and returns Missing.
			foreach (RdaEntry e in entries)
			{
				// Entries are checked in read order and the first match wins. If a group appears
				// twice in the file, its first values are the ones used.
				if (e.Group == type && e.FromAge <= age && age <= e.ToAge)
				{
					result = e.Value;
					break;
				}
			}
			return result;
		}
	}
	
	// =======================================================================
	// Data item storage for the RDA values.
	// =======================================================================
	internal class RdaEntry
	{
		/// <summary>
		/// These fields are set only by the constructor in this code and are read by
		/// RdaTable.GetValue.
		/// </summary>
		public RdaGroup Group;
		public int FromAge;
		public int ToAge;
		public float Value;

		public RdaEntry( RdaGroup type, int fromAge, int toAge, float value )
		{
			Group = type;
			FromAge = fromAge;
			ToAge = toAge;
			Value = value;
		}
	}
}
