/*
 * Holds two quantities, from and to, each with a unit, and reads and writes them as a Portion XML
 * element. Quantities are written as invariant-culture text and units by their id. On load the ids
 * are resolved through MeasurementUnit.GetOrAddById. The reader overwrites each field it finds, so
 * a Portion made by the parameterless constructor keeps 1 and null for any missing field.
 */
using System;
using System.Globalization;

using System.Xml;





namespace App.Model
{
	public class Portion: ICloneable {
		public const string PortionElement = "Portion";

		float fromQty;
		MeasurementUnit fromUnit;
		float toQty;
		MeasurementUnit toUnit;

		public Portion(float fromQty, 
					 MeasurementUnit fromUnit, 
					 float toQty, 
					 MeasurementUnit toUnit) {
			this.fromQty = fromQty;
			this.fromUnit = fromUnit;
			this.toQty = toQty;
			this.toUnit = toUnit;
		}

		/// <summary>
		/// One of nothing to one of nothing; the reader fills in the values.
		/// </summary>
		public Portion() : this(1, null, 1, null) {
		}

		/// <summary>
		/// The copy shares the same MeasurementUnit objects; only the four fields are duplicated.
		/// </summary>
		public object Clone() {
			return new Portion(fromQty, fromUnit, toQty, toUnit);
		}

		/// <summary>
		/// The quantities must be exactly equal as floats, so values reached by different
		/// arithmetic may fail to match, and a null argument throws.
		/// </summary>
		public bool Matches(Portion c) {
			if (fromQty == c.fromQty && fromUnit == c.fromUnit && toQty == c.toQty && toUnit == c.toUnit)
				return true;
			return false;
		}

		public float FromQty {
			get {
				return fromQty;
			}
			set {
				fromQty = value;
			}
		}
		public MeasurementUnit FromUnit {
			get {
				return fromUnit;
			}
			set {
				fromUnit = value;
			}
		}
		public float ToQty {
			get {
				return toQty;
			}
			set {
				toQty = value;
			}
		}
		public MeasurementUnit ToUnit {
			get {
				return toUnit;
			}
			set {
				toUnit = value;
			}
		}

		
		/// <summary>
		/// Both units must be non-null before writing, because each one's Id is read directly.
		/// </summary>
		public void WriteXml(Document db, XmlWriter writer, bool longForm) {
			writer.WriteStartElement(PortionElement);

			// Quantities are written with the invariant culture and read back the same way, so files
			// move between cultures.
			writer.WriteElementString("FromQty", fromQty.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("FromUnit", fromUnit.Id);
			writer.WriteElementString("ToQty", toQty.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("ToUnit", toUnit.Id);
			
			writer.WriteEndElement();
		}


		public void ReadXml(Document db, XmlReader reader, bool longForm) {
			string lastElem = reader.Name;

			while (reader.Read()) {
				XmlNodeType type = reader.NodeType;
				// Children with other names, and empty children, are passed over and leave their
				// fields as they were; the loop stops at the end tag of the element the reader
				// started on.
				if (type == XmlNodeType.Element && !reader.IsEmptyElement) {
					switch (reader.Name) {
						case "FromQty":
							fromQty = float.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
							break;
						case "FromUnit":
							fromUnit = MeasurementUnit.GetOrAddById(reader.ReadString());
							break;
						case "ToQty":
							toQty = float.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
							break;
						case "ToUnit":
							toUnit = MeasurementUnit.GetOrAddById(reader.ReadString());
							break;
					}
				} else if (type == XmlNodeType.EndElement && reader.Name == lastElem) {
					break;
				}
			}
		}
	}
}
