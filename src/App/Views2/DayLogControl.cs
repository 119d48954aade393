/*
 * A user control that shows a chart under a header. After the designer setup it builds its chart,
 * and it redraws that chart when the user reported as changed is the document's current user.
 */
using System.Drawing;
using System.Windows.Forms;

namespace App.Views2
{
	public partial class DayLogControl : System.Windows.Forms.UserControl
	{
		private const int ScrollMargin = 14;// this value depends in the window scale and scroll bar size
		private Controls.ChartHeader header;
		private System.Windows.Forms.Panel chartPanel;
		private Charting.DataSeries primarySeries;
		private Charting.DataSeries secondarySeries;
		private Charting.LabeledAxis axis;
		
		private System.ComponentModel.Container components = null;

		public DayLogControl()
		{
			InitializeComponent();
			InitializeChart();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{                               
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		public void HandleUserChanged(App.Model.UserProfile user)
		{
			// This is a reference comparison, so a change to any other profile leaves the chart as
			// it is.
			if (user == App.Model.AppHost.CurrentDocument.GetCurrentUser())
			{
				UpdateChart();
			}
		}

		public int GetHeaderHeight()
		{
			return header.GetHeaderBounds().Height;
		}
	}
}
