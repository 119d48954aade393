namespace ViewControls {
using System.Windows.Forms;

using App.Model;
using Widgets;

public partial class JournalView {

	// Shows the notes of the current user on the selected day; with no document, no day and no text.
	public override void LoadView() {
		Document document = AppHost.CurrentDocument;
		if ( document == null || document.GetCurrentUser() == null ) {
			host.Editor.SetEntry ( null, null );
			host.Editor.Text = "";
			return;
		}
		UserProfile user = document.GetCurrentUser();
		host.Editor.SetEntry ( user, user.GetOrCreateEntry ( AppHost.SharedJournal.SelectedDate ) );
		host.Editor.RefreshText();
	}

	// The view's Edit menu, merged into the main menu. Each item carries the action id that the
	// editor's DoAction maps to the operation named by its text.
	public override MainMenu GetMenu() {
		MainMenu menu = new MainMenu();
		PopupMenu edit = new PopupMenu ( "&Edit" );
		edit.MergeType = MenuMerge.MergeItems;
		edit.MenuItems.Add ( CreateMenuItem ( Core.ActionId.Cut, "Cu&t" ) );
		edit.MenuItems.Add ( CreateMenuItem ( Core.ActionId.Copy, "&Copy" ) );
		edit.MenuItems.Add ( CreateMenuItem ( Core.ActionId.Paste, "&Paste" ) );
		edit.MenuItems.Add ( CreateMenuItem ( Core.ActionId.SelectAll, "Select &All" ) );
		menu.MenuItems.Add ( edit );
		return menu;
	}

	// The view's toolbar buttons, merged into the main toolbar.
	public override ToolBar GetToolBar() {
		ToolBar toolBar = new ActionToolBar();
		toolBar.Buttons.Add ( CreateButton ( Core.ActionId.Cut, "Cut" ) );
		toolBar.Buttons.Add ( CreateButton ( Core.ActionId.Copy, "Copy" ) );
		toolBar.Buttons.Add ( CreateButton ( Core.ActionId.Paste, "Paste" ) );
		return toolBar;
	}

	private MenuItem CreateMenuItem ( Core.ActionId id, string text ) {
		CommandMenuItem item = new CommandMenuItem ( id, host.Editor, null );
		item.Text = text;
		return item;
	}

	private ToolBarButton CreateButton ( Core.ActionId id, string text ) {
		ActionToolBarButton button = new ActionToolBarButton ( id, host.Editor, null );
		button.Text = text;
		button.ToolTipText = text;
		return button;
	}
}
}
