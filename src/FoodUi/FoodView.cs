using System.Windows.Forms;

namespace FoodUi
{
	/// <summary>
	/// The view for foods. It wires the food panel into the main window and reloads whenever the
	/// host raises Refreshed.
	/// </summary>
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
			
			// Items are loaded once here. Later refreshes only call LoadView, so they do not
			// reload the list.
			panel.GetListHost().LoadItems();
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
			App.Model.AppHost.MainWindow.SetViewControls(GetMenu(), GetToolBar(), contentPage);
		}
		
		public
		void SelectItem(int pos)
		{
			panel.GetListHost().SelectItem(pos);
		}
		
		public
		void SaveFood(App.Model.UserProfile user, App.Model.DayEntry entry, App.Model.FoodLine fl, App.Model.Food food)
		{
			panel.GetListHost().SaveItem(user, entry, fl, food);
		}
		
		public
		void Reload()
		{
			// Reload is sent as the Settings action to the list host.
			panel.GetListHost().DoAction(this, Core.ActionId.Settings, null);
		}
	}
}
