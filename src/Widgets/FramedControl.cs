/*
 * Base for custom-drawn controls. Painting is split into the content area, then the border over
 * it. The content rectangle is the client area shrunk by the border painter's insets, or by
 * defaultPadding when there is no border. Size, font, text, visibility, padding and border changes
 * all call the virtual Recalculate, which subclasses override for layout; by default it repaints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Widgets {
public class FramedControl: Control {
  protected IBorderPainter border;
  protected Insets defaultPadding;
  protected bool focused;

  public FramedControl() {
    // Double-buffered custom painting, redrawn in full on resize.
    SetStyle(
      ControlStyles.AllPaintingInWmPaint | 
      ControlStyles.UserPaint | 
      ControlStyles.DoubleBuffer |
      ControlStyles.ResizeRedraw,
      true
    );

    defaultPadding = new Insets(0,0,0,0);
    focused = false;

    TabStop = false;
  }

  /// <summary>
  /// The setter stores defaultPadding, but while a border is set the getter returns the border's
  /// insets, so the new padding has no effect until the border is cleared.
  /// </summary>
  public virtual Insets ContentPadding {
    get {
      if ( border == null )
        return defaultPadding;
      else
        return border.Insets;
    }
    set {
      defaultPadding = value;
      Recalculate();
    }
  }

  public virtual IBorderPainter Border {
    get {
      return border;
    }
    set {
      border = value;
      Recalculate();
    }
  }

  public Rectangle ContentRectangle {
    get {
      return ContentPadding.Shrink(ClientRectangle);
    }
  }

  protected override void OnPaint( PaintEventArgs pe ) {
    try {
      // Content first, then the border on top. Any exception while painting is written to the
      // console and not rethrown.
      Graphics g = pe.Graphics;
      OnPaintCenter(g,ContentRectangle);
      OnPaintBorder(g,ClientRectangle);
      base.OnPaint(pe);
    }
    catch ( Exception ex ) { Console.WriteLine(ex); }
  }

  protected virtual void OnPaintBorder( Graphics g, Rectangle rect ) {
    if ( border != null )
      border.PaintBorder(g,rect);
  }

  protected virtual void OnPaintCenter( Graphics g, Rectangle rect ) {
  }

  /// <summary>
  /// Handles the message right away through WndProc rather than queueing it.
  /// </summary>
  public virtual void PostMessage( ref Message m ) {
    WndProc(ref m);
  }

  public virtual void Recalculate() {
    Invalidate();
  }

  /// <summary>
  /// Both size and resize notifications relay out, so one resize can run Recalculate twice.
  /// </summary>
  protected override void OnSizeChanged( EventArgs e ) {
    base.OnSizeChanged(e);
    Recalculate();
  }

  protected override void OnResize( EventArgs e ) {
    base.OnResize(e);
    Recalculate();
  }

  protected override void OnFontChanged( EventArgs e ) {
    base.OnFontChanged(e);
    Recalculate();
  }

  protected override void OnGotFocus( EventArgs e ) {
    // Read by subclasses when painting, such as CalendarView's focus rectangle.
    focused = true;
    base.OnGotFocus(e);
  }

  protected override void OnLostFocus( EventArgs e ) {
    focused = false;
    base.OnLostFocus(e);
  }

  protected override void OnTextChanged( EventArgs e ) {
    Recalculate();
    Invalidate();
    base.OnTextChanged(e);
  }

  protected override void OnVisibleChanged( EventArgs e ) {
    Recalculate();
    base.OnVisibleChanged(e);
  }
}
}
