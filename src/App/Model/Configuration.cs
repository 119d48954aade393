/*
 * Stores preference values keyed by Setting and falls back to each setting's default when nothing
 * is stored. The typed getters and setters check the setting's declared type and all go through
 * GetValue and SetValue. SetValue passes each change, with its old and new value, to
 * AppHost.OnSettingChanged. WriteXml saves stored values as text, and ReadXml with LoadProperty
 * parses them back through SetValue, so loading also sends change notices.
 */
using System;

using System.Collections;

using System.Diagnostics;


using System.Xml;


using System.Web;






using System.Xml.Serialization;



using System.Xml.Schema;

using System.Xml.XPath;




using System.Data.Common;

using System.Data.Odbc;

using System.Data.OleDb;

using System.Drawing;



namespace App.Model
{
	/**
	* Preference properties class. Uses Setting class for enumeration.
	*/
	public class Configuration
	{
		/// <summary>
		/// Holds Setting23 through Setting30 in declaration order; Options returns this same array,
		/// not a copy, so a change made through either one shows in both.
		/// </summary>
		public Setting[] Settings = new Setting[] {
										Setting.Setting23,
										Setting.Setting24,
										Setting.Setting25,
										Setting.Setting26,
										Setting.Setting27,
										Setting.Setting28,
										Setting.Setting29,
										Setting.Setting30
									};

		public Setting[] Options {
			get {
				return Settings;
			}
		}

		/// <summary>
		/// Holds only values that were set or loaded. A setting missing here reads as its default
		/// and is left out of WriteXml.
		/// </summary>
		private Hashtable values;

		public Configuration() {
			values = new Hashtable();
		}

		/**
		* Reads a particular type of object
		*/
		protected object GetValue(Setting p) {
			// Hashtable indexing returns null for a missing key, so an absent setting and a
			// setting stored as null both give p.DefaultValue; for a reference-type default the
			// caller gets the default object itself.
			object temp = values[p];

			if (temp == null) {
				return p.DefaultValue;
			} else {
				return temp;
			}
		}

		/// <summary>
		/// After removal GetValue returns the default again and WriteXml skips the setting; unlike
		/// SetValue, this sends no change notice.
		/// </summary>
		public void Reset(Setting p) {
			values.Remove(p);
		}

		/**
		* Sets the specified object in <code>Setting</code>
		*/
		protected void SetValue(Setting p, object newValue) {
			// Debug.Assert is compiled only into DEBUG builds, so the typed setters below are what
			// keep stored values matching p.ValueType.
			System.Diagnostics.Debug.Assert(newValue.GetType() == p.ValueType);
			// The old value is read before storing so the notice can carry it; for a setting never
			// set it is the default, e.g. the first SetRectangle on WindowBounds reports an old
			// value of 0,0,800,600.
			object temp = GetValue(p);
			values[p] = newValue;
			AppHost.OnSettingChanged(p, temp, newValue);
		}

		/**
		* Returns an int <code>p</code>
		*/
		public int GetInt(Setting p) {
			System.Diagnostics.Debug.Assert(p.ValueType == typeof(int));
			return (int)GetValue(p);
		}

		/**
		* Sets the int <code>p</code> with value <code>v</code>.
		*/
		public void SetInt(Setting p, int v) {
			System.Diagnostics.Debug.Assert(p.ValueType == typeof(int));
			SetValue(p, v);
		}
					   
		public string GetString(Setting p) {
			System.Diagnostics.Debug.Assert(p.ValueType == typeof(string));
			return (string)GetValue(p);
		}
		
		public void SetString(Setting p, string v) {
			System.Diagnostics.Debug.Assert(p.ValueType == typeof(string));
			SetValue(p, v);
		}
		
		public bool GetBool(Setting p) {
			System.Diagnostics.Debug.Assert(p.ValueType == typeof(bool));
			return (bool)GetValue(p);
		}
		
		public void SetBool(Setting p, bool v) {
			System.Diagnostics.Debug.Assert(p.ValueType == typeof(bool));
			SetValue(p, v);
		}
		
		public DateTime GetDate(Setting p) {
			System.Diagnostics.Debug.Assert(p.ValueType == typeof(DateTime));
			return (DateTime)GetValue(p);
		}
		
		public void SetDate(Setting p, DateTime v) {
			System.Diagnostics.Debug.Assert(p.ValueType == typeof(DateTime));
			SetValue(p, v);
		}
		
