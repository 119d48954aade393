using System;
using System.Drawing;
using System.Windows.Forms;

namespace App.Views2
{
	/// <summary>
	/// Scrolling host of the day's exercise line grid under its column header; the exercise twin of
	/// the food list host.
	/// </summary>
	public class ExerciseListHost : Widgets.GridHost, Core.IActionHandler
	{
		ExerciseLineView lineView;

		public ExerciseListHost() : base(new ExerciseLineView())
		{
			lineView = (ExerciseLineView) grid;
			BackColor = SystemColors.Window;
			Recalculate();
		}

		public ExerciseLineView LineView
		{
			get {return lineView;}
		}

		/// <summary>
		/// The scroll panel fills the host; the exercise column takes the width the number columns
		/// leave.
		/// </summary>
		public override void Recalculate()
		{
			base.Recalculate();
			if (scrollPanel == null || grid == null)
				return;
			Widgets.ColumnHeader.ColumnCollection columns = Columns.Columns;
			if (columns.Count == 3)
			{
				int width = Math.Max(120, scrollPanel.ViewportSize.Width - columns[1].Width - columns[2].Width);
				if (columns[0].Width != width)
				{
					columns[0].Width = width;
					Columns.Recalculate();
					ColChanged();
				}
			}
		}

		/// <summary>
		/// Fills the grid from the lines of the day it shows.
		/// </summary>
		public void LoadItems()
		{
			lineView.ReloadLines();
		}

		public void SelectItem(int pos)
		{
			lineView.SelectLine(pos);
		}

		/// <summary>
		/// Puts another exercise on a line, keeping its minutes (undoable).
		/// </summary>
		public void SaveItem(App.Model.UserProfile user, App.Model.DayEntry entry, App.Model.ExerciseLine line, App.Model.Exercise exercise)
		{
			lineView.ReplaceExercise(user, entry, line, exercise);
		}

		/// <summary>
		/// Refresh reloads the grid (fonts and lines); the line ids go to the grid's own actions.
		/// </summary>
		public void DoAction(object sender, Core.ActionId id, object tag)
		{
			switch (id)
			{
				case Core.ActionId.Refresh:
					lineView.Font = App.Model.AppHost.Config.GetFont(App.Model.Setting.DisplayFont);
					lineView.ReloadLines();
					break;
			}
		}

		public bool IsActionEnabled(object sender, Core.ActionId id, object tag)
		{
			return true;
		}

		public bool IsActionChecked(object sender, Core.ActionId id, object tag)
		{
			return false;
		}
	}
}
