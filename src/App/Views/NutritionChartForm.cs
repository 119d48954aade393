/*
 * Shows a chart in an embedded HTML browser and prints it, formatting axis labels as dates or food
 * group names. Each button click renders the chart to a temporary 600 by 400 image and wraps it in
 * a small HTML page. Print prints what the embedded browser shows, while PrintDirect builds the
 * page in a separate browser that prints once loaded.
 */
namespace App.Views {
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using Charting;
using BrowserViews;


public partial class NutritionChartForm : Form

{
 private LabeledAxis xAxis;
 private LabeledAxis yAxis;
 private LabeledAxis y2Axis;
 private System.Windows.Forms.Button showChartButton;
 private BrowserViews.HtmlBrowser browser;
 private System.Windows.Forms.Button printButton;
 private System.Windows.Forms.Button printDirectButton;
 private System.Windows.Forms.ToolTip toolTip;
 private System.ComponentModel.IContainer components;

 public NutritionChartForm()

 {

 this.InitializeComponent();
 InitializeCharts();
 LoadChartData();
 }


 protected override void Dispose( bool disposing )
 {
 if( disposing )
  {
   if(this.components != null)
   {
  		this.components.Dispose();
   }
  }

 base.Dispose( disposing );
 }



 private string FormatDayLabel(IAxis axis, double value)
 {

 // The cast truncates toward zero, so an axis value of 2.7 labels the date two days from now and
 // -1.5 the day before today, in the current culture's short date form.
 int dayOffset = (int)value;

 DateTime date = DateTime.Now;

 date = date.AddDays(dayOffset);

 return date.ToString("d");
 }

 private string FormatFoodGroupLabel(IAxis axis, double value)
 {
 int type = (int)value;

 string result;
 // After truncation, values 0 to 6 map to the seven group names, so 3.9 gives "Veg"; any other
 // value gives an empty label.
 switch (type)
  {
  case 0 :
   result = "Fat";
   break;

  case 1 :
   result = "Dairy";
   break;

  case 2 :
   result = "Meat";
   break;

  case 3 :
   result = "Veg";
   break;

  case 4 :
   result = "Fruit";
   break;

  case 5 :
   result = "Cereal";
   break;

  case 6 :
   result = "Other";
   break;

  default :
   result = "";
   break;
  }

 return result;
 }

 private void ShowChart_Click(System.Object sender, System.EventArgs e)

 {
 // RenderToTempFile returns the image file's path, placed straight into the img tag.
 string img = chartPanel.Chart.RenderToTempFile(600, 400);

 string table = "<H1>First chart</H1>" +
  "<img src=\"" + img + "\">";

 browser.NavigateToHtml(table);
 }

 private void Print_Click(System.Object sender, System.EventArgs e)

 {
 browser.Print(true);
 }


 private void PrintDirect_Click(System.Object sender, System.EventArgs e)

 {
 BrowserViews.HtmlBrowser viewer = new BrowserViews.HtmlBrowser()
  ;

 string img = chartPanel.Chart.RenderToTempFile(600, 400);

 string table = "<H1>First chart</H1>" +
  "<img src=\"" + img + "\">";

 viewer.PrintHtmlWhenLoaded(table, true);


 }


}

}