		public System.Drawing.Rectangle GetRectangle(Setting p) {
			System.Diagnostics.Debug.Assert(p.ValueType == typeof(System.Drawing.Rectangle));
			return (System.Drawing.Rectangle)GetValue(p);
		}
		
		public void SetRectangle(Setting p, System.Drawing.Rectangle v) {
			System.Diagnostics.Debug.Assert(p.ValueType == typeof(System.Drawing.Rectangle));
			SetValue(p, v);
		}
		
		public System.Drawing.Color GetColor(Setting p) {
			System.Diagnostics.Debug.Assert(p.ValueType == typeof(System.Drawing.Color));
			return (System.Drawing.Color)GetValue(p);
		}
		
		public void SetColor(Setting p, System.Drawing.Color v) {
			System.Diagnostics.Debug.Assert(p.ValueType == typeof(System.Drawing.Color));
			SetValue(p, v);
		}

		public System.Drawing.Font GetFont(Setting p) {
			System.Diagnostics.Debug.Assert(p.ValueType == typeof(System.Drawing.Font));
			return (System.Drawing.Font)GetValue(p);
		}
		
		public void SetFont(Setting p, System.Drawing.Font v) {
			System.Diagnostics.Debug.Assert(p.ValueType == typeof(System.Drawing.Font));
			SetValue(p, v);
		}
		
		/// <summary>
		/// While ReportColumns has never been set, this returns the default list held by the
		/// Setting, so changing its widths changes that default.
		/// </summary>
		public ColumnList GetColumns(Setting p) {
			System.Diagnostics.Debug.Assert(p.ValueType == typeof(ColumnList));
			return (ColumnList)GetValue(p);
		}
		
		public void SetColumns(Setting p, ColumnList v) {
			System.Diagnostics.Debug.Assert(p.ValueType == typeof(ColumnList));
			SetValue(p, v);
		}
		
		public string[] GetStringArray(Setting p) {
			System.Diagnostics.Debug.Assert(p.ValueType == typeof(string[]));
			return (string[])GetValue(p);
		}
		
		public void SetStringArray(Setting p, string[] v) {
			System.Diagnostics.Debug.Assert(p.ValueType == typeof(string[]));
			SetValue(p, v);
		}

		public const string RootElement = "Configuration";
		public const string PropertyElement = "Property";

		/// <summary>
		/// Writes a Configuration element with one Property element per stored setting, in Registry
		/// order; the setting's Name is an attribute and its value is the element text.
		/// </summary>
		public void WriteXml(XmlWriter writer) {
			Trace.Assert(writer != null);

			writer.WriteStartElement(RootElement);

			foreach(Setting p in Setting.Registry) {
				if (values.Contains(p)) {
					object q = values[p];
					
					writer.WriteStartElement(PropertyElement);
					writer.WriteAttributeString("Name", p.Name);

					// Each branch turns the stored object into the text that the matching branch
					// of LoadProperty parses back.
					string value = "";
                    if (p.ValueType == typeof(int)) {
						int y = (int)q;
						value = String.Format("{0}", y);
					} else if (p.ValueType == typeof(string)) {
						value = (string)q;
					} else if (p.ValueType == typeof(bool)) {
						bool flag = (bool)q;
						value = String.Format("{0}", flag);
					} else if (p.ValueType == typeof(DateTime)) {
						DateTime date = (DateTime)q;
						value = String.Format("{0:yyyy/MM/dd}", date);
					} else if (p.ValueType == typeof(System.Drawing.Rectangle)) {
						System.Drawing.Rectangle rect = (System.Drawing.Rectangle)q;
						value = String.Format("{0},{1},{2},{3}", rect.X, rect.Y, rect.Width, rect.Height);
					} else if (p.ValueType == typeof(System.Drawing.Color)) {
						System.Drawing.Color color = (System.Drawing.Color)q;
						// Only red, green and blue are written, so alpha is lost and a reloaded
						// colour is fully opaque.
						value = String.Format("{0},{1},{2}", color.R, color.G, color.B);
					} else if (p.ValueType == typeof(System.Drawing.Font)) {
						System.Drawing.Font font = (System.Drawing.Font)q;
						// Written as name, size and the FontStyle flags cast to int, the order in
						// which LoadProperty splits them back.
						value = String.Format("{0},{1},{2}", font.Name, font.Size, (int)font.Style);
					} else if (p.ValueType == typeof(ColumnList)) {
						// Each pair is written as the id, a comma and a space, then the width,
						// with a bare comma between pairs: Date 80 and Name 160 give "Date,
						// 80,Name, 160".
						ColumnList arrayList = (ColumnList)q;
						value = "";
						for (int i=0; i<arrayList.Count; i++) {
							value = value + arrayList.GetId(i) + ", " + arrayList.GetWidth(i);
							if (i < arrayList.Count - 1) {
								value = value + ",";
							} 
						}
					} else if (p.ValueType == typeof(string[])) {
						string[] arrayList = (string[])q;
						for (int i=0; i<arrayList.Length; i++) {
							value = value + arrayList[i];
							if (i < arrayList.Length - 1) {
								value = value + ",";
							} 
						}
					}
					writer.WriteString(value);
					writer.WriteEndElement();
				}
			}
			writer.WriteEndElement();
		}
		
