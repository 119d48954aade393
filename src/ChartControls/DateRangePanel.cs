/*
 * A user control for chart settings: a date range, a chart type and an averaging period.
 * SetAvailableTypes fills the chart-type list, or hides it when given null. Choosing a preset
 * period moves the date filter's selection, and OnHasChanged raises SelectionChanged with the
 * panel as sender. Callers read back the chosen type, averaging period and date bounds through the
 * properties.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using App.Model;

namespace ChartControls
{
	public partial class DateRangePanel : UserControl
	{
		private Label label1;
		private ComboBox cbOptionDate;
		private ComboBox cbChartType;
		private Label lblChartType;
		private Button btnOptionDate;
		private Label label2;
		private Label label3;
		private ComboBox cbAveraging;
		private Label label4;
		private Container components = null;

		public event EventHandler SelectionChanged;

		public DateRangePanel()
		{
			this.InitializeComponent();
			this.InitializeLayout();
		}

		protected override void Dispose(bool disposing)
		{
			if ( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		public void SetAvailableTypes(ChartType[] types)
		{
			// Null only hides the label and list, leaving their old items in place for a later
			// call to replace.
			if (types == null)
			{
				lblChartType.Visible = false;
				cbChartType.Visible = false;
			}
			else
			{
				// Clearing first keeps repeated calls from piling up entries; an empty array
				// leaves the list visible and with no selected item.
				cbChartType.Items.Clear();
				foreach (ChartType type in types)
				{
					cbChartType.Items.Add(type);
				}
				// A non-empty array therefore always starts with its first element selected.
				if (cbChartType.Items.Count > 0)
					cbChartType.SelectedIndex = 0;
				lblChartType.Visible = true;
				cbChartType.Visible = true;
			}
		}

		private void cbOptionDate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			dateFilter.SelectPeriod((DateRange)cbOptionDate.SelectedItem);
		}

		private void OnHasChanged(object sender, System.EventArgs e)
		{
			if (SelectionChanged != null)
				SelectionChanged(this, EventArgs.Empty);
		}

		public ChartType SelectedType
		{
			get {return (ChartType)cbChartType.SelectedItem;}
		}

		public AveragingPeriod SelectedPeriod
		{
			// Items of the averaging combo box are cast to AveragingPeriod, so they must all be of
			// that type.
			get {return (AveragingPeriod)cbAveraging.SelectedItem;}
		}

		public DateTime StartDate
		{
			get {return dateFilter.SelectionStart;}
		}

		public DateTime EndDate
		{
			get {return dateFilter.SelectionEnd;}
		}

		/// <summary>
		/// The first day of the week that holds the start date.
		/// </summary>
		public DateTime ReferenceDate
		{
			get {return dateFilter.FirstVisibleDay;}
		}

		public DateTime LastDate
		{
			// Returns the same SelectionEnd value as EndDate.
			get {return dateFilter.SelectionEnd;}
		}
	}
}
