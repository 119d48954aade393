/*
 * Shows a calendar control and keeps its selection tied to AppHost.SharedJournal.SelectedDate in
 * both directions. A date the user picks is written to the journal in OnCalendarDateChanged.
 * RefreshMonth, run on each AppHost.Refreshed event, copies the journal's date back into the
 * control and a month-and-year title. LoadView does the same copy when the view is shown.
 */
using System.Drawing;
using System;
using System.Windows.Forms;
using Core;
using App.Model;
using Controls;

namespace Calendars {
	// Calendar view.
	public class CalendarView : Core.View {
		private Widgets.CalendarView calendarControl;
		private Controls.ContentPage titleLabel;

		public CalendarView() {
			calendarControl = new Widgets.CalendarView();
			calendarControl.BackColor = Color.White;

			this.description = "CalendarView.htm";
			this.contentControl = calendarControl;
			this.caption = "Calendar";
			this.keyShortcut = Shortcut.CtrlF1;
			this.icon = AppHost.LoadBitmap("CalendarIcon.gif");

			titleLabel = new Controls.ContentPage();

			calendarControl.SelectionChanged += new EventHandler(OnCalendarDateChanged);

			AppHost.Refreshed += new RefreshHandler(this.RefreshMonth);
		}

		// Displays new selected date in the tool window.
		public void RefreshMonth() {
			DateTime selectedDate = AppHost.SharedJournal.SelectedDate;
			
			calendarControl.SelectedDate = selectedDate;
			// The format gives the full month name and four-digit year, following the current
			// culture.
			titleLabel.Text = String.Format("{0:MMMM yyyy}", selectedDate);
		}

		public override void ShowView() {
			LoadView();
			// LoadView runs first so the control and title already show the journal's date when
			// the title label is merged into the main window with the menu and toolbar.
			AppHost.MainWindow.MergeMenus(GetMenu(), GetToolBar(), titleLabel);
		}
		public override void LoadView() {
			DateTime selectedDate = AppHost.SharedJournal.SelectedDate;
			
			calendarControl.SelectedDate = selectedDate;
			titleLabel.Visible = true;
			calendarControl.Invalidate();
		}
		public override void HideView() {}

		public void OnCalendarDateChanged(object sender, EventArgs args) {
			AppHost.SharedJournal.SelectedDate = calendarControl.SelectedDate;
		}
	}
}
