/*
 * Defines the fixed set of preference keys as static Setting instances, each with a string name, a
 * default value and the Type its value must have. Each construction adds the instance to Registry.
 * Configuration walks Registry to save values in declaration order and looks settings up in it by
 * name to load them. Configuration stores values per Setting, checks them against ValueType and
 * falls back to DefaultValue when nothing is stored.
 */
using System;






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
	/// <summary>
	/// Because we need to have a codified way to store preferences, this enum class
	/// is used to ensure that all preferences are uniform.
	/// </summary>
	public class Setting: Core.NamedItem 
	{
		/// <summary>
		/// Static fields initialize in textual order, so Registry must stay above every Setting
		/// field; otherwise the constructors would add to a null list.
		/// </summary>
		public readonly static Core.NamedItemList Registry = new Core.NamedItemList();

		/// <summary>
		/// The first argument is the key written to the XML and matched again on load, so
		/// reordering fields changes the save order but not the load matching.
		/// </summary>
		public static Setting Setting01   = new Setting("x6", 0, typeof(int));
		public static Setting LastFile = new Setting("x8", "", typeof(string));
		
		public static Setting AutoOpenLastFile = new Setting("x10", false, typeof(bool));

		public static Setting RecentFileNames = new Setting("x12", new string[0], typeof(string[]));
		public static Setting MetricUnitName  = new Setting("x14", "g", typeof(string));
		public static Setting EnglishUnitName     = new Setting("x16", "oz", typeof(string));
		public static Setting ReportDecimalPlaces  = new Setting("x18", 0, typeof(int));

		public static Setting ChartFirstPoint     = new Setting("x20", 0, typeof(int));
		public static Setting ChartLastPoint        = new Setting("x22", 0, typeof(int));
		/// <summary>
		/// After a save and load, these colours come back built from RGB with alpha 255, so they no
		/// longer compare equal to the named colour they started as.
		/// </summary>
		public static Setting ReportTextColor        = new Setting("x24", Color.Black, typeof(Color));
		public static Setting ReportHeaderLineColor        = new Setting("x26", Color.Gray, typeof(Color));


		public static Setting ReportTitleColor   = new Setting("x28", Color.Navy, typeof(Color));
		public static Setting ReportHeaderColor  = new Setting("x30", Color.Navy, typeof(Color));
		public static Setting ReportLineColor     = new Setting("x32", Color.LightGray, typeof(Color));
		public static Setting Setting15     = new Setting("x34", 42, typeof(int));
		public static Setting Setting16   = new Setting("x36", 53, typeof(int));

		public static Setting Setting17    = new Setting("x38", false, typeof(bool));
		public static Setting Setting18     = new Setting("x40", 0, typeof(int));
		public static Setting Setting19  = new Setting("x42", 0, typeof(int));
		public static Setting Setting20    = new Setting("x44", 0, typeof(int));
		public static Setting Setting21 = new Setting("x46", 0, typeof(int));


		public static Setting Setting22       = new Setting("x48", 100, typeof(int));
		public static Setting Setting23       = new Setting(null, 0, typeof(int));
		public static Setting Setting24       = new Setting("x51", 0, typeof(int));
		public static Setting Setting25        = new Setting("x53", 0, typeof(int));
		public static Setting Setting26 = new Setting(null, 0, typeof(int));
		public static Setting Setting27 = new Setting(null, 14, typeof(int));

		public static Setting Setting28     = new Setting("x55", 0, typeof(int));
		public static Setting Setting29     = new Setting("x57", false, typeof(bool));
		public static Setting Setting30    = new Setting("x59", Rectangle.Empty, typeof(System.Drawing.Rectangle));

		/// <summary>
		/// Without a saved value the window bounds are 800 by 600 at 0,0; a saved value comes back
		/// from text such as 0,0,800,600.
		/// </summary>
		public static Setting WindowBounds   = new Setting("x61", new Rectangle(0, 0, 800, 600), typeof(Rectangle));
		public static Setting WindowMaximized        = new Setting("x63", false, typeof(bool));
		public static Setting ToolBarVisible      = new Setting("x65", true, typeof(bool));
		public static Setting StatusBarVisible      = new Setting("x67", true, typeof(bool));


		public static Setting NavigatorVisible  = new Setting("x69", true, typeof(bool));
		/// <summary>
		/// The default is one Font created when the type initializes, and every Configuration that
		/// has no stored font returns it.
		/// </summary>
		public static Setting DisplayFont   = new Setting("x71", new Font("Microsoft Sans Serif", 8.25f), typeof(System.Drawing.Font));
		public static Setting FoodListWidth     = new Setting("x73", 260, typeof(int));
		public static Setting FoodListVisible  = new Setting("x75", true, typeof(bool));
		public static Setting FoodDetailHeight   = new Setting("x77", -1, typeof(int));

		public static Setting FoodDetailVisible     = new Setting("x79", true, typeof(bool));
		/// <summary>
		/// DefaultColumns runs once here, so every Configuration without a saved column list shares
		/// this one ColumnList.
		/// </summary>
		public static Setting ReportColumns    = new Setting("x81", DefaultColumns(), typeof(ColumnList));
		public static Setting ExerciseListWidth  = new Setting("x84", 260, typeof(int));
		public static Setting ExerciseListVisible      = new Setting("x86", true, typeof(bool));

		public static Setting ExerciseDetailHeight      = new Setting("x88", -1, typeof(int));
		public static Setting ExerciseDetailVisible    = new Setting("x90", true, typeof(bool));
		public static Setting Setting46        = new Setting("x92", 5f, typeof(float));
		public static Setting MeasurementDetailHeight     = new Setting("x94", 200, typeof(int));

		public static Setting MeasurementDetailVisible  = new Setting("x96", true, typeof(bool));
		public static Setting Setting49     = new Setting("x98", 40f, typeof(float));
		public static Setting ChartSidebarWidth         = new Setting("x100", 0, typeof(int));
		public static Setting ChartSidebarVisible     = new Setting("x101", true, typeof(bool));
		public static Setting ChartOptionsVisible            = new Setting("x104", true, typeof(bool));

		public static Setting ReportListWidth   = new Setting("x106", 0, typeof(int));
		public static Setting ReportListVisible   = new Setting("x108", true, typeof(bool));
		public static Setting ReportOptionsVisible     = new Setting("x110", true, typeof(bool));
		public static Setting Setting56  = new Setting("x112", 0, typeof(int));
		public static Setting Setting57  = new Setting("x114", 0, typeof(int));

		public static Setting Setting58    = new Setting("x116", "", typeof(string));
		public static Setting Setting59     = new Setting("x118", "", typeof(string));

		/// <summary>
		/// Returned as is when Configuration has no stored value, so a reference-type default is
		/// shared, not copied.
		/// </summary>
		private object defaultValue;
		private Type valueType;


		/// <summary>
		/// The constructor is private, so the static fields above are the only instances; the name
		/// fills both base constructor arguments, and the instance is registered before its own
		/// fields are set.
		/// </summary>
		private Setting(string name, object defaultValue, Type type) : base(name, name) {
			Registry.Add(this);
			this.defaultValue = defaultValue;
			this.valueType = type;
		}

		/// <summary>
		/// The setter changes the default for every Configuration at once, because settings are
		/// shared statics; stored values stay as they are.
		/// </summary>
		public object DefaultValue {
			get {
				return defaultValue;
			}
			set {
				this.defaultValue = value;
			}
		}

		/// <summary>
		/// Fixed at construction; Configuration's typed accessors assert against it, and its save
		/// and load choose their text format by it.
		/// </summary>
		public Type ValueType {
			get {
				return valueType;
			}
		}

		/// <summary>
		/// Report columns before anything is saved: three leading columns, then the nutrient ids
		/// shown by default.
		/// </summary>
		private static ColumnList DefaultColumns() {
			// Seven columns in display order, with a total width of 80 + 160 + 60 + 4 × 60 = 540.
			ColumnList columns = new ColumnList();
			columns.Add(80, "Date");
			columns.Add(160, "Name");
			columns.Add(60, "Qty");
			columns.Add(60, "Calories");
			columns.Add(60, "TotalFat");
			columns.Add(60, "Carbohydrate");
			columns.Add(60, "Protein");
			return columns;
		}
	}
	
}
