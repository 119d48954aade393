/*
 * Used by FramedControl as content padding and by border painters as their insets. The constructor
 * order is top, left, bottom, right.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Widgets {
/// <summary>
/// Four edge widths kept as given and never changed after construction; Shrink uses them to
/// shrink a rectangle inward.
/// </summary>
public class Insets {
  private int top;
  private int left;
  private int bottom;
  private int right;

  public Insets( int top, int left, int bottom, int right ) {
    this.top = top;
    this.left = left;
    this.bottom = bottom;
    this.right = right;
  }

  public int Top {
    get {
      return top;
    }
  }

  public int Left {
    get {
      return left;
    }
  }

  public int Bottom {
    get {
      return bottom;
    }
  }

  public int Right {
    get {
      return right;
    }
  }

  public int VerticalTotal {
    get {
      return top+bottom;
    }
  }

  public int HorizontalTotal {
    get {
      return left+right;
    }
  }

  public Rectangle Shrink( Rectangle r ) {
    Rectangle res;
    // If the edges use up all of the width or height, the result is Rectangle.Empty. For example,
    // a width of 10 with 5+5 gives Empty, while 11 gives 1 px starting at X+left.
    if ( r.Width <= this.HorizontalTotal || r.Height <= this.VerticalTotal )
      res = Rectangle.Empty;
    else
      res = new Rectangle(r.X+left,r.Y+top,r.Width-this.HorizontalTotal,r.Height-this.VerticalTotal);
    return res;
  }
}
}
