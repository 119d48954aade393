using System.Windows.Forms;

namespace App.Views2
{
	/// <summary>
	/// The view for logging exercise. It wires the exercise panel into the main window and reloads
	/// whenever the host raises Refreshed.
	/// </summary>
	public
	class ExerciseView: Core.View
	{
		ExercisePanel panel;
		Controls.ContentPage contentPage;
		public
		ExerciseView()
		{
			panel = new ExercisePanel();
			
			description = "ExerciseView.htm";
			contentControl = panel;
			caption = "Exercise";
			keyShortcut = Shortcut.CtrlF3;
			icon = App.Model.AppHost.LoadBitmap("ExerciseIcon.gif");
			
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
			// LoadView runs before the controls are handed to the main window, so the page shows
			// current data.
			App.Model.AppHost.MainWindow.SetViewControls(GetMenu(), GetToolBar(), contentPage);
		}
		
		public
		void SelectItem(int pos)
		{
			panel.GetListHost().SelectItem(pos);
		}
		
		public
		void SaveExercise(App.Model.UserProfile user, App.Model.DayEntry entry, App.Model.ExerciseLine fl, App.Model.Exercise exercise)
		{
			panel.GetListHost().SaveItem(user, entry, fl, exercise);
		}
		
		public
		void Reload()
		{
			panel.GetListHost().DoAction(this, Core.ActionId.Settings, null);
		}
	}
}
