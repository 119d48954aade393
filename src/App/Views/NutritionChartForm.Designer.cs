namespace App.Views {
using System;
using System.Drawing;
using System.Windows.Forms;
using Charting;
using App.Model;

public partial class NutritionChartForm
{
 private Widgets.ChartControl chartPanel;
 private DataSeries energySeries;

 #region Windows Form Designer generated code
 private void InitializeComponent()
 {
 this.components = new System.ComponentModel.Container();
 this.chartPanel = new Widgets.ChartControl();
 this.browser = new BrowserViews.HtmlBrowser();
 this.showChartButton = new System.Windows.Forms.Button();
 this.printButton = new System.Windows.Forms.Button();
 this.printDirectButton = new System.Windows.Forms.Button();
 this.toolTip = new System.Windows.Forms.ToolTip(this.components);
 this.SuspendLayout();
 //
 // chartPanel
 //
 this.chartPanel.Location = new System.Drawing.Point(8, 8);
 this.chartPanel.Size = new System.Drawing.Size(480, 240);
 this.chartPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
 this.chartPanel.Name = "chartPanel";
 //
 // buttons
 //
 this.showChartButton.Location = new System.Drawing.Point(8, 256);
 this.showChartButton.Size = new System.Drawing.Size(96, 24);
 this.showChartButton.Text = "Show Chart";
 this.showChartButton.Click += new System.EventHandler(this.ShowChart_Click);
 this.toolTip.SetToolTip(this.showChartButton, "Shows the chart as a page");
 this.printButton.Location = new System.Drawing.Point(112, 256);
 this.printButton.Size = new System.Drawing.Size(96, 24);
 this.printButton.Text = "Print";
 this.printButton.Click += new System.EventHandler(this.Print_Click);
 this.toolTip.SetToolTip(this.printButton, "Prints the page shown below");
 this.printDirectButton.Location = new System.Drawing.Point(216, 256);
 this.printDirectButton.Size = new System.Drawing.Size(96, 24);
 this.printDirectButton.Text = "Print Direct";
 this.printDirectButton.Click += new System.EventHandler(this.PrintDirect_Click);
 this.toolTip.SetToolTip(this.printDirectButton, "Prints the chart without showing it");
 //
 // browser
 //
 this.browser.Location = new System.Drawing.Point(8, 288);
 this.browser.Size = new System.Drawing.Size(480, 200);
 this.browser.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
 this.browser.Name = "browser";
 //
 // NutritionChartForm
 //
 this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
 this.ClientSize = new System.Drawing.Size(496, 496);
 this.Controls.AddRange(new System.Windows.Forms.Control[] {
  this.chartPanel, this.showChartButton, this.printButton, this.printDirectButton, this.browser});
 this.Name = "NutritionChartForm";
 this.Text = "Nutrition Chart";
 this.ResumeLayout(false);
 }
 #endregion

 /// <summary>
 /// Calories of the current user's last seven days as bars, one per day offset from today.
 /// </summary>
 private void InitializeCharts()
 {
 xAxis = new LabeledAxis(ScaleKind.Date);
 xAxis.AutoScale = false;
 xAxis.FormatLabel += new AxisLabelFormatter(FormatDayLabel);
 xAxis.Minimum = -6.5;
 xAxis.Maximum = 0.5;

 yAxis = new LabeledAxis(ScaleKind.Linear);
 yAxis.Title = "Calories";
 yAxis.ShowGrid = true;
 yAxis.Length = 1;

 energySeries = new DataSeries("Calories", Color.SteelBlue);
 PlotGroup plot = new PlotGroup(yAxis, new ClusteredBarRenderer());
 plot.AddDataSet(energySeries);

 ChartArea chart = chartPanel.Chart;
 chart.Title = "Calories";
 chart.Axis = xAxis;
 chart.ClearPlots();
 chart.AddPlot(plot);
 }

 private void LoadChartData()
 {
 energySeries.ClearPoints();
 Document document = AppHost.CurrentDocument;
 UserProfile user = (document == null) ? null : document.GetCurrentUser();
 for (int day = -6; day <= 0; day++)
  {
  DayEntry entry = (user == null) ? null : user.Entries[DateTime.Today.AddDays(day)];
  if (entry == null)
   energySeries.AddGap(day);
  else
   energySeries.AddPoint(day, entry.Totals.TotalValues[Nutrient.Calories]);
  }
 chartPanel.Chart.LayoutRanges();
 chartPanel.Invalidate();
 }
}
}
