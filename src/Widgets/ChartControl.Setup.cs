using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Core;
using Charting;

namespace Widgets {
public partial class ChartControl {

  /// <summary>
  /// Starts with an empty chart that can already be drawn: the plot area covers the whole axis
  /// range (0..100 percent), the title font is the control's font and an empty date axis stands
  /// in until a plugin sets its own.
  /// </summary>
  public ChartControl() {
    hitAreas = new ArrayList();
    chartData = new ChartArea();
    chartData.PlotArea = new RectangleF(0,0,100,100);
    chartData.TitleFont = Font;
    LabeledAxis axis = new LabeledAxis(ScaleKind.Date);
    axis.Maximum = 1;
    chartData.Axis = axis;
  }

  /// <summary>
  /// The context menu offers Print, run through this control's own DoAction.
  /// </summary>
  public void ShowContextMenu( int x, int y ) {
    DefaultContextMenu menu = new DefaultContextMenu();
    CommandMenuItem item = new CommandMenuItem(ActionId.Print,this,null);
    item.Text = "Print";
    menu.MenuItems.Add(item);
    menu.Show(this,new Point(x,y));
  }
}
}
