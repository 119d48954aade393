using System;

namespace ChartDateControls {
using System;
using System.Drawing;
using System.Windows.Forms;

using App.Model;
using Reports;
using BrowserViews;

public partial class ReportContainer {

	// Title strip of the options panel; its close button hides the options.
	private Widgets.ClosableBar
	optionsHeader;

private void InitializeComponent() {
	this.listPanel = new System.Windows.Forms.Panel();
	this.reportList = new System.Windows.Forms.ListBox();
	this.splitter = new System.Windows.Forms.Splitter();
	this.optionsPanel = new System.Windows.Forms.Panel();
	this.optionsHeader = new Widgets.ClosableBar();
	this.topPanel = new System.Windows.Forms.Panel();
	this.dateChooser = new DateRangeChooser();
	this.bottomPanel = new System.Windows.Forms.Panel();
	this.browser = new HtmlBrowser();
	this.listPanel.SuspendLayout();
	this.optionsPanel.SuspendLayout();
	this.topPanel.SuspendLayout();
	this.bottomPanel.SuspendLayout();
	this.SuspendLayout();
	// 
	// reportList
	// 
	this.reportList.Dock = System.Windows.Forms.DockStyle.Fill;
	this.reportList.IntegralHeight = false;
	this.reportList.Name = "reportList";
	this.reportList.TabIndex = 0;
	this.reportList.SelectedIndexChanged += new System.EventHandler(this.OnViewTypeChanged);
	// 
	// listPanel
	// 
	this.listPanel.Controls.Add(this.reportList);
	this.listPanel.Dock = System.Windows.Forms.DockStyle.Left;
	this.listPanel.DockPadding.All = 2;
	this.listPanel.Name = "listPanel";
	this.listPanel.Size = new System.Drawing.Size(160, 400);
	this.listPanel.TabIndex = 0;
	// 
	// splitter
	// 
	this.splitter.Location = new System.Drawing.Point(160, 0);
	this.splitter.Name = "splitter";
	this.splitter.Size = new System.Drawing.Size(3, 400);
	this.splitter.TabIndex = 1;
	this.splitter.TabStop = false;
	// 
	// optionsHeader
	// 
	this.optionsHeader.Dock = System.Windows.Forms.DockStyle.Top;
	this.optionsHeader.Name = "optionsHeader";
	this.optionsHeader.Text = "Report Options";
	this.optionsHeader.Size = new System.Drawing.Size(500, 20);
	this.optionsHeader.CloseClick += new System.EventHandler(this.OnViewTypeOptions);
	// 
	// optionsPanel
	// 
	this.optionsPanel.Controls.Add(this.optionsHeader);
	this.optionsPanel.Dock = System.Windows.Forms.DockStyle.Top;
	this.optionsPanel.DockPadding.All = 2;
	this.optionsPanel.Name = "optionsPanel";
	this.optionsPanel.Size = new System.Drawing.Size(500, 140);
	this.optionsPanel.TabIndex = 2;
	// 
	// dateChooser
	// 
	this.dateChooser.Dock = System.Windows.Forms.DockStyle.Fill;
	this.dateChooser.Name = "dateChooser";
	this.dateChooser.SetChartTypes(null);
	this.dateChooser.RangeChanged += new System.EventHandler(this.OnDateRangeChanged);
	// 
	// topPanel
	// 
	// The reports read their dates from their own options, so the shared chooser stays hidden.
	this.topPanel.Controls.Add(this.dateChooser);
	this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
	this.topPanel.Name = "topPanel";
	this.topPanel.Size = new System.Drawing.Size(500, 60);
	this.topPanel.Visible = false;
	// 
	// browser
	// 
	this.browser.Dock = System.Windows.Forms.DockStyle.Fill;
	this.browser.Name = "browser";
	this.browser.TabIndex = 3;
	// 
	// bottomPanel
	// 
	this.bottomPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
	this.bottomPanel.Controls.Add(this.browser);
	this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
	this.bottomPanel.Name = "bottomPanel";
	this.bottomPanel.TabIndex = 3;
	// 
	// ReportContainer
	// 
	this.Controls.AddRange(new System.Windows.Forms.Control[] {
								this.bottomPanel,
								this.optionsPanel,
								this.topPanel,
								this.splitter,
								this.listPanel});
	this.Name = "ReportContainer";
	this.Size = new System.Drawing.Size(660, 400);
	this.listPanel.ResumeLayout(false);
	this.optionsPanel.ResumeLayout(false);
	this.topPanel.ResumeLayout(false);
	this.bottomPanel.ResumeLayout(false);
	this.ResumeLayout(false);
}

// Creates the reports, restores the saved layout and selects the first report.
private void Initialize() {
	reportList.Items.Add( new FoodIntakeReport( "Food Intake", this ) );
	reportList.Items.Add( new NutrientSummaryReport( "Nutrient Summary", this ) );
	reportList.Items.Add( new UserFoodsReport( "User Foods", this ) );
	reportList.Items.Add( new SimpleReport( "Simple Report", this ) );

	// The saved layout is restored before the handlers that save it are attached.
	if ( AppHost.Config.GetInt( Setting.ReportListWidth ) > 0 ) {
		listPanel.Width = AppHost.Config.GetInt( Setting.ReportListWidth );
	}
	ListVisible = AppHost.Config.GetBool( Setting.ReportListVisible );
	OptionsVisible = AppHost.Config.GetBool( Setting.ReportOptionsVisible );

	splitter.SplitterMoved += new SplitterEventHandler( this.OnSplitterMoved );
	listPanel.VisibleChanged += new EventHandler( this.OnChangedViewListVisible );
	optionsPanel.VisibleChanged += new EventHandler( this.OnChangedViewOptionsVisible );

	reportList.SelectedIndex = 0;
}

}

}
