using System.Windows.Forms;

namespace MeasurementUi
{
	/// <summary>
	/// The view for measurements. Unlike the food and exercise views, it tells the chart host when
	/// it is hidden.
	/// </summary>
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
			
			// Each Refreshed event reloads the view. Nothing loads list items in the constructor
			// here.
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
		
		public override void HideView()
		{
			// Hiding goes only to the chart host.
			panel.GetChartHost().OnHide();
		}
	}
}
