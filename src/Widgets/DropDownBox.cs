/*
 * A text editor with a combo-style button at its right. The button toggles a DropDownForm shown at
 * the box, and leaving the box hides the form. Recalculate places the button flush right inside
 * the padding, then fits the editor into the rest. The popup takes the box's width and font.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Widgets {
public partial class DropDownBox:FramedControl {
  private ImageButton button;
  private Control editor;

  public DropDownBox() {
    button = new ImageButton();
    editor = new RestrictedTextBox();
    ((TextBox)editor).BorderStyle = BorderStyle.None;
    // The arrows stay in the editor, to move through the list.
    ((RestrictedTextBox)editor).PassThroughKeys = new Keys[] {Keys.Up, Keys.Down};
    dropDown = new DropDownForm();
    // The button is as wide as a vertical scroll bar.
    button.Width = SystemInformation.VerticalScrollBarWidth;
    button.Paint += new PaintEventHandler(OnButtonPaint);
    button.Click += new EventHandler(OnButtonClick);
    // Focus leaving the box for another control closes the list; clicks elsewhere are handled
    // by the popup tracker.
    Leave += new EventHandler(HideDropDown);
    Controls.Add(editor);
    Controls.Add(button);
    ContentPadding = new Insets(2,2,2,2);
    BackColor = SystemColors.Window;
    editor.BackColor = SystemColors.Window;
    // Tall enough for the editor plus the padding.
    Height = editor.Height + ContentPadding.VerticalTotal;
    // The box itself is skipped by Tab; when it gets focus, it hands focus to the editor.
    TabStop = false;
  }

  /// <summary>
  /// Subscribes to the button's Click.
  /// </summary>
  public event EventHandler ButtonClick {
    add {
      button.Click += value;
    }
    remove {
      button.Click -= value;
    }
  }

  public ImageButton Button {
    get {
      return button;
    }
  }

  public Control Editor {
    get {
      return editor;
    }
  }

  private void OnButtonPaint( object sender, PaintEventArgs e ) {
    ControlPaint.DrawComboButton(
      e.Graphics,
      button.ClientRectangle,
      button.IsPressed?ButtonState.Pushed:ButtonState.Normal
    );
  }

  /// <summary>
  /// Toggles the popup, then returns focus to the editor so typing can continue.
  /// </summary>
  protected virtual void OnButtonClick( object sender, EventArgs e ) {
    if ( dropDown.Visible )
      dropDown.Hide();
    else 
      dropDown.ShowAt((Form)TopLevelControl,this);
    if ( !editor.ContainsFocus )
      editor.Focus();
  }

  protected void HideDropDown( object sender, EventArgs e ) {
    if ( dropDown.Visible )
      dropDown.Hide();
  }

  /// <summary>
  /// Base relays out first; the editor and popup then take the new font and the height follows the
  /// editor.
  /// </summary>
  protected override void OnFontChanged( EventArgs e ) {
    base.OnFontChanged(e);
    editor.Font = Font;
    Height = editor.Height;
    dropDown.Font = Font;
  }

  protected override void OnGotFocus( EventArgs e ) {
    editor.Focus();
    base.OnGotFocus(e);
  }

  /// <summary>
  /// The button is placed first because the editor's width is measured to button.Left. With client
  /// width 120, padding 2 and a 17 px scroll bar: the button sits at x=101 and the editor is 99
  /// wide.
  /// </summary>
  public override void Recalculate() {
    dropDown.Width = Width;
    button.Bounds = new Rectangle(
      ClientRectangle.Right-button.Width-ContentPadding.Right,
      ContentPadding.Top,
      SystemInformation.VerticalScrollBarWidth,
      ClientRectangle.Height-ContentPadding.VerticalTotal
    );
    editor.Bounds = new Rectangle(
      ContentPadding.Left,
      ContentPadding.Top,
      button.Left-ContentPadding.Left,
      ClientRectangle.Height-ContentPadding.VerticalTotal
    );
    base.Recalculate();
  }
}
}
