using System;
using System.Collections;
using System.Windows.Forms;

namespace App.Views2
{
	/// <summary>
	/// The diary half of the exercise line grid: the user and day it shows, and the commands its
	/// adds, edits, deletes and moves run as (each undoable).
	/// </summary>
	public partial class ExerciseLineView
	{
		public App.Model.UserProfile CurrentUser
		{
			get { return currentUser; }
		}

		public App.Model.DayEntry CurrentEntry
		{
			get { return currentEntry; }
		}

		/// <summary>
		/// Shows the user's lines of the entry's day; null for either shows nothing.
		/// </summary>
		public void ShowDay(App.Model.UserProfile user, App.Model.DayEntry entry)
		{
			if (user == null || entry == null)
			{
				currentUser = null;
				currentEntry = null;
				SetLines(null);
				return;
			}
			if (user == currentUser && entry == currentEntry)
				return;
			currentUser = user;
			currentEntry = entry;
			SetLines(entry.ExerciseLog);
		}

		/// <summary>
		/// Undo and redo pass back the grid state saved with a command made here; it restores the
		/// selection of that moment when the grid shows the same day again.
		/// </summary>
		public void HandleStateChanged(object sender, object state)
		{
			LineState saved = state as LineState;
			if (sender == this && saved != null && saved.Entry == currentEntry && LineCount > 0)
				saved.Restore(this);
		}

		/// <summary>
		/// Asks the minutes of an exercise with the minutes dialog. previous says the minutes are
		/// those of an existing line.
		/// </summary>
		public static bool AskMinutes(App.Model.Exercise exercise, float minutes, bool previous, out float result)
		{
			result = minutes;
			using (App.Views.VersionedForm form = new App.Views.VersionedForm())
			{
				if (form.ShowQuantity(exercise.Name, minutes, previous) != DialogResult.OK)
					return false;
				result = form.Quantity;
			}
			return true;
		}

		/// <summary>
		/// Adds the exercises at the end of the day, asking the minutes of each; a cancelled
		/// question stops there.
		/// </summary>
		public void AddExercises(ArrayList exercises)
		{
			if (currentUser == null || currentEntry == null)
				return;
			ArrayList lines = new ArrayList();
			foreach (App.Model.Exercise exercise in exercises)
			{
				float minutes;
				if (!AskMinutes(exercise, 30, false, out minutes))
					break;
				App.Model.ExerciseLine line = new App.Model.ExerciseLine();
				line.Exercise = exercise;
				line.Minutes = minutes;
				lines.Add(line);
			}
			if (lines.Count == 0)
				return;
			// The add command inserts from the last line back, each at its place in the day as it
			// was, so appended lines all take the present count and keep their order.
			App.Commands.ExerciseLinePositions list = new App.Commands.ExerciseLinePositions();
			int count = currentEntry.ExerciseLog.Count;
			foreach (App.Model.ExerciseLine line in lines)
				list.Add(new App.Commands.ExerciseLinePosition(line, count));
			App.Model.AppHost.GetCommandStack().Execute(new App.Commands.AddExerciseLinesCommand(currentUser, currentEntry, list, this, SaveState()));
			Focus();
		}

		/// <summary>
		/// Asks the new minutes of the current line with the minutes dialog.
		/// </summary>
		public override void EditMinutes()
		{
			App.Model.ExerciseLine line = CurrentLine;
			if (line == null)
				return;
			float minutes;
			if (AskMinutes(line.Exercise, line.Minutes, true, out minutes) && minutes != line.Minutes)
				DbUpdate(line, line.Exercise, minutes);
		}

		public override void DbUpdate(App.Model.ExerciseLine line, App.Model.Exercise exercise, float minutes)
		{
			App.Model.AppHost.GetCommandStack().Execute(new App.Commands.UpdateExerciseLineCommand(currentUser, currentEntry, line, exercise, minutes, this, SaveState()));
		}

		protected override void DbDelete(App.Commands.ExerciseLinePositions list)
		{
			App.Model.AppHost.GetCommandStack().Execute(new App.Commands.RemoveExerciseLinesCommand(currentUser, currentEntry, list, this, SaveState()));
		}

		protected override void DbMove(App.Commands.ExerciseLinePositions list, bool up)
		{
			App.Model.AppHost.GetCommandStack().Execute(new App.Commands.MoveExerciseLinesCommand(currentUser, currentEntry, list, up, this, SaveState()));
		}

		/// <summary>
		/// Changes the exercise of a line, keeping its minutes (find and replace).
		/// </summary>
		public void ReplaceExercise(App.Model.UserProfile user, App.Model.DayEntry entry, App.Model.ExerciseLine line, App.Model.Exercise exercise)
		{
			App.Model.AppHost.GetCommandStack().Execute(new App.Commands.UpdateExerciseLineCommand(user, entry, line, exercise, line.Minutes, this, SaveState()));
		}

		LineState SaveState()
		{
			LineState state = new LineState();
			state.Entry = currentEntry;
			state.Save(this);
			return state;
		}

		/// <summary>
		/// The grid's selection together with the day it was taken on.
		/// </summary>
		class LineState : Widgets.EditableGrid.EditStateSaver
		{
			public App.Model.DayEntry Entry;
		}
	}
}
