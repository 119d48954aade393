namespace ViewControls {
using System.ComponentModel;
using System.Windows.Forms;

using App.Model;
using Controls;
using App.Views;

[DesignTimeVisible(false)]
public partial class JournalView
: Core.View {

	private TextViewHost
	host;

	private JournalPanel
	optionsPanel;

	// Constructor.	
	public JournalView() {
	
		// Initialize the user-view.
		host = new TextViewHost();

		// This is how we'll swap ourselves in with the plug-in host.
		description = "JournalView.htm";
		contentControl = host;
		caption = "Journal";
		keyShortcut = Shortcut.CtrlF5;
		icon = AppHost.LoadBitmap ( "JournalIcon.gif" );

		// Initialize the user-view options panel.
		optionsPanel = new JournalPanel();

		// My events.
		AppHost.Refreshed += new RefreshHandler(OnJournalChanged);
	}

	//
	// Input events.
	//

	// Tell our control to update the items it contains, if needed.
	// For example, when an item is changed by somebody else.
	public void OnJournalChanged() {
		LoadView();
	}
	
	public override void ShowView() {
		LoadView();
		// Unlike ReportView, this view passes its own options panel to the host.
		AppHost.MainWindow.MergeMenus ( GetMenu(), GetToolBar(), optionsPanel );
	}

	public override void HideView() {

	}

	// Selects a range of the journal text.
	public void SelectRange(int pos, int len) {
		host.Editor.SelectRange ( pos, len );
	}

	// Called when an item has changed.
	public void ReplaceText(UserProfile user, DayEntry entry, int pos, int len, string s) {
		host.Editor.ReplaceText ( user, entry, pos, len, s );
	}
	
	// Opens the find dialog, as the editor's Find... item does.
	public void ShowFindDialog() {
		// The editor opens the find dialog on ActionId.Find.
		host.Editor.DoAction ( this, Core.ActionId.Find, null );
	}	
}
}
