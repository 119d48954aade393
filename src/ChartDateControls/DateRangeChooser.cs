/*
 * Lets the user pick a date range for charts, either from eight presets in the Show list or from
 * two date pickers when Custom Date Range is chosen, and pick a chart type from a second list.
 * Each Show choice yields a start and an end, which go to SetRange. SetRange orders the pair,
 * copies it into both pickers and raises RangeChanged. The settingValues flag is up during
 * SetRange, so the picker notifications it triggers are ignored. A user edit of a picker re-enters
 * SetRange with both pickers' values.
 */
using System;

namespace ChartDateControls {
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using App.Model;

[Description ( "A user control for selecting date ranges suitable for displaying charts." )]
public class DateRangeChooser
: UserControl {

	/// <summary>
	/// Indices of the Show list's items, in the order InitializeComponent adds them;
	/// ShowCombo_SelectedIndexChanged switches on them.
	/// </summary>
	public const int
		Today = 0,
		ThisWeek = 1,
		ThisMonth = 2,
		Last7Days = 3,
		Last30Days = 4,
		Last60Days = 5,
		AllDates = 6,
		CustomRange = 7;

	[Category ( "Action" )]
	[Description ( "Raised when the date range has changed." )]
	public event EventHandler
	RangeChanged;

	[Category ( "Action" )]
	[Description ( "Raised when the chart type has changed." )]
	public event EventHandler
	ChartTypeChanged;

	private NotifyingDatePicker
	calTo;

	private System.Windows.Forms.Label
	lblTo;

	private NotifyingDatePicker
	calFrom;

	private System.Windows.Forms.Label
	lblFrom;

	private System.Windows.Forms.Label
	lblShow;

	private System.Windows.Forms.ComboBox
	cmbShow;

	/// <summary>
	/// Taken from the current culture in Initialize; its FirstDayOfWeek decides where This Week
	/// starts.
	/// </summary>
	protected System.Globalization.CultureInfo
	culture;

	protected System.Globalization.DateTimeFormatInfo
	dateTimeFormat;

	/// <summary>
	/// The ordered range last passed through SetRange, returned by FromDate and ToDate; each keeps
	/// its time of day.
	/// </summary>
	private DateTime
	rangeStart;

	private DateTime
	rangeEnd;

	// Signals when we are programmatically setting our values.
	private bool
	settingValues;

	// Chart types.
	private System.Windows.Forms.ComboBox
	cmbChartType;

	private System.Windows.Forms.Label
	lblChartType;

private System.ComponentModel.Container components = null;

public DateRangeChooser() {
	InitializeComponent();
	Initialize();
}

protected override void Dispose(bool disposing) {
	if ( disposing && components != null ) {
		components.Dispose();
	}
	base.Dispose( disposing );
}

private void InitializeComponent() {
	this.calTo = new NotifyingDatePicker();
	this.lblTo = new System.Windows.Forms.Label();
	this.calFrom = new NotifyingDatePicker();
	this.lblFrom = new System.Windows.Forms.Label();
	this.lblShow = new System.Windows.Forms.Label();
	this.cmbShow = new System.Windows.Forms.ComboBox();
	this.cmbChartType = new System.Windows.Forms.ComboBox();
	this.lblChartType = new System.Windows.Forms.Label();
	this.SuspendLayout();
	// 
	// calTo_
	// 
	this.calTo.Enabled = false;
	this.calTo.Location = new System.Drawing.Point( 256, 33 );
	this.calTo.Name = "calTo_";
	this.calTo.Size = new System.Drawing.Size( 160, 20 );
	this.calTo.TabIndex = 15;
	this.calTo.Value = new System.DateTime(2002, 11, 28, 11, 57, 57, 277);
	this.calTo.DropDown += new System.EventHandler(this.OnControlsDropDown);
	this.calTo.CloseUp += new System.EventHandler(this.OnControlsCloseUp);
	this.calTo.UserValueChanged += new System.EventHandler(this.OnToDateChanged);
	// 
	// lblTo_
	// 
	this.lblTo.AutoSize = true;
	this.lblTo.Location = new System.Drawing.Point( 224, 37 );
	this.lblTo.Name = "lblTo_";
	this.lblTo.Size = new System.Drawing.Size(21, 13);
	this.lblTo.TabIndex = 17;
	this.lblTo.Text = "To:";
	// 
	// calFrom_
	// 
	this.calFrom.Enabled = false;
	this.calFrom.Location = new System.Drawing.Point( 56, 33 );
	this.calFrom.Name = "calFrom_";
	this.calFrom.Size = new System.Drawing.Size( 160, 20 );
	this.calFrom.TabIndex = 14;
	this.calFrom.Value = new System.DateTime(2002, 11, 28, 11, 57, 57, 287);
	this.calFrom.DropDown += new System.EventHandler(this.OnControlsDropDown);
	this.calFrom.CloseUp += new System.EventHandler(this.OnControlsCloseUp);
	this.calFrom.UserValueChanged += new System.EventHandler(this.OnFromDateChanged);
	// 
	// lblFrom_
	// 
	this.lblFrom.AutoSize = true;
	this.lblFrom.Location = new System.Drawing.Point( 11, 37 );
	this.lblFrom.Name = "lblFrom_";
	this.lblFrom.Size = new System.Drawing.Size( 34, 13 );
	this.lblFrom.TabIndex = 16;
	this.lblFrom.Text = "From:";
	// 
	// label1
	// 
	this.lblShow.AutoSize = true;
	this.lblShow.Location = new System.Drawing.Point( 11, 9 );
	this.lblShow.Name = "label1";
	this.lblShow.Size = new System.Drawing.Size( 36, 13 );
	this.lblShow.TabIndex = 18;
	this.lblShow.Text = "Show:";
	// 
	// cmbShow_
	// 
	this.cmbShow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
	this.cmbShow.Items.AddRange ( new object[] {
										  "Today",
										  "This Week",
										  "This Month",
										  "Last 7 Days",
										  "Last 30 Days",
										  "Last 60 Days",
										  "All Dates",
										  "Custom Date Range"} );
	this.cmbShow.Location = new System.Drawing.Point( 56, 5 );
	this.cmbShow.Name = "cmbShow_";
	this.cmbShow.Size = new System.Drawing.Size( 160, 21 );
	this.cmbShow.TabIndex = 19;
	this.cmbShow.SelectedIndexChanged += new System.EventHandler(this.ShowCombo_SelectedIndexChanged);
	// 
	// cmbChartType_
	// 
	this.cmbChartType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
	this.cmbChartType.Location = new System.Drawing.Point( 296, 5 );
	this.cmbChartType.Name = "cmbChartType_";
	this.cmbChartType.Size = new System.Drawing.Size( 120, 21 );
	this.cmbChartType.TabIndex = 21;
	this.cmbChartType.SelectedIndexChanged += new System.EventHandler( this.OnChartTypeChanged );
	// 
	// lblChartType_
	// 
	this.lblChartType.AutoSize = true;
	this.lblChartType.Location = new System.Drawing.Point( 224, 9 );
	this.lblChartType.Name = "lblChartType_";
	this.lblChartType.Size = new System.Drawing.Size( 63, 13 );
	this.lblChartType.TabIndex = 20;
	this.lblChartType.Text = "Chart Type:";
	// 
	// ChartDateChooser
	// 
	this.Controls.AddRange ( new System.Windows.Forms.Control[] {
											   this.cmbChartType,
											   this.lblChartType,
											   this.cmbShow,
											   this.lblShow,
											   this.lblTo,
											   this.lblFrom,
											   this.calTo,
											   this.calFrom} );
	this.Name = "ChartDateChooser";
	this.Size = new System.Drawing.Size( 424, 56 );
	this.ResumeLayout( false );

}
		
// Called to initialize this object before it is shown.
private void Initialize() {
	culture = System.Globalization.CultureInfo.CurrentCulture;
	dateTimeFormat = culture.DateTimeFormat;
	// Selecting This Week here runs ShowCombo_SelectedIndexChanged during construction, so a range
	// is set before any outside RangeChanged handler can be attached.
	cmbShow.SelectedIndex = 1;
}

/// <summary>
/// A null array hides the chart type label and list; otherwise the list is refilled and its first
/// item selected, which raises ChartTypeChanged through OnChartTypeChanged when the selection
/// changes.
/// </summary>
public void SetChartTypes( ChartType[] types ) {
	if ( types == null ) {
		lblChartType.Visible = false;
		cmbChartType.Visible = false;
		return;
	}

	cmbChartType.Items.Clear();
	foreach ( ChartType item in types ) {
		cmbChartType.Items.Add( item );
	}
	cmbChartType.SelectedIndex = 0;

	lblChartType.Visible = true;
	cmbChartType.Visible = true;
}

// Called when the user changes the value of the drop-down list.
private void ShowCombo_SelectedIndexChanged( object sender, System.EventArgs e ) {
	// All three start at the same instant, so Today yields a zero-length range and every computed
	// preset keeps the current time of day.
	DateTime
		now		   = DateTime.Now,
		start	   = now,
		end		   = now;
	
	switch ( cmbShow.SelectedIndex ) {
		case Today: {
			// Today
			break;
		} case ThisWeek: {
			// This week.
			while ( now.DayOfWeek != dateTimeFormat.FirstDayOfWeek ) {
				// Go back to the first day of the week.
				now = now.AddDays( -1 );
			}
			
			// The loop steps back at most six days; e.g. on a Thursday with Sunday as the first
			// day, start is that Sunday and end the following Saturday.
			start = now;
			end   = now.AddDays( 6 );   // Go forward to the last day.
			
			break;
		} case ThisMonth: {
			// This month
			now = now.AddDays( 1 - now.Day );
			// now is on day 1 at this point: on March 15, adding 1 - 15 = -14 days gives March 1;
			// then adding a month and subtracting a day gives March 31.
			start = now;
			now = now.AddMonths(1);
			now = now.AddDays( -1 );
			end = now;
			break;
		} case Last7Days: {
			// Last 7 days.
			start = now;
			// Start is today and end lies six days back; SetRange swaps them, so the range covers
			// seven calendar days ending today, as in the 30 and 60 day cases below.
			now = now.AddDays( -6 );
			end = now;
			break;
		} case Last30Days: {
			start = now;
			now = now.AddDays( -29 );
			end = now;
			break;
		} case Last60Days: {
			// Last 60 days.
			start = now;
			now = now.AddDays( -59 );
			end = now;
			break;
		} case AllDates: {
			// ALl dates.
			UserProfile profile = AppHost.CurrentDocument.GetCurrentUser();
			// With no entries, now stays the current time and the range collapses to this instant;
			// otherwise the range starts at the date of the entry at index 0.
			if ( profile.Entries.Count > 0 ) {
				DayEntry first = profile.Entries.GetAt(0);
				now = first.Date;
			}
			start = now;
			end = DateTime.Now;
			break;
		} case CustomRange: {
			// Custom date range.
			start = calFrom.Value;
			end = calTo.Value;
			break;
		}
	}

	// Enable/disable the dates controls and we're done.
	if ( cmbShow.SelectedIndex == CustomRange ) {
		calFrom.Enabled = true;
		calTo.Enabled = true;
	} else {
		calFrom.Enabled = false;
		calTo.Enabled = false;
	}
		
	SetRange ( start, end );
}

// Sets the items to be displayed in the combobox.
public void SelectPreset( int index ) {
	cmbShow.SelectedIndex = index;
}

// Sets the custom date range.
public void SetRange( DateTime fromDate, DateTime toDate ) {
	// Raised before the pickers are assigned, so OnFromDateChanged and OnToDateChanged ignore the
	// change events those assignments cause.
	settingValues = true;
	
	// Ordering compares calendar days only, so on the same day a fromDate later in the day than
	// toDate is kept as given.
	if ( fromDate.Date <= toDate.Date ) {
		rangeStart = fromDate;
		rangeEnd = toDate;
	} else {
		rangeStart = toDate;
		rangeEnd = fromDate;
	}

	calFrom.Value = rangeStart;
	calTo.Value = rangeEnd;

	if ( RangeChanged != null ) {
		RangeChanged( this, EventArgs.Empty );
	}
	
	settingValues = false;
}

// Called when the user changes the date.
private void OnFromDateChanged(object sender, System.EventArgs e) {
	if ( ! settingValues ) {
		DateTime d = calFrom.Value;
		
		// When the new start falls on a later day than the end, the end picker takes the same
		// value; that assignment can itself reach OnToDateChanged, which finds the pair in order.
		if ( d.Date > calTo.Value.Date ) {
			// Make the dates contiguous.
			calTo.Value = calFrom.Value;
		}

		SetRange( calFrom.Value, calTo.Value );
	}
}

// Called when the user changes the date.
private void OnToDateChanged(object sender, System.EventArgs e) {
	if ( ! settingValues ) {
		// Keep dates in order.
		DateTime d = calFrom.Value;
		
		if ( d.Date > calTo.Value.Date ) {
			calFrom.Value = calTo.Value;
		}
		
		SetRange( calFrom.Value, calTo.Value );
	}
}

// Called when the user selects a different chart type.
private void OnChartTypeChanged(object sender, EventArgs e) {
	if ( ChartTypeChanged != null ) {
		ChartTypeChanged( this, EventArgs.Empty );
	}
}

// Called when our drop down is about to activate.
private void OnControlsDropDown(object sender, System.EventArgs e) {}

// Called when our drop down is about to deactivate.
private void OnControlsCloseUp(object sender, System.EventArgs e) {}

public ChartType
SelectedChartType {
	get {
		return (ChartType)cmbChartType.SelectedItem;
	}
}

public DateTime FromDate {
	get {
		return rangeStart;
	}
}

public DateTime ToDate {
	get {
		return rangeEnd;
	}
}
}

}
