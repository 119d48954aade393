/*
 * Shows a ChartArea, painting through its Draw method, which also fills hitAreas with the regions
 * it drew. Mouse moves look up those regions to build tooltip text. A right-click opens a context
 * menu. The Close and Print actions build a chart URL from configured point limits and open it in
 * an HtmlBrowser. Colors come from configuration via ApplyColorScheme.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Core;
using Charting;
using App.Model;
using BrowserViews;

namespace Widgets {
public partial class ChartControl : FramedControl, IActionHandler {
  /// <summary>
  /// When set, it builds the tooltip text from the chart, the data set and the point index.
  /// </summary>
  public LabelFormatter TooltipFormatter;

  private ChartArea chartData;
  private global::System.Collections.ArrayList hitAreas;
  private ToolTip toolTip;
  private bool showTooltips;

  /// <summary>
  /// The chart data, read-only.
  /// </summary>
  public ChartArea Chart {
    get {
      return chartData;
    }
  }

  public bool ShowTooltips {
    get {
      return showTooltips;
    }
    set {
      showTooltips = value;
    }
  }

  public void ReloadData() {
    ApplyColorScheme();
  }

  public void ApplyColorScheme() {
    // Only data sets tagged with a Color-typed Setting are recolored from configuration; the rest
    // keep their color.
    for ( int c = 0; c < chartData.PlotCount; c++ ) {
      IPlot pn = chartData.GetPlot(c);
      for ( int d = 0; d < pn.SeriesCount; d++ ) {
        IDataSet ds = pn.GetDataSet(d);
        if ( ds.Tag is Setting ) {
          Setting dss = (Setting)ds.Tag;
          if ( dss.ValueType == typeof(Color) )
            ds.Color = AppHost.Config.GetColor(dss);
        }
      }
    }
    Invalidate();
  }

  protected override void OnPaintCenter( Graphics g, Rectangle rect ) {
    // Refilled on every paint, so tooltips always match the last drawn layout.
    hitAreas.Clear();
    chartData.Draw(g,ContentRectangle,hitAreas);
  }

  protected override void OnMouseMove( MouseEventArgs e ) {
    base.OnMouseMove(e);
    if ( showTooltips ) {
      if ( toolTip == null ) {
        toolTip = new ToolTip();
        // Shown whether or not the window is the active one, e.g. under a display without a
        // window manager.
        toolTip.ShowAlways = true;
      }
      string s = toolTip.GetToolTip(this);
      string v = "";
      // Every region is checked and a later match overwrites an earlier one. Outside all regions,
      // the text is empty.
      foreach ( HitInfo pi in hitAreas ) {
        if ( pi.Bounds.Contains(e.X,e.Y) ) {
          if ( TooltipFormatter != null )
            v = TooltipFormatter(chartData,pi.DataSet,pi.Index);
          else
            v = pi.DataSet.Name+", "+pi.Index+", "+pi.DataSet.GetValue(pi.Index).ToText(); 
        }
      }
      // When both the OS major version is above 4 and the minor version is above 0, the tooltip is
      // set on every move; otherwise it is set only when the text changes.
      if ( Environment.OSVersion.Version.Major > 4 && 
          Environment.OSVersion.Version.Minor > 0 )
        toolTip.SetToolTip(this,v);
      else {
        if ( v != s )
          toolTip.SetToolTip(this,v);
      }
    }
  }

  protected override void OnFontChanged( EventArgs e ) {
    chartData.TitleFont = Font;
    base.OnFontChanged(e);
  }

  protected override void OnMouseUp( MouseEventArgs e ) {
    if ( e.Button == MouseButtons.Right )
      ShowContextMenu(e.X,e.Y);
    base.OnMouseUp(e);
  }

  public void DoAction( Object sender, ActionId id, Object tag ) {
    switch ( id ) {
    // Close and Print do the same thing: they read the first and last point settings, ask the
    // chart for its parameters over that range and fill the CHART string with a fixed application
    // name and those parameters.
    case ActionId.Close:
    case ActionId.Print:
      HtmlBrowser sr = new HtmlBrowser();
      int start = AppHost.Config.GetInt(Setting.ChartFirstPoint);
      int end = AppHost.Config.GetInt(Setting.ChartLastPoint);
      string chd = this.Chart.GetChartParameters(start,end);
      string url = String.Format(AppHost.GetString("CHART"),"DietOrganizer",chd);
      sr.OpenUrl(url,true);
      break;
    default:
      break;
    }
  }

  /// <summary>
  /// Every action is reported enabled and none checked.
  /// </summary>
  public bool IsActionEnabled( Object sender, ActionId id, Object tag ) {
    return true;
  }

  public bool IsActionChecked( Object sender, ActionId id, Object tag ) {
    return false;
  }
}
}
