/*
 * Two small painted controls. ArrowButton gives DrawArrow to its ImageButton base as the paint
 * handler and fills a triangle in the fore colour, with its tip toward the chosen side.
 * HeaderPanel draws its Text centred and repaints whenever the text or its size changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Widgets {
/// <summary>
/// An ImageButton that paints a small arrow pointing left (previous) or right (next).
/// </summary>
public class ArrowButton : ImageButton {
  private bool pointsLeft;

  public ArrowButton( bool pointsLeft ) {
    this.pointsLeft = pointsLeft;
    Size = new Size(16,16);
    SetPaintHandler(new PaintBorderHandler(DrawArrow));
  }

  private void DrawArrow( Graphics g, Rectangle r ) {
    int cx = r.Left + r.Width/2;
    int cy = r.Top + r.Height/2;
    // The arrow's half-height is a quarter of the shorter side, at least 2. For a 16 by 16
    // rectangle h is 4, which gives a triangle 4 wide and 8 tall around the centre.
    int h = Math.Max(2, Math.Min(r.Width, r.Height)/4);
    Point[] pts;
    if ( pointsLeft )
      pts = new Point[] { new Point(cx-h/2, cy), new Point(cx+h/2, cy-h), new Point(cx+h/2, cy+h) };
    else
      pts = new Point[] { new Point(cx+h/2, cy), new Point(cx-h/2, cy-h), new Point(cx-h/2, cy+h) };
    using ( Brush b = new SolidBrush(ForeColor) )
      g.FillPolygon(b, pts);
  }
}

/// <summary>
/// A caption strip that paints its Text centred on the dark control colour.
/// </summary>
public class HeaderPanel : Panel {
  public HeaderPanel() {
    BackColor = SystemColors.ControlDark;
    ForeColor = SystemColors.ControlLightLight;
    Height = Font.Height + 6;
    SetStyle(ControlStyles.ResizeRedraw, true);
  }

  protected override void OnTextChanged( EventArgs e ) {
    base.OnTextChanged(e);
    Invalidate();
  }

  protected override void OnPaint( PaintEventArgs e ) {
    base.OnPaint(e);
    StringFormat f = new StringFormat();
    f.Alignment = StringAlignment.Center;
    f.LineAlignment = StringAlignment.Center;
    using ( Brush b = new SolidBrush(ForeColor) )
      e.Graphics.DrawString(Text, Font, b, ClientRectangle, f);
  }
}
}
