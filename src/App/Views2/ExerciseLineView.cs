/*
 * The event side of the exercise line grid. It subscribes to the program-wide model events for
 * changed, added, removed and moved lines, and applies each one only when it concerns the user and
 * day entry the grid shows. It also listens for the document being cleared and for undo state
 * changes, and it registers its context menu with the host's views. Unsubscribe removes each of
 * these registrations, which the static host otherwise keeps referencing.
 */
using System.Drawing;
using System.Windows.Forms;

namespace App.Views2
{
	public partial class ExerciseLineView : LineListControl
	{
		/// <summary>
		/// Compared by reference with the user and entry each event carries; both are null while
		/// nothing is shown.
		/// </summary>
		private App.Model.UserProfile currentUser;
		private App.Model.DayEntry currentEntry;

		public ExerciseLineView()
		{
			// Read here and again on each refresh, so a changed display font setting reaches the
			// grid.
			Font = App.Model.AppHost.Config.GetFont(App.Model.Setting.DisplayFont);

			App.Model.AppHost.ExerciseLineChanged += new App.Model.ExerciseLineRemovedHandler(HandleLineChanged);
			App.Model.AppHost.ExerciseLinesAdded += new App.Model.EntryItemAddedHandler(HandleLinesAdded);
			App.Model.AppHost.ExerciseLinesRemoved += new App.Model.EntryItemRemovedHandler(HandleLinesRemoved);
			App.Model.AppHost.ExerciseLinesMoved += new App.Model.EntryItemMovedHandler(HandleLineMoved);
			
			App.Model.AppHost.Views.Add(contextMenu);

			App.Model.AppHost.Cleared += new App.Model.RefreshHandler(HandleRefresh);

			App.Model.AppHost.StateChanged += new App.Model.StateChangedHandler(HandleStateChanged);
		}

		public void Unsubscribe()
		{
			// Removing a newly made delegate works because delegates with the same target and
			// method compare equal.
			App.Model.AppHost.ExerciseLineChanged -= new App.Model.ExerciseLineRemovedHandler(HandleLineChanged);
			App.Model.AppHost.ExerciseLinesAdded -= new App.Model.EntryItemAddedHandler(HandleLinesAdded);
			App.Model.AppHost.ExerciseLinesRemoved -= new App.Model.EntryItemRemovedHandler(HandleLinesRemoved);
			App.Model.AppHost.ExerciseLinesMoved -= new App.Model.EntryItemMovedHandler(HandleLineMoved);		

			App.Model.AppHost.Views.Remove(contextMenu);
			App.Model.AppHost.Cleared -= new App.Model.RefreshHandler(HandleRefresh);

			App.Model.AppHost.StateChanged -= new App.Model.StateChangedHandler(HandleStateChanged);
		}

		public void HandleLineChanged(App.Model.UserProfile user, App.Model.DayEntry entry, App.Model.ExerciseLine line)
		{
			// A change to another user's or another day's line leaves the grid untouched.
			if (user == currentUser && entry == currentEntry) this.UpdateLine(line);
		}
		public void HandleLinesAdded(App.Model.UserProfile user, App.Model.DayEntry entry, App.Commands.ExerciseLinePositions list)
		{
			if (user == currentUser && entry == currentEntry) this.InsertLines(list);
		}

		public void HandleLinesRemoved(App.Model.UserProfile user, App.Model.DayEntry entry, App.Commands.ExerciseLinePositions list)
		{
			if (user == currentUser && entry == currentEntry) RemoveLines(list);
		}

		public void HandleLineMoved(App.Model.UserProfile user, App.Model.DayEntry entry, App.Commands.ExerciseLinePositions list, bool up)
		{
			if (user == currentUser && entry == currentEntry) this.MoveLines(list, up);
		}

		private void HandleRefresh()
		{
			// The lines are reloaded first, then the font is reapplied, and Invalidate repaints
			// with both.
			ReloadLines();

			Font = App.Model.AppHost.Config.GetFont(App.Model.Setting.DisplayFont);

			Invalidate();
		}

		public override void RecalcuateExerciseLine(App.Model.ExerciseLine el)
		{
			// Calories are worked out from the shown user and the date of the shown day, so this
			// needs a day to be shown; currentEntry must not be null.
			el.UpdateCalories(currentUser, currentEntry.Date);
		}
	}
}
