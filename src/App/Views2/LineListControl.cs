using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace App.Views2
{
	/// <summary>
	/// Grid of one day's exercise lines (exercise, minutes, calories); the exercise twin of the
	/// food line grid.
	/// </summary>
	public class LineListControl : Widgets.GridControl
	{
		protected LineListMenu contextMenu;
		protected App.Model.ExerciseLineCollection lines;

		public LineListControl()
		{
			contextMenu = new LineListMenu(this);
		}

		public void AddLine(App.Model.ExerciseLine line)
		{
		}

		public void UpdateLines(App.Commands.ExerciseLinePositions list)
		{
		}

		public void RemoveLines(App.Commands.ExerciseLinePositions list)
		{
		}

		public void MoveLines(App.Commands.ExerciseLinePositions list, bool up)
		{
		}

		public void ReloadLines()
		{
		}

		public virtual void RecalcuateExerciseLine(App.Model.ExerciseLine line)
		{
		}
	}

	/// <summary>
	/// The line grid's context menu; it also reports the grid's current line to the status bar.
	/// </summary>
	public class LineListMenu : ContextMenu, Core.IActionHandler, Controls.IStatusBarProvider
	{
		LineListControl owner;

		public LineListMenu(LineListControl list)
		{
			owner = list;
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

		public object GetStatusBarObject()
		{
			return null;
		}
	}
}
