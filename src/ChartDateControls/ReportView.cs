namespace ChartDateControls {
using System.ComponentModel;
using System.Windows.Forms;

using App.Model;
using BrowserViews;

[DesignTimeVisible(false)]
public partial class ReportView
: Core.View {

	private ReportContainer
	container;

	/// <summary>
	/// The view only registers its container control with the host. The host uses these fields to
	/// place and activate it.
	/// </summary>
	public ReportView() {
	
		// Initialize the user view.
		container = new ReportContainer();

		// This is how we'll swap ourselves in with the plug-in host.
		description = "ReportView.htm";
		contentControl = container;
		caption = "Report";
		// The Ctrl+F7 key combination is cast to a menu Shortcut for the host.
		keyShortcut = (Shortcut)( Keys.Control | Keys.F7 );
		icon = AppHost.LoadBitmap( "ReportIcon.gif" );
	}

	//
	// Input events.
	//

	public override void ShowView() {
		LoadView();
		AppHost.MainWindow.MergeMenus( GetMenu(), GetToolBar(), null );
	}

	public override void HideView() {
	
	}
	
	//
	// Data acessors.
	//

	public HtmlBrowser Content {
		get {
			return container.Browser;
		}
	}
}
}
