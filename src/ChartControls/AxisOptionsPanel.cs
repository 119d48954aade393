/*
 * A user control that gathers axis options for a chart: a date range, a measurement unit and a
 * check box. Picking a preset period in the period combo box moves the date filter's selection to
 * that range. OnHasChanged raises SelectionChanged with the panel as sender for whatever control
 * events are wired to it. Callers read the choices back through StartDate, EndDate, Unit and
 * IsChecked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using App.Model;

namespace ChartControls
{
	public partial class AxisOptionsPanel : UserControl
	{
		public const int ModeNone = 0;
		public const int ModeFirst = 1;
		public const int ModeSecond = 2;
		public const int ModeThird = 3;
		public const int ModeFourth = 4;

		public event EventHandler SelectionChanged;
        private Label label2;
        private Label label1;
        private Button btnOptionDate;
        private ComboBox cbUnits;
        private Label lblUnits;
        private ComboBox cbOptionDate;
        private Label label3;
        private CheckBox checkBox1;
	    private Container components = null;
		public AxisOptionsPanel()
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

		private void cbOptionDate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Items of the period combo box are cast to DateRange, so any other item type throws
			// InvalidCastException here.
			this.dateFilter.SelectPeriod((DateRange)cbOptionDate.SelectedItem);
		}

		private void OnHasChanged(object sender, System.EventArgs e)
		{
			if (SelectionChanged != null)
				SelectionChanged(this, EventArgs.Empty);
		}

		public DateTime StartDate
		{
			get { return this.dateFilter.SelectionStart; }
		}

		public DateTime EndDate
		{
			get { return this.dateFilter.SelectionEnd; }
		}

		public MeasurementUnit Unit
		{
			// The unit is looked up by the selected item's text, so the unit combo box must hold
			// strings.
			get { return MeasurementUnit.FindByName((string)this.cbUnits.SelectedItem); }
		}

		public bool IsChecked
		{
			get { return this.checkBox1.Checked; }
		}
	}
}