		/**
		* Loads the preferences from the specified xml document
		*/
		public void ReadXml(XmlReader reader) {
			// The reader should sit on the Configuration element; its name marks the matching end
			// element where reading stops.
			string lastElem = reader.Name;

			while (reader.Read()) {
				// Empty elements are skipped, so a self-closing Property leaves its setting
				// untouched.
				if (reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement) {
					switch (reader.Name) {
						case PropertyElement:
							string name = reader.GetAttribute("Name");
							string loadValue = reader.ReadString();
							LoadProperty(name, loadValue);
							break;
					}
				} else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == lastElem) {
					break;
				}
			}
		}

		/// <summary>
		/// Finds the setting by the Name attribute and parses the text according to its ValueType;
		/// each result is stored through SetValue, so a loaded value raises a change notice like
		/// any other set.
		/// </summary>
		void LoadProperty(String name, string s) {
			try {
				Setting p = (Setting)Setting.Registry.FindById(name);
				// A name with no registered setting is printed and skipped, so a file with unknown
				// properties still loads.
				if (p == null) {
					System.Console.WriteLine("Property: "+name+" not found");
					return;
				}

				if(p.ValueType == typeof(int)) {
					int y = int.Parse(s);
					SetValue(p, y);
				} else if(p.ValueType == typeof(string)) {
					SetValue(p, s);
				} else if(p.ValueType == typeof(bool)) {
					bool flag = bool.Parse(s);
					SetValue(p, flag);
				} else if(p.ValueType == typeof(DateTime)) {
					System.Globalization.DateTimeFormatInfo datetime = new System.Globalization.DateTimeFormatInfo();
					datetime.LongDatePattern = "yyyy/MM/dd";

					DateTime date = DateTime.Parse(s, datetime);
					SetValue(p, date);
				} else if(p.ValueType == typeof(System.Drawing.Rectangle)) {
					string[] values = s.Split(',');
					System.Drawing.Rectangle rect = new Rectangle(int.Parse(values[0]), int.Parse(values[1]), 
								  int.Parse(values[2]), int.Parse(values[3])); 
					SetValue(p, rect);
				} else if(p.ValueType == typeof(System.Drawing.Color)) {
					string[] values = s.Split(',');
					System.Drawing.Color color = Color.FromArgb(int.Parse(values[0]), int.Parse(values[1]), int.Parse(values[2])); 
					SetValue(p, color);
				} else if(p.ValueType == typeof(System.Drawing.Font)) {
					string[] values = s.Split(',');
					System.Drawing.Font font = new Font(values[0], float.Parse(values[1]), (FontStyle)int.Parse(values[2])); 
					SetValue(p, font);
				} else if(p.ValueType == typeof(ColumnList)) {
					// Splitting on commas yields ids and widths in turn, and int.Parse accepts the
					// leading space before each width: "Date, 80,Name, 160" becomes Date 80 and
					// Name 160. Length/2 pairs are read, so a trailing id with no width is dropped
					// and empty text gives an empty list.
					string[] values = s.Split(',');
					ColumnList arrayList = new ColumnList();
					for(int i=0; i<values.Length/2; i++) {
						arrayList.Add(int.Parse(values[i*2+1]), values[i*2]);
					}
					SetValue(p, arrayList);
				} else if(p.ValueType == typeof(string[])) {
					string[] values = s.Split(',');
					SetValue(p, values);
				}
			} catch (Exception e) {
				System.Console.WriteLine(e);
			}
		}
	}
}
