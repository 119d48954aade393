/*
 * Hosts the measurement chart and redraws it when the current document's user changes or a refresh
 * event arrives. Owner returns the MeasurementPanel, which hands itself over through SetOwner
 * during its setup.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MeasurementUi
{
	public
	partial class MeasurementChartHost: UserControl
	{
		const int ChartMargin = 60;

    Charting.DataSeries series;
    Charting.LabeledAxis xAxis;
    Charting.LabeledAxis yAxis;
		Charting.ChartArea chartArea;
		
	MeasurementPanel owner;
	App.Model.MeasurementKind measurement;

		private System.ComponentModel.Container components = null;

		public
		MeasurementChartHost()
		{
			this.InitializeComponent();
			FinishSetup();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		public
		void OnUserChanged(App.Model.UserProfile user)
		{
			// Changes to any other user leave the chart as it is.
			if (user == App.Model.AppHost.CurrentDocument.GetCurrentUser())
				UpdateChart();
		}

	public
	MeasurementPanel Owner
	{
	  get
	  {
      return owner;
    }
  }
		
		void OnRefresh(object sender, EventArgs args)
		{
      UpdateChart();
		}
	}
}
