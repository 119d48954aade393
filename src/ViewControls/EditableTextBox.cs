namespace ViewControls {
using System;
using System.Windows.Forms;

using App.Model;
using App.Commands;
using Widgets;

public partial class EditableTextBox {

	// Builds the editor's context menu. Each item carries the action id that DoAction maps to
	// the operation named by its text.
	private ContextMenu CreateContextMenu() {
		ContextMenu menu = new DefaultContextMenu();

		menu.MenuItems.Add ( CreateMenuItem ( Core.ActionId.Cut, "Cu&t", Shortcut.CtrlX ) );
		menu.MenuItems.Add ( CreateMenuItem ( Core.ActionId.Copy, "&Copy", Shortcut.CtrlC ) );
		menu.MenuItems.Add ( CreateMenuItem ( Core.ActionId.Paste, "&Paste", Shortcut.CtrlV ) );
		menu.MenuItems.Add ( "-" );
		menu.MenuItems.Add ( CreateMenuItem ( Core.ActionId.SelectAll, "Select &All", Shortcut.CtrlA ) );
		menu.MenuItems.Add ( "-" );
		menu.MenuItems.Add ( CreateMenuItem ( Core.ActionId.Find, "&Find...", Shortcut.None ) );

		// A ContextMenu does not refresh its items itself, so the state is read on every popup.
		menu.Popup += new EventHandler(OnContextMenuPopup);
		return menu;
	}

	private MenuItem CreateMenuItem ( Core.ActionId id, string text, Shortcut shortcut ) {
		CommandMenuItem item = new CommandMenuItem ( id, this, null );
		item.Text = text;
		item.Shortcut = shortcut;
		item.ShowShortcut = shortcut != Shortcut.None;
		return item;
	}

	private void OnContextMenuPopup ( object sender, EventArgs e ) {
		foreach ( MenuItem menuItem in ((Menu)sender).MenuItems ) {
			if ( menuItem is CommandMenuItem ) {
				CommandMenuItem item = (CommandMenuItem)menuItem;
				item.Enabled = item.Handler.IsActionEnabled ( item, item.CommandId, item.CommandTag );
				item.Checked = item.Handler.IsActionChecked ( item, item.CommandId, item.CommandTag );
			}
		}
	}

	// Every change of the notes goes through here: len characters at pos are replaced by s, as
	// one undoable command. Undo puts the caret back where it was, redo after the inserted text.
	private void EditText ( int pos, int len, string s ) {
		if ( entry == null ) {
			// No day is shown (no document).
			return;
		}
		if ( s == null ) {
			s = "";
		}
		// Mono's SelectionLength can count a line break past the end of the text.
		len = Math.Min ( len, entry.Notes.Length - pos );
		UpdateTextCommand command = new UpdateTextCommand ( user, entry, pos, len, s,
			this, SelectionStart, pos + s.Length );

		// The command's notice would reload the whole text; the edit is shown here instead.
		suppressRefresh = true;
		AppHost.GetCommandStack().Execute ( command );
		suppressRefresh = false;

		Text = entry.Notes;
		SelectionStart = pos + s.Length;
		SelectionLength = 0;
		ScrollToCaret();
	}
}
}
