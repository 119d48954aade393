/*
 * Hosts a multiline text box that shows and edits one entry's notes, docked inside a panel with 5
 * pixels of padding. The box handles Delete, Backspace, Enter, Tab, printable keys, cut and paste
 * itself. It routes each of these edits through EditText as a position, a length and the
 * replacement text. It marks key presses handled, so the text box does not apply them a second
 * time. It also answers the host's cut, copy, paste, select all and find commands, and updates its
 * font, text or caret when the AppHost events it subscribes to are raised.
 */
using System;

namespace ViewControls {
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


using App.Model;
using BrowserViews;
using ChartDateControls;
using App.Views;

[DesignTimeVisible(false)]
public class TextViewHost
: UserControl {

	private EditableTextBox
	editor;

private System.ComponentModel.Container components = null;

public TextViewHost() {
	// Required designer variable.
	components = null;

	this.InitializeComponent();
}

protected override void Dispose( bool disposing )
{
	if( disposing && components != null ) {
		components.Dispose();
	}
	base.Dispose( disposing );
}

private void InitializeComponent() {
	this.editor = new EditableTextBox();
	this.SuspendLayout();
	// 
	// textControl_
	// 
	this.editor.AcceptsReturn = true;
	this.editor.AcceptsTab = true;
	this.editor.BorderStyle = System.Windows.Forms.BorderStyle.None;
	this.editor.Dock = System.Windows.Forms.DockStyle.Fill;
	this.editor.HideSelection = false;
	this.editor.Location = new System.Drawing.Point(5, 5);
	this.editor.Multiline = true;
	this.editor.Name = "textControl_";
	this.editor.ScrollBars = System.Windows.Forms.ScrollBars.Both;
	this.editor.Size = new System.Drawing.Size(470, 422);
	this.editor.TabIndex = 0;
	this.editor.Text = "textControl1";

	
	// ViewTextControl
	// 
	this.BackColor = System.Drawing.SystemColors.Window;
	this.Controls.AddRange(new System.Windows.Forms.Control[] {
															  this.editor} );
	this.DockPadding.All = 5;
	this.Name = "ViewTextControl";
	this.Size = new System.Drawing.Size(480, 432);
	this.ResumeLayout(false);
}

public EditableTextBox
Editor {
	get {
		return editor;
	}
}

}

public partial class EditableTextBox
: TextBox, Core.IActionHandler {

	private UserProfile
	user;

	private DayEntry
	entry;

	/// <summary>
	/// Skips the next RefreshText on a notes change; OnEntryChanged clears the flag after each
	/// notification, so it covers one event at most.
	/// </summary>
	private bool
	suppressRefresh;

	public EditableTextBox() {
	
		// Set preferred font.
		this.Font = AppHost.Config.GetFont ( Setting.DisplayFont );

		// Setup our context menu.
		ContextMenu = CreateContextMenu();

		// Initialize my event chain.
		AppHost.NotesChanged += new EntrySavedHandler(OnEntryChanged);
		// Cleared reloads the display font from the configuration and repaints.
		AppHost.Cleared += new RefreshHandler(OnSettingsChanged);
		AppHost.StateChanged += new StateChangedHandler(RestoreCursor);
	}

	// Called when somebody has said we should set the focus to this panel.
	public void RestoreCursor(object sender, object state) {

		if ( sender == this ) {
			// state must be a boxed int caret position; the caret is collapsed there and scrolled
			// into view.
			SelectionStart = (int)state;
			SelectionLength = 0;
			ScrollToCaret();
		}
		
	}
	
	// Called when our preferences page has changed.
	private void OnSettingsChanged() {

		// Update our font.
		this.Font = AppHost.Config.GetFont ( Setting.DisplayFont );
		
		// Repaint.
		Invalidate();
	}
	
	// Called when an item has been updated.
	public void OnEntryChanged(UserProfile user, DayEntry entry) {
		if ( ! suppressRefresh ) {
			RefreshText();
		}
		suppressRefresh = false;
	}

	// Sets the item on whose data we are operating.
	public void SetEntry(UserProfile user, DayEntry entry) {
		this.user = user;
		this.entry = entry;
	}

	// Updates our contents.
	public void RefreshText() {
		// Requires SetEntry to have been called with an entry; the caret then goes to the end of
		// the notes.
		Text = entry.Notes;
		SelectRange ( entry.Notes.Length, 0 );
	}

	// Selects a range of our contents.
	public void SelectRange(int pos, int len) {
		Select ( pos, len );
		ScrollToCaret();
	}
	
	// Replaces a range of our text.
	public void ReplaceText(UserProfile user, DayEntry entry, int pos, int len, string s) {
		EditText ( pos, len, s );
	}

	// Opens the find dialog with the selected text.
	private void ShowFindDialog() {
		FindReplaceForm c = AppHost.MainWindow.FindReplaceDialog;
		// FindText is overwritten only when something is selected; otherwise it is left untouched.
		if ( SelectedText != "" ) {
			c.FindText = SelectedText;
		}
		c.ShowTab ( 2 );
	}

	public void DoAction ( object sender, Core.ActionId id, object tag ) {
		switch ( id ) {
			case Core.ActionId.Cut: { CutText(); break; }
			case Core.ActionId.Copy: { CopyText(); break; }
			case Core.ActionId.Paste: { PasteText();  break; }
			case Core.ActionId.SelectAll: { SelectAll(); break; }
			case Core.ActionId.Find: { ShowFindDialog();  break; }
		}
	}

	public bool IsActionEnabled ( object sender, Core.ActionId id, object tag ) {
		bool rv = false;
		
		switch ( id ) {

			case Core.ActionId.Paste: {
				try {
					IDataObject data;
					// Clipboard access can throw, so any exception disables Paste instead of
					// escaping.
					data = Clipboard.GetDataObject();
					if ( data.GetDataPresent ( typeof(string) ) ) {
						rv = true;
					}
				} catch ( Exception ) {
					rv = false;
				}
				break;
			}
			
			case Core.ActionId.Cut: {
				rv = SelectionLength > 0;
				break;
			}
			
			case Core.ActionId.Copy: {
				rv = SelectionLength > 0;
				break;
			}

			// Every other action, Find and SelectAll included, is always enabled.
			default: {
				rv = true;
				break;
			}
		}
		return rv;
	}

	public bool IsActionChecked ( object sender, Core.ActionId id, object tag ) {
		return false;
	}

	private void PasteText() {
		IDataObject data;
		data = Clipboard.GetDataObject();
		bool canPaste = data.GetDataPresent ( "System.String" );
		string stringData;
		// Reads the same string format that CopyText stores, since SetData(object) files the data
		// under its type name.
		stringData = (string)data.GetData ( "System.String" );
		EditText ( SelectionStart, SelectionLength, stringData );
	}

	private void CutText() {
		// Copy runs first, while the selection still holds the text that is about to be removed.
		CopyText();
		EditText ( SelectionStart, SelectionLength, "" );
	}

	private void CopyText() {
		DataObject data = new DataObject();
		data.SetData ( SelectedText );
		Clipboard.SetDataObject ( data );
	}

	protected override void OnKeyDown ( KeyEventArgs e )
	{
		// Only Delete is handled here; it removes the selection or the character after the caret,
		// and does nothing at the end of the text.
		if ( e.KeyCode == Keys.Delete ) {
			e.Handled = true;
			if ( SelectionLength > 0 ) {
				EditText ( SelectionStart, SelectionLength, "" );
			} else if ( SelectionStart < Text.Length ) {
				// When the caret sits before a '\r', two characters are removed, so a "\r\n" pair
				// goes as one line break; e.g. at 5 in "abcde\r\nf" both index 5 and index 6 are
				// deleted.
				if ( Text.Substring ( SelectionStart, 1 ) == "\r" ) {
					EditText ( SelectionStart, 2, "" );
				} else {
					EditText ( SelectionStart, 1, "" );
				}
			}
		}
	}

	protected override void OnKeyPress ( KeyPressEventArgs e)
	{
		if ( e.KeyChar == '\r' ) {
			// Enter inserts a full "\r\n" pair, matching what Delete and Backspace remove as a
			// unit.
			EditText ( SelectionStart, SelectionLength, "\r\n" );
		} else if ( e.KeyChar == '\t' ) {
			EditText ( SelectionStart, SelectionLength, e.KeyChar.ToString() );
		} else if ( e.KeyChar == 8 ) {
			// Backspace.
			if ( SelectionLength > 0 ) {
				EditText ( SelectionStart, SelectionLength, "" );
			} else if ( SelectionStart > 0 ) {
				// Backspace after a "\r\n" pair removes both characters; a lone '\n' goes alone.
				if ( SelectionStart > 1 && Text.Substring ( SelectionStart - 2, 2 ) == "\r\n" ) {
					EditText ( SelectionStart -2 , 2, "" );
				} else {
					EditText ( SelectionStart - 1, 1, "" );
				}
			}
		} else if ( ! Char.IsControl ( e.KeyChar ) ) {
			EditText ( SelectionStart, SelectionLength, e.KeyChar.ToString() );
		} else {
			// Tell me if there's something I should deal with here.
			Console.WriteLine ( (int)e.KeyChar );
		}
		// Every key press is marked handled, so the text box never inserts characters itself; all
		// changes come from the EditText calls above.
		e.Handled = true;
	}

}
}
