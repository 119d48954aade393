using System;
using System.Drawing;
using System.Windows.Forms;

namespace Widgets {
/// <summary>
/// Keeps hover, pressed, checked and shadow flags and repaints on every mouse state change.
/// </summary>
public class ImageButton : FramedControl {
  protected bool isPressed = false;
  protected bool isHovered;
  protected System.Drawing.Image image;
  protected bool isChecked;
  protected bool showShadow;

  public ImageButton() {
    isHovered = false;
    ContentPadding = new Insets(2,2,2,2);
    isChecked = false;
    showShadow = true;
  }

  /// <summary>
  /// The checked flag: a checked button is drawn sunken.
  /// </summary>
  public bool Checked {
    get {
      return isChecked;
    }
    set {
      isChecked = value;
      Recalculate();
    }
  }

  /// <summary>
  /// The shadow flag: with it a hovered button is drawn raised.
  /// </summary>
  public bool ShowShadow {
    get {
      return showShadow;
    }
    set {
      showShadow = value;
      Recalculate();
    }
  }

  public Image Image {
    get {
      return image;
    }
    set {
      image = value;
      Recalculate();
    }
  }

  public bool IsPressed {
    get {
      return isPressed;
    }
  }

  protected override void OnMouseEnter( EventArgs e ) {
    isHovered = true;
    Invalidate();
    base.OnMouseEnter(e);
  }

  protected override void OnMouseLeave( EventArgs e ) {
    isHovered = false;
    Invalidate();
    base.OnMouseLeave(e);
  }

  protected override void OnMouseDown( MouseEventArgs e ) {
    isPressed = true;
    Invalidate();
    base.OnMouseDown(e);
  }

  protected override void OnMouseUp( MouseEventArgs e ) {
    isPressed = false;
    Invalidate();
    base.OnMouseUp(e);
  }

  protected PaintBorderHandler paintHandler;

  /// <summary>
  /// Draws the button's face with the handler instead of the image.
  /// </summary>
  public void SetPaintHandler( PaintBorderHandler handler ) {
    paintHandler = handler;
    Invalidate();
  }

  /// <summary>
  /// The face (image or handler) is centred and shifted one pixel while pressed; the frame is
  /// raised while hovered, sunken while pressed or checked.
  /// </summary>
  protected override void OnPaintCenter( Graphics g, Rectangle rect ) {
    Rectangle face = rect;
    if ( isPressed && isHovered )
      face.Offset(1,1);
    if ( paintHandler != null )
      paintHandler(g,face);
    else if ( image != null )
      g.DrawImage(image,
        face.Left + BorderPainter.AlignOffset(face.Width,image.Width,SortDirection.Center),
        face.Top + BorderPainter.AlignOffset(face.Height,image.Height,SortDirection.Center),
        image.Width, image.Height);
    if ( (isPressed && isHovered) || isChecked )
      BorderPainter.DrawBevel(g,ClientRectangle,false);
    else if ( isHovered && showShadow )
      BorderPainter.DrawBevel(g,ClientRectangle,true);
  }
}
}
