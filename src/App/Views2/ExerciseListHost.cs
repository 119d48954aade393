using System;
using System.Windows.Forms;

namespace App.Views2
{
	/// <summary>
	/// Scrolling host of the day's exercise line grid, with its column header.
	/// </summary>
	public class ExerciseListHost : Widgets.GridHost, Core.IActionHandler
	{
		ExerciseLineView lineView;

		public ExerciseListHost()
		{
			lineView = new ExerciseLineView();
		}

		public ExerciseLineView LineView
		{
			get {return lineView;}
		}

		public void LoadItems()
		{
		}

		public void SelectItem(int pos)
		{
		}

		public void SaveItem(App.Model.UserProfile user, App.Model.DayEntry entry, App.Model.ExerciseLine line, App.Model.Exercise exercise)
		{
		}

		public void DoAction(object sender, Core.ActionId id, object tag)
		{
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
