/*
 * Wraps a MeasurementPanel as a Core.View with a caption, a description file name, the Ctrl+F4
 * shortcut and an icon. It reloads the panel on each Refreshed event and each ShowView. LoadView
 * loads the measurement items and then redraws the chart. HideView passes the hide on to the chart
 * host. The menu and toolbar each carry one LastView command routed to the panel, which shows or
 * hides the chart panel.
 */
using System.Windows.Forms;

namespace MeasurementUi
{
	public
	class MeasurementView: Core.View
	{
		MeasurementPanel panel;
		Controls.ContentPage contentPage;
		public
		MeasurementView()
		{
			panel = new MeasurementPanel();
			
			description = "MeasurementView.htm";
			contentControl = panel;
			caption = "Measure";
			keyShortcut = Shortcut.CtrlF4;
			icon = App.Model.AppHost.LoadBitmap("MeasurementIcon.gif");
			
			contentPage = new Controls.ContentPage();
			
			App.Model.AppHost.Refreshed += new App.Model.RefreshHandler(OnShowRequested);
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
		
		public override void HideView()
		{
			// The chart host is told when the view is hidden.
			panel.GetChartHost().OnHide();
		}

		/// <summary>
		/// Shows the measurements of the shown day and charts the selected kind.
		/// </summary>
		public override void LoadView()
		{
			panel.LoadItems();
			panel.RefreshChart();
		}

		/// <summary>
		/// The View menu toggles the chart panel (LastView, handled by the panel).
		/// </summary>
		public override MainMenu GetMenu()
		{
			MainMenu menu = new MainMenu();
			Widgets.PopupMenu view = new Widgets.PopupMenu("&View");
			view.MergeType = MenuMerge.MergeItems;
			Widgets.CommandMenuItem item = new Widgets.CommandMenuItem(Core.ActionId.LastView, panel, null);
			item.Text = "Measurement &Chart";
			view.MenuItems.Add(item);
			menu.MenuItems.Add(view);
			return menu;
		}

		public override ToolBar GetToolBar()
		{
			ToolBar toolBar = new Widgets.ActionToolBar();
			Widgets.ActionToolBarButton button = new Widgets.ActionToolBarButton(Core.ActionId.LastView, panel, null);
			button.Text = "Chart";
			button.ToolTipText = "Measurement Chart";
			// A toggle button can stay pressed; the panel reports LastView as checked while the
			// chart panel is visible.
			button.Style = ToolBarButtonStyle.ToggleButton;
			toolBar.Buttons.Add(button);
			return toolBar;
		}
	}
}
