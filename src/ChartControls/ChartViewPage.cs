/*
 * Presents a ChartView as an application view page. The constructor makes the chart view the
 * page's content and sets the base view's description file name, caption, Ctrl+F6 shortcut and
 * icon. ShowView refreshes the options and merges this page's Chart menu and toolbar into the main
 * window. CreateMenuItem and CreateButton build every menu item and toolbar button with an action
 * id and the chart view as the command's target.
 */
using System.Windows.Forms;
using App.Model;
using Widgets;

namespace ChartControls
{
	public class ChartViewPage : Core.View
	{	
		private ChartView m_ChartView;

		public ChartViewPage()
		{
			m_ChartView = new ChartView();

			description = "ChartView.htm";
			contentControl = m_ChartView;
			caption = "Chart";
			keyShortcut = Shortcut.CtrlF6;
			icon = AppHost.LoadBitmap("ChartIcon.gif");
		}

		public override void ShowView()
		{
			LoadView();
			// GetMenu and GetToolBar build new objects on every call, so each ShowView merges a
			// fresh menu and toolbar.
			AppHost.MainWindow.MergeMenus(GetMenu(), GetToolBar(), null);
		}

		public override void HideView()
		{
		}

		/// <summary>
		/// The view's Chart menu, merged into the main menu; its items run the chart view's own
		/// actions: print the chart, show or hide the list and the options, reload.
		/// </summary>
		public override MainMenu GetMenu()
		{
			MainMenu menu = new MainMenu();
			PopupMenu chart = new PopupMenu("&Chart");
			chart.MergeType = MenuMerge.MergeItems;
			chart.MenuItems.Add(CreateMenuItem(Core.ActionId.Close, "&Print Chart"));
			chart.MenuItems.Add(CreateMenuItem(Core.ActionId.AddNote, "Show &List"));
			chart.MenuItems.Add(CreateMenuItem(Core.ActionId.EditNote, "Show &Options"));
			chart.MenuItems.Add(CreateMenuItem(Core.ActionId.ShowTips, "&Refresh"));
			menu.MenuItems.Add(chart);
			return menu;
		}

		public override ToolBar GetToolBar()
		{
			ToolBar toolBar = new ActionToolBar();
			toolBar.Buttons.Add(CreateButton(Core.ActionId.AddNote, "List"));
			toolBar.Buttons.Add(CreateButton(Core.ActionId.EditNote, "Options"));
			return toolBar;
		}

		private MenuItem CreateMenuItem(Core.ActionId id, string text)
		{
			CommandMenuItem item = new CommandMenuItem(id, m_ChartView, null);
			item.Text = text;
			return item;
		}

		private ToolBarButton CreateButton(Core.ActionId id, string text)
		{
			ActionToolBarButton button = new ActionToolBarButton(id, m_ChartView, null);
			button.Text = text;
			button.ToolTipText = text;
			return button;
		}

		public override void LoadView()
		{
			// The options are refreshed only while the content control is visible; a hidden page
			// skips the refresh until it is shown again.
			if (contentControl.Visible)
				m_ChartView.RefreshOptionsControl();
		}
	}
}
