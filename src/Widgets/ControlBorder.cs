/*
 * A border painter that draws a ControlDark rectangle and reports insets of one pixel a side by
 * default, so content sits inside the line.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Widgets {
public class ControlBorder : IBorderPainter {
  protected Insets padding;

  public ControlBorder() {
    padding = new Insets(1,1,1,1);
  }

  public ControlBorder( int top, int left, int bottom, int right ) {
    padding = new Insets(top,left,bottom,right);
  }

  public virtual void PaintBorder( Graphics g, Rectangle r ) {
    // DrawRectangle covers width+1 pixels, so shrinking by one keeps the line inside r.
    r.Width -= 1;
    r.Height -= 1;
    g.DrawRectangle( SystemPens.ControlDark, r );
  }

  public virtual Insets Insets {
    get {
      return padding;
    }
  }
}
}
