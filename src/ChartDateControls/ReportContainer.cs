using System;

namespace ChartDateControls {
using System;
using System.ComponentModel;
using System.Windows.Forms;

using App.Model;
using Reports;
using BrowserViews;

[DesignTimeVisible(false)]
public partial class ReportContainer
: UserControl, Core.IActionHandler {

	private Panel
	listPanel;

	private Splitter
	splitter;

	private Panel
	optionsPanel;

	private ReportBase
	currentReport;

	private Control
	optionsControl;

	private Panel
	topPanel;

	private Panel
	bottomPanel;

private System.ComponentModel.Container components = null;
	
// Controls whether the options box should be showing.
private bool
optionsVisible;

// Chart types.
private System.Windows.Forms.ListBox
reportList;

private HtmlBrowser
browser;

private DateRangeChooser
dateChooser;

public ReportContainer() {
	// Required designer variable.
	components = null;

	this.InitializeComponent();
	this.Initialize();
}

protected override void Dispose( bool disposing )
{
	if( disposing && components != null ) {
		components.Dispose();
	}
	base.Dispose( disposing );
}

// Called when the chart view needs to update itself with anything
// new, and redraw itself.
private void RefreshReport() {
	// Both call sites require a report to be selected first. currentReport is null until the
	// report list sets it.
	currentReport.LoadData();
	browser.Invalidate();
}

// Called when the user has changed the date selection.
private void OnDateRangeChanged(object sender, EventArgs args) {
	currentReport.LoadData();
	browser.Invalidate();
}

// Implement IActionHandler interface.
public void DoAction( object sender, Core.ActionId id, object tag ) {

// Each action id below runs the body written under it. The ids are routed as written, so a menu
// item's meaning is decided by this switch and not by the id's name.
switch (id) {

case Core.ActionId.Close: {
	browser.Print( true );
	break;
}

case Core.ActionId.PrintPreview: {
	browser.PrintPreview();
	break;
}

case Core.ActionId.RemoveNote: {
	// This toggles the report list and its splitter together.
	ListVisible = ! ListVisible;
	break;
}

case Core.ActionId.ShowChart: {
	OptionsVisible = ! OptionsVisible;
	break;
}

case Core.ActionId.ShowTips: {
	currentReport.LoadData();
	browser.Invalidate();
	break;
}

case Core.ActionId.Print: {
	break;
}

}

}

public bool IsActionEnabled ( object sender, Core.ActionId id, object tag ) {
	return true;
}

public bool IsActionChecked ( object sender, Core.ActionId id, object tag ) {
	bool rv = false;
	
	switch (id) {
		
	case Core.ActionId.RemoveNote: {
		rv = ListVisible;
		break;
	}

	case Core.ActionId.ShowChart: {
		rv = OptionsVisible;
		break;
	}

	}

	return rv;
}

// Called when the selected view changes.
public void RebuildOptions() {

	// Focus is taken before the options control is swapped. It is taken again after, because
	// adding or removing controls can move focus.
	reportList.Focus();
	
	Control control = currentReport.GetOptionsControl();
	currentReport.LoadData();
	// The panel is rebuilt only when the report returns a different control. The same instance
	// keeps its layout and visibility.
	if ( optionsControl != control ) {

		// Remove the existing panel if it is there.
		if ( optionsControl != null ) {
			optionsPanel.Controls.Remove( optionsControl );
		}
		
		optionsControl = control;
		if ( optionsControl == null ) {
			// A report with no options hides both the header and the panel.
			optionsHeader.Visible = false;
			optionsPanel.Visible = false;
		} else {
			optionsPanel.SuspendLayout();
			
			// Create the chart options panel.
			optionsControl.Dock = DockStyle.Fill;
			optionsPanel.Controls.Add( optionsControl );
			optionsControl.BringToFront();
			
			// Inherit the visible setting from whatever was there before; the header a report
			// with no options hid comes back with the options.
			optionsHeader.Visible = true;
			optionsPanel.Visible = optionsVisible;
			
			// Set the height of the control to be slightly larger than what we need.
			optionsPanel.Height =
				optionsHeader.Height + optionsControl.Height +
				optionsPanel.DockPadding.Top + optionsPanel.DockPadding.Bottom;
	
			optionsPanel.ResumeLayout();
		}
	}
	
	// Set the focus back to the chart type list.
	reportList.Focus();
	browser.Invalidate();
}

// Called when the plugin should hide/show its report list.
private void OnViewList( object sender, EventArgs e ) {
	ListVisible = ! ListVisible;
}

// Called when the plugin should hide/show its options box.
private void OnViewTypeOptions( object sender, EventArgs e ) {
	OptionsVisible = ! OptionsVisible;
}

// Called when the user selects a different view element.
private void OnViewTypeChanged(object sender, System.EventArgs e) {
	// The list items are expected to be ReportBase instances; anything else fails this cast.
	currentReport = (ReportBase)reportList.SelectedItem;
	RebuildOptions();
}

//
// Output data acessors.
//

public bool ListVisible {

	// Tells whether the report list should be visible.
	get {
		return listPanel.Visible;
	}

	// Tells whether the report list should be visible.
	set {
		listPanel.Visible = value;
		splitter.Visible = value;
	}
}

public bool OptionsVisible {

	// Tells whether the view options box should be visible.
	get {
		return optionsPanel.Visible;
	}

	// Tells whether the view options box should be visible.
	set {
		optionsPanel.Visible = value;

		// The setter stores the choice so that the next options control rebuilt by RebuildOptions
		// gets the same visibility.
		optionsVisible = value;
	}
}

// Accesses the browser that displays the report.
public HtmlBrowser
Browser {
	// Gets the browser that displays the report.
	get {
		return browser;
	}
}

// The reports in the list, in list order.
public System.Collections.IList
Reports {
	get {
		return reportList.Items;
	}
}

// Selects a report in the list; the list's change handler builds and shows it.
public void SelectReport( ReportBase report ) {
	reportList.SelectedItem = report;
}

public DateRangeChooser
DateChooser {
	// Gets the chart date/time picker UI.
	get {
		return dateChooser;
	}
}

//
// Bookkeeping.
//

// Called when the horizontal splitter width changes.
private void OnSplitterMoved(object sender, EventArgs args) {
	// The list width and the two visibility flags are saved to settings as soon as they change.
	AppHost.Config.SetInt ( Setting.ReportListWidth, listPanel.Width );
}

// Called when the view list visible state changes.
private void OnChangedViewListVisible(object sender, EventArgs args) {
	AppHost.Config.SetBool( Setting.ReportListVisible, listPanel.Visible );
}

// Called when the view options visible state changes.
private void OnChangedViewOptionsVisible(object sender, EventArgs args) {
	AppHost.Config.SetBool ( Setting.ReportOptionsVisible, optionsPanel.Visible );
}

}

}
