using System;
using System.Collections;
using App.Model;
using Core;

namespace App.Commands
{
	public partial class CommandHistory
	{
		/// <summary>
		/// Shows the user, day and view a command was run from before it is undone or redone, when
		/// another view is current. The main window activates a view through its CurrentView action.
		/// </summary>
		private void RestoreView(ICommand command)
		{
			UndoableCommand undoable = command as UndoableCommand;
			if (undoable != null && AppHost.SharedJournal != null)
			{
				AppHost.CurrentDocument.SetCurrentUser(undoable.Owner);
				AppHost.SharedJournal.SelectedDate = undoable.EntryDate;
			}
			if (undoable != null && undoable.SavedViewState != null && AppHost.MainWindow != null
				&& undoable.SavedViewState != AppHost.MainWindow.CurrentView)
			{
				AppHost.MainWindow.DoAction(this, ActionId.CurrentView, undoable.SavedViewState);
			}
		}
	}

	public partial class MoveFoodLinesCommand
	{
		/// <summary>
		/// Same rules as MoveExerciseLinesCommand.MoveUp, over the entry's food lines.
		/// </summary>
		private void MoveUp()
		{
			MoveLines(this.entry.FoodLines, this.lines, true);
			this.entry.RecordChanged();
			AppHost.OnFoodLinesMoved(this.user, this.entry, this.lines, true);
		}

		private void MoveDown()
		{
			MoveLines(this.entry.FoodLines, this.lines, false);
			this.entry.RecordChanged();
			AppHost.OnFoodLinesMoved(this.user, this.entry, this.lines, false);
		}

		/// <summary>
		/// Moves the selected lines of list one place up or down, as MoveExerciseLinesCommand
		/// does, and drops the lines that could not move from lines.
		/// </summary>
		internal static void MoveLines(FoodLineList list, ItemList lines, bool up)
		{
			Hashtable selected = new Hashtable();
			foreach (FoodLinePosition foodLineAndPosition in lines)
			{
				selected.Add(foodLineAndPosition.Line, null);
			}
			ArrayList unmoved = new ArrayList();
			int step = up ? -1 : 1;
			// Up goes from the top, down from the bottom, so a selected block moves together.
			for (int i = 0; i < lines.Count; i++)
			{
				FoodLinePosition foodLineAndPosition = lines[up ? i : lines.Count - 1 - i];
				FoodLine line = foodLineAndPosition.Line;
				int index = list.IndexOf(line);
				if (index + step < 0 || index + step >= list.Count
					|| selected.Contains(list[index + step]))
				{
					unmoved.Add(foodLineAndPosition);
				}
				else
				{
					list.RemoveAt(index);
					list.Insert(index + step, line);
				}
			}
			foreach (FoodLinePosition foodLineAndPosition in unmoved)
			{
				lines.Remove(foodLineAndPosition);
			}
		}
	}

	public partial class MoveIngredientLinesCommand
	{
		/// <summary>
		/// Same rules as MoveFoodLinesCommand, over the recipe's ingredient lines; the recipe is
		/// resolved again afterwards.
		/// </summary>
		private void MoveUp()
		{
			MoveFoodLinesCommand.MoveLines(this.food.Ingredients, this.lines, true);
			this.food.ResolveReferences(AppHost.CurrentDocument);
			AppHost.OnIngredientLinesMoved(this.food, this.lines, true);
		}

		private void MoveDown()
		{
			MoveFoodLinesCommand.MoveLines(this.food.Ingredients, this.lines, false);
			this.food.ResolveReferences(AppHost.CurrentDocument);
			AppHost.OnIngredientLinesMoved(this.food, this.lines, false);
		}
	}

	public partial class SetMeasurementValueCommand
	{
		/// <summary>
		/// Stores the new value (a number, or null to remove the measurement) after keeping the
		/// one the entry held, so Undo can put it back.
		/// </summary>
		public override void Do()
		{
			Measurement current = this.entry.Measurements[this.measurement];
			if (current != null)
			{
				this.oldValue = current.Value;
				this.oldUnit = current.Unit;
			}
			else
			{
				this.oldValue = null;
				this.oldUnit = null;
			}
			this.SetValue(this.newValue, this.newUnit);
		}

		public override void Undo()
		{
			this.SetValue(this.oldValue, this.oldUnit);
		}

		private void SetValue(object value, MeasurementUnit unit)
		{
			if (value == null)
			{
				this.entry.Measurements.Remove(this.measurement);
			}
			else
			{
				Measurement mv = new Measurement();
				mv.Kind = this.measurement;
				mv.Value = Convert.ToSingle(value);
				mv.Unit = unit;
				this.entry.Measurements[this.measurement] = mv;
			}
			AppHost.OnMeasurementChanged(this.user, this.entry, this.measurement);
		}
	}
}
