using Charting;

namespace ChartControls
{
	public class ViewPlugin
	{
		protected string pluginName;
		protected ChartView view;
		protected System.Globalization.CultureInfo culture;
		protected System.Globalization.DateTimeFormatInfo dateFormat;

		/// <summary>
		/// Culture and date format are captured once here and are not refreshed later.
		/// </summary>
		public ViewPlugin(string name, ChartView view)
		{
			pluginName = name;
			this.view = view;

			culture = System.Globalization.CultureInfo.CurrentCulture;
			dateFormat = culture.DateTimeFormat;
		}

		public string PluginName
		{
			get { return pluginName; }
		}

		public virtual System.Windows.Forms.Control GetOptionsControl()
		{
			System.Windows.Forms.Control info = null;
			return info;
		}

		public virtual string GetTooltip(IDataSet ds, int index)
		{
			string info = "";
			return info;
		}

		/// <summary>
		/// Overrides that call this start from an empty chart.
		/// </summary>
		public virtual void LoadData()
		{
			view.GetChart().ClearPlots();
		}

		/// <summary>
		/// Returns the name so list controls display the plugin by it.
		/// </summary>
		public override string ToString()
		{
			string info = PluginName;
			return info;
		}
	}
}
