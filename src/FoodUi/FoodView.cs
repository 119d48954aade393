/*
 * Wraps a FoodPanel as a Core.View with a caption, a description file name, the Ctrl+F2 shortcut
 * and an icon. The list items are loaded in the constructor, and each Refreshed or Reloaded event
 * and each ShowView goes through LoadView. LoadView enables the panel only while a document is
 * open, reloads the items and refreshes the day tab and chart. ShowView merges a new Edit and View
 * menu and toolbar whose commands go either to the list host or to the panel's pane toggles.
 */
using System.Windows.Forms;

namespace FoodUi
{
	public
	class FoodView: Core.View
	{
		FoodPanel panel;
		Controls.ContentPage contentPage;
		public
		FoodView()
		{
			panel = new FoodPanel();
			
			description = "FoodView.htm";
			contentControl = panel;
			caption = "Foods";
			keyShortcut = Shortcut.CtrlF2;
			icon = App.Model.AppHost.LoadBitmap("FoodIcon.gif");
			
			contentPage = new Controls.ContentPage();
			
			// Items are loaded once here. Later refreshes call LoadView, which shows the selected
			// day of the current document again.
			panel.GetListHost().LoadItems();
			App.Model.AppHost.Refreshed += new App.Model.RefreshHandler(OnShowRequested);
			App.Model.AppHost.Reloaded += new App.Model.RefreshHandler(OnShowRequested);
		}
		
		/// <summary>
		/// Shows the current user's lines on the selected day, the day panel and the chart; the
		/// panel is disabled while no document is open.
		/// </summary>
		public override void LoadView()
		{
			// While no document is open the whole panel is disabled, but the items are still
			// loaded and the panes refreshed.
			panel.Enabled = App.Model.AppHost.CurrentDocument != null;
			panel.GetListHost().LoadItems();
			panel.RefreshAll();
		}
		
		/// <summary>
		/// Edit holds the line commands, View the two pane toggles.
		/// </summary>
		public override MainMenu GetMenu()
		{
			// Edit commands go to the list host. The View toggles go to FoodPanel, where
			// PreviousView flips the list pane and LastView flips the detail area.
			FoodListHost host = panel.GetListHost();
			MainMenu menu = new MainMenu();
			MenuItem edit = new MenuItem("&Edit");
			edit.MenuItems.Add(NewItem("&Quantity and Unit...", Core.ActionId.EditFood, host, Shortcut.None));
			edit.MenuItems.Add(NewItem("Move Line &Up", Core.ActionId.MoveUp, host, Shortcut.None));
			edit.MenuItems.Add(NewItem("Move Line Do&wn", Core.ActionId.MoveDown, host, Shortcut.None));
			edit.MenuItems.Add(NewItem("De&lete Lines", Core.ActionId.Delete, host, Shortcut.None));
			edit.MenuItems.Add(NewItem("Select All &Lines", Core.ActionId.SelectAll, host, Shortcut.None));
			MenuItem view = new MenuItem("&View");
			view.MenuItems.Add(NewItem("&Search Pane", Core.ActionId.PreviousView, panel, Shortcut.None));
			view.MenuItems.Add(NewItem("&Nutrition Pane", Core.ActionId.LastView, panel, Shortcut.None));
			menu.MenuItems.Add(edit);
			menu.MenuItems.Add(view);
			return menu;
		}
		
		public override ToolBar GetToolBar()
		{
			FoodListHost host = panel.GetListHost();
			// A plain ToolBar that starts with a separator, followed by Up, Down and Delete routed
			// to the list host.
			ToolBar toolBar = new ToolBar();
			toolBar.Buttons.Add(Core.ToolBarFactory.CreateSeparator());
			toolBar.Buttons.Add(NewButton("Up", "Move the selected lines up", Core.ActionId.MoveUp, host));
			toolBar.Buttons.Add(NewButton("Down", "Move the selected lines down", Core.ActionId.MoveDown, host));
			toolBar.Buttons.Add(NewButton("Delete", "Delete the selected lines", Core.ActionId.Delete, host));
			return toolBar;
		}
		
		static MenuItem NewItem(string text, Core.ActionId id, Core.IActionHandler handler, Shortcut shortcut)
		{
			// Items made here pass a null tag, and every call in this class passes Shortcut.None.
			Widgets.CommandMenuItem item = new Widgets.CommandMenuItem(id, handler, null);
			item.Text = text;
			item.Shortcut = shortcut;
			return item;
		}
		
		static ToolBarButton NewButton(string text, string tip, Core.ActionId id, Core.IActionHandler handler)
		{
			Widgets.ActionToolBarButton button = new Widgets.ActionToolBarButton(id, handler, null);
			button.Text = text;
			button.ToolTipText = tip;
			return button;
		}
		
		public
		void OnShowRequested()
		{
			LoadView();
		}
		
		public override void ShowView()
		{
			LoadView();
			App.Model.AppHost.MainWindow.MergeMenus(GetMenu(), GetToolBar(), contentPage);
		}
		
		public
		void SelectItem(int pos)
		{
			panel.GetListHost().SelectItem(pos);
		}
		
		public
		void SaveFood(App.Model.UserProfile user, App.Model.DayEntry entry, App.Model.FoodLine fl, App.Model.Food food)
		{
			// Saving is done by the list host for the given user, entry and line.
			panel.GetListHost().SaveItem(user, entry, fl, food);
		}
		
		public
		void Reload()
		{
			// Reload is sent as the Refresh action to the list host.
			panel.GetListHost().DoAction(this, Core.ActionId.Refresh, null);
		}
	}
}
