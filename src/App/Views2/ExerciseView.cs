/*
 * Wraps an ExercisePanel as a Core.View with a caption, a description file name, the Ctrl+F3
 * shortcut and an icon. The list items are loaded once in the constructor. After that, each
 * Refreshed or Reloaded event and each ShowView goes through LoadView, which shows the day and
 * refreshes all panes. ShowView then merges a newly built menu and toolbar into the main window.
 * Their commands go to three handlers: the detail pane for adding, copying and selecting, the line
 * view's Actions for line edits, and the panel for the pane toggles. SelectItem, SaveExercise and
 * Reload forward to the panel's list host.
 */
using System.Windows.Forms;

namespace App.Views2
{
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
			
			// This is the only load the constructor does; later refreshes reach the panel through
			// LoadView.
			panel.GetListHost().LoadItems();
			App.Model.AppHost.Refreshed += new App.Model.RefreshHandler(OnShowRequested);
			// A new, opened or closed document is shown (or cleared) the same way.
			App.Model.AppHost.Reloaded += new App.Model.RefreshHandler(OnShowRequested);
		}
		
		public
		void OnShowRequested()
		{
			LoadView();
		}
		
		public override void ShowView()
		{
			LoadView();
			// GetMenu and GetToolBar build new objects on every call, so each ShowView merges a
			// new set.
			App.Model.AppHost.MainWindow.MergeMenus(GetMenu(), GetToolBar(), contentPage);
		}
		
		/// <summary>
		/// Shows the current user's lines of the program-wide date and brings the panes up to date.
		/// </summary>
		public override void LoadView()
		{
			panel.ShowDay();
			panel.RefreshAll();
		}

		/// <summary>
		/// The Exercise menu: adding, copying and selecting in the detail pane's list, the line
		/// actions of the day's grid, and the two pane toggles.
		/// </summary>
		public override MainMenu GetMenu()
		{
			MainMenu menu = new MainMenu();
			Widgets.PopupMenu exercise = new Widgets.PopupMenu("E&xercise");
			exercise.MergeType = MenuMerge.MergeItems;
			exercise.MenuItems.Add(CreateMenuItem(Core.ActionId.AddExercise, panel.GetDetailPane(), "&Add Exercise..."));
			exercise.MenuItems.Add(CreateMenuItem(Core.ActionId.Copy, panel.GetDetailPane(), "&Copy List"));
			exercise.MenuItems.Add(CreateMenuItem(Core.ActionId.SelectAll, panel.GetDetailPane(), "&Select All in List"));
			exercise.MenuItems.Add(new MenuItem("-"));
			// Line commands go to the Actions of the list host's line view, the same view that
			// ExercisePanel gave to its detail pane.
			LineListMenu lineActions = panel.LineView.Actions;
			exercise.MenuItems.Add(CreateMenuItem(Core.ActionId.EditExercise, lineActions, "Change &Minutes..."));
			exercise.MenuItems.Add(CreateMenuItem(Core.ActionId.RemoveExercise, lineActions, "&Delete Lines"));
			exercise.MenuItems.Add(CreateMenuItem(Core.ActionId.MoveUp, lineActions, "Move &Up"));
			exercise.MenuItems.Add(CreateMenuItem(Core.ActionId.MoveDown, lineActions, "Move Do&wn"));
			exercise.MenuItems.Add(new MenuItem("-"));
			// ExercisePanel.DoAction handles these two ids, flipping the list pane for FirstView
			// and the detail area for LastView.
			exercise.MenuItems.Add(CreateMenuItem(Core.ActionId.FirstView, panel, "Add &Pane"));
			exercise.MenuItems.Add(CreateMenuItem(Core.ActionId.LastView, panel, "Day &Log"));
			menu.MenuItems.Add(exercise);
			return menu;
		}

		public override ToolBar GetToolBar()
		{
			// The toolbar repeats part of the menu: add, delete, the two moves and the LastView
			// toggle.
			ToolBar toolBar = new Widgets.ActionToolBar();
			LineListMenu lineActions = panel.LineView.Actions;
			toolBar.Buttons.Add(CreateButton(Core.ActionId.AddExercise, panel.GetDetailPane(), "Add", "Add the selected exercises to the day"));
			toolBar.Buttons.Add(CreateButton(Core.ActionId.RemoveExercise, lineActions, "Delete", "Delete the selected lines"));
			toolBar.Buttons.Add(CreateButton(Core.ActionId.MoveUp, lineActions, "Up", "Move the selected lines up"));
			toolBar.Buttons.Add(CreateButton(Core.ActionId.MoveDown, lineActions, "Down", "Move the selected lines down"));
			toolBar.Buttons.Add(CreateButton(Core.ActionId.LastView, panel, "Day Log", "Show or hide the day log"));
			return toolBar;
		}

		MenuItem CreateMenuItem(Core.ActionId id, Core.IActionHandler handler, string text)
		{
			// Items made here always pass a null tag to their handler.
			Widgets.CommandMenuItem item = new Widgets.CommandMenuItem(id, handler, null);
			item.Text = text;
			return item;
		}

		ToolBarButton CreateButton(Core.ActionId id, Core.IActionHandler handler, string text, string toolTip)
		{
			// As with menu items, the button passes a null tag to its handler.
			Widgets.ActionToolBarButton button = new Widgets.ActionToolBarButton(id, handler, null);
			button.Text = text;
			button.ToolTipText = toolTip;
			return button;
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
			// This view is passed as the sender of the Refresh action.
			panel.GetListHost().DoAction(this, Core.ActionId.Refresh, null);
		}
	}
}
