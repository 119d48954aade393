namespace ChartDateControls {
using System.Collections;
using System.Windows.Forms;

using Core;
using Widgets;

public partial class ReportView {

	// Each call builds a new menu; the main window merges it with its own.
	public override MainMenu GetMenu() {
		MainMenu menu = new MainMenu();

		// The parent's own id does nothing; opening it refreshes the checks of the items below.
		CommandMenuItem reportMenu = new CommandMenuItem( Core.ActionId.DefaultAction, container, null );
		reportMenu.Text = "&Report";
		reportMenu.MenuItems.Add( CreateItem( "&Print...", Core.ActionId.Close, Shortcut.None ) );
		reportMenu.MenuItems.Add( CreateItem( "Print Pre&view", Core.ActionId.PrintPreview, Shortcut.None ) );
		reportMenu.MenuItems.Add( new MenuItem( "-" ) );
		reportMenu.MenuItems.Add( CreateItem( "Report &List", Core.ActionId.RemoveNote, Shortcut.None ) );
		reportMenu.MenuItems.Add( CreateItem( "Report &Options", Core.ActionId.ShowChart, Shortcut.None ) );
		reportMenu.MenuItems.Add( new MenuItem( "-" ) );
		reportMenu.MenuItems.Add( CreateItem( "&Refresh", Core.ActionId.ShowTips, Shortcut.F5 ) );
		menu.MenuItems.Add( reportMenu );

		return menu;
	}

	// Each call builds a new toolbar, since the main window moves its buttons into its own.
	public override ToolBar GetToolBar() {
		ToolBar toolBar = new ActionToolBar();
		toolBar.Buttons.Add( CreateButton( "Print", "Print the report", Core.ActionId.Close ) );
		toolBar.Buttons.Add( CreateButton( "Preview", "Print preview", Core.ActionId.PrintPreview ) );
		toolBar.Buttons.Add( ToolBarFactory.CreateSeparator() );
		toolBar.Buttons.Add( CreateButton( "Reports", "Show or hide the report list", Core.ActionId.RemoveNote ) );
		toolBar.Buttons.Add( CreateButton( "Options", "Show or hide the report options", Core.ActionId.ShowChart ) );
		toolBar.Buttons.Add( CreateButton( "Refresh", "Rebuild the report (F5)", Core.ActionId.ShowTips ) );
		return toolBar;
	}

	public override void LoadView() {
		// The report is rebuilt from the document each time the view is shown.
		container.DoAction( this, Core.ActionId.ShowTips, null );
	}

	// The reports of the view, in list order, for the main window's Reports menu.
	public IList Reports {
		get {
			return container.Reports;
		}
	}

	// Selects a report in the view's list, which builds and shows it.
	public void ShowReport( Reports.ReportBase report ) {
		container.SelectReport( report );
	}

	private MenuItem CreateItem( string text, Core.ActionId id, Shortcut shortcut ) {
		CommandMenuItem item = new CommandMenuItem( id, container, null );
		item.Text = text;
		item.Shortcut = shortcut;
		return item;
	}

	private ToolBarButton CreateButton( string text, string toolTip, Core.ActionId id ) {
		ActionToolBarButton button = new ActionToolBarButton( id, container, null );
		button.Text = text;
		button.ToolTipText = toolTip;
		return button;
	}
}
}
