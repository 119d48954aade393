/*
 * A user control holding the options for the simple diet report: a date range, plus check boxes
 * for the header, food lines, day totals, averages, nutrient columns, units and notes. Choosing a
 * date range only moves the date control's selection, and the Changed event fires only when
 * refresh is clicked. Each check box is exposed as a read-write property that the report reads
 * while it builds.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Core;
using ChartDateControls;
using App.Model;

namespace Reports
{
	public partial class ReportOptionsPanel : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Backing delegate for Changed. It stays null until a handler is added, which
		/// OnRefreshClick checks.
		/// </summary>
		private System.EventHandler changed;
		private System.Windows.Forms.ImageList imageList;

		private System.Windows.Forms.ComboBox dateRangeCombo;
		private System.Windows.Forms.CheckBox headerCheck;
		private System.Windows.Forms.CheckBox unitsCheck;
		private System.Windows.Forms.CheckBox nutrientsCheck;
		private System.Windows.Forms.CheckBox detailsCheck;
		private System.Windows.Forms.CheckBox totalsCheck;
		private System.Windows.Forms.Button refreshButton;
		private System.Windows.Forms.Label dateLabel;
		private System.Windows.Forms.CheckBox averagesCheck;
		private System.Windows.Forms.Label optionsLabel;
		private System.Windows.Forms.CheckBox notesCheck;
		private System.Windows.Forms.Label infoLabel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public event EventHandler Changed
		{
			add{ this.changed += value; }
			remove{ this.changed -= value; }
		}
		public ReportOptionsPanel()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			// Must follow InitializeComponent, which creates the combo this method fills.
			this.InitializeDateRanges();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Window initialization
		private void InitializeDateRanges()
		{
			this.dateRangeCombo.Items.Add(DateRange.CurrentDate);
			this.dateRangeCombo.Items.Add(DateRange.Today);
			this.dateRangeCombo.Items.Add(DateRange.Yesterday);
			this.dateRangeCombo.Items.Add(DateRange.SelectDate);
			this.dateRangeCombo.Items.Add(DateRange.ThisWeek);
			this.dateRangeCombo.Items.Add(DateRange.ThisMonth);
			this.dateRangeCombo.Items.Add(DateRange.Last7Days);
			this.dateRangeCombo.Items.Add(DateRange.Last30Days);
			this.dateRangeCombo.Items.Add(DateRange.Last60Days);
			this.dateRangeCombo.Items.Add(DateRange.AllRecorded);
			this.dateRangeCombo.Items.Add(DateRange.SelectRange);
			// Starts on the current date, unlike the nutrient filters, which start on all recorded
			// days.
			this.dateRangeCombo.SelectedItem = DateRange.CurrentDate;
		}

		#endregion

		#region Events
		private void OnDateRangeChanged(object sender, System.EventArgs e)
		{
			// The item is always one of the DateRange values added at start, so this cast holds.
			this.dateControl.SelectPeriod((DateRange)this.dateRangeCombo.SelectedItem);
		}
		private void OnRefreshClick(object sender, EventArgs e)
		{
			if(this.changed != null) this.changed(this, EventArgs.Empty);
		}
		#endregion

		/// <summary>
		/// Each Show property reads or sets its check box directly, so setting one changes both
		/// what the user sees and what the next build uses.
		/// </summary>
		public bool ShowTotals
		{get {return this.totalsCheck.Checked;} set{this.totalsCheck.Checked = value;}}
		public bool ShowAverages
		{get {return this.averagesCheck.Checked;} set{this.averagesCheck.Checked = value;}}
		public bool ShowHeader
		{get {return this.headerCheck.Checked;} set{this.headerCheck.Checked = value;}}
		public bool ShowDetails
		{get {return this.detailsCheck.Checked;} set{this.detailsCheck.Checked = value;}}
		public bool ShowNutrients
		{get {return this.nutrientsCheck.Checked;} set{this.nutrientsCheck.Checked = value;}}
		public bool ShowUnits
		{get {return this.unitsCheck.Checked;} set{this.unitsCheck.Checked = value;}}
		public bool ShowNotes
		{get {return this.notesCheck.Checked;} set{this.notesCheck.Checked = value;}}
		/// <summary>
		/// Both dates are read at build time from the date control's current selection.
		/// </summary>
		public System.DateTime FromDate{get {return this.dateControl.SelectionStart;}}
		public System.DateTime ToDate{get {return this.dateControl.SelectionEnd;}}
	}
}
