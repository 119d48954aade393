/*
 * Holds one user-entered reading as a kind, a float value and a unit, and moves it to and from
 * XML. WriteXml emits a Measurement element with Id, Value and Unit children. ReadXml takes those
 * children in any order until the end tag of the element the reader started on, and turns the
 * stored ids back into shared objects through MeasurementKind.FindById and
 * MeasurementUnit.GetById.
 */
using System;
using System.Globalization;
using System.Xml;
using Core;

namespace App.Model
{
	// =======================================================================
	// A single measurement entered by the user.
	// =======================================================================
	public class Measurement
	{
		#region Fields

		private MeasurementKind kind;
		private float amount;
		private MeasurementUnit unit;

		// Conversion strings.
		public const String ElementName = "Measurement";  // XmlFormat

		#endregion

		#region Constructor

		public Measurement()
		{
		}

		#endregion

		#region Properties

		public MeasurementKind Kind
		{
			get { return kind; }
			set { kind = value; }
		}
		public float Value
		{
			get { return amount; }
			set { amount = value; }
		}
		public MeasurementUnit Unit
		{
			get { return unit; }
			set { unit = value; }
		}

		#endregion

		#region Input/Output

		public void WriteXml( Document db, XmlWriter writer )
		{
			writer.WriteStartElement( "Measurement" );
			// Kind and Unit must be set before writing, since a Measurement fresh from the
			// constructor has both null and dereferencing them throws.
			writer.WriteElementString( "Id", kind.Id );
			// The invariant culture always writes a period as the decimal mark, which matches the
			// invariant parse in ReadXml.
			writer.WriteElementString( "Value", amount.ToString( CultureInfo.InvariantCulture ) );
			writer.WriteElementString( "Unit", unit.Id );
			writer.WriteEndElement();
		}

		public void ReadXml( Document db, XmlReader reader )
		{
			// The reader must stand on the opening element, because its name is the end tag the
			// loop waits for.
			String enclosingTag = reader.Name;
			while (reader.Read())
			{
				// Empty elements such as an empty Value tag are skipped, so the matching field
				// keeps whatever it held before.
				if (reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement)
				{
					// xsd says items can come in any order within measurement.
					switch (reader.Name)
					{
						case "Id":
							String mvid = reader.ReadString();
							kind = MeasurementKind.FindById( mvid );
							break;
						case "Value":
							amount = float.Parse( reader.ReadString(), CultureInfo.InvariantCulture );
							break;
						case "Unit":
							String unitId = reader.ReadString();
							unit = MeasurementUnit.GetById( unitId );
							break;
					}
				}
				else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == enclosingTag)
				{
					break;
				}
			}
		}
		#endregion
	}
}
