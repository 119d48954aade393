/*
 * Carries a registration name and key and writes or reads them as a Registration element with Name
 * and Key children.
 */
using System.Xml;
using System.Security.Cryptography;

namespace App.Model
{
	/// <summary>
	/// General description of Registration.
	/// </summary>
	public class RegistrationData
	{
		public const string Registration = "Registration";
		
		private string name;
		private string key;

		public RegistrationData()
		{
			name = "";
			key = "";
		}

		public string Name 
		{
			get	{return name;}
			set {name = value;}
		}
		public string Key
		{
			get {return key;}
			set {key = value;}
		}

		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement(Registration);
			writer.WriteElementString("Name", name);
			writer.WriteElementString("Key", key);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Must be called with the reader on the start element; it reads until the end tag with
		/// that same name, so later sibling elements stay unread. Unknown and empty child elements
		/// are skipped and leave the field's current value, which is an empty string after
		/// construction.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			string endlement = reader.Name;
			
			while(reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement)
				{
					switch (reader.Name)
					{
						case "Name":
							name = reader.ReadString();
							break;
						case "Key":
							key = reader.ReadString();
							break;
					}
				}
				else if (reader.NodeType == XmlNodeType.EndElement)
				{
					if (reader.Name == endlement) break;
				}
			}
		}
	}
}
