using System;
using System.Drawing;
using System.Windows.Forms;

namespace Widgets {
public partial class DropDownBox {
  /// <summary>
  /// The popup list; subclasses put their content into it.
  /// </summary>
  protected DropDownForm dropDown;

  /// <summary>
  /// A sunken frame around the editor and the button.
  /// </summary>
  protected override void OnPaintCenter( Graphics g, Rectangle rect ) {
    using ( Brush b = new SolidBrush(BackColor) )
      g.FillRectangle(b,ClientRectangle);
    ControlPaint.DrawBorder3D(g,ClientRectangle,Border3DStyle.Sunken);
  }
}
}
