using System;
using ChartDateControls;

namespace Reports
{
	public class SimpleReport : ReportBase
	{
		private ReportOptionsPanel optionsPanel;
		public SimpleReport(string name, ReportContainer view) : base(name, view)
		{}

		//************ Setter- and getter methods

		private ReportOptionsPanel OptionsPanel
		{get {
				// The panel is created on first request and wired once, so Refresh always reloads
				// this report.
				if(this.optionsPanel == null)
				{
					this.optionsPanel = new ReportOptionsPanel();
					this.optionsPanel.Changed += new EventHandler(this.OnOptionsChanged);
				}
				return this.optionsPanel;
			}
		}
		#region Event handling
		/// <summary>
		/// Any options change rebuilds the whole report.
		/// </summary>
		public void OnOptionsChanged(object sender, EventArgs args)
		{
			this.LoadData();
		}
		#endregion

		//************ Class methods
		public override System.Windows.Forms.Control GetOptionsControl()
		{
			System.Windows.Forms.Control ret = this.OptionsPanel;
			return ret;
		}
	}
}
