using System;
using System.Collections;
using App.Model;
using Core;

namespace App.Commands
{
	public partial class CommandHistory
	{
		/// <summary>
		/// Shows the day and the view a command was run from before it is undone or redone, when
		/// another view is current. The main window activates a view through its CurrentView action.
		/// </summary>
		private void RestoreView(ICommand command)
		{
			UndoableCommand undoable = command as UndoableCommand;
			if (undoable != null && AppHost.SharedJournal != null)
				AppHost.SharedJournal.SelectedDate = undoable.EntryDate;
			if (undoable != null && undoable.SavedViewState != null && AppHost.MainWindow != null
				&& undoable.SavedViewState != AppHost.MainWindow.CurrentView)
			{
				((IActionHandler)AppHost.MainWindow).DoAction(this, ActionId.CurrentView, undoable.SavedViewState);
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
			Hashtable selected = new Hashtable();
			foreach (FoodLinePosition foodLineAndPosition in this.lines)
			{
				selected.Add(foodLineAndPosition.Line, null);
			}
			ArrayList unmoved = new ArrayList();
			foreach (FoodLinePosition foodLineAndPosition in this.lines)
			{
				FoodLine line = foodLineAndPosition.Line;
				int index = this.entry.FoodLines.IndexOf(line);
				if (index == 0)
				{
					unmoved.Add(foodLineAndPosition);
				}
				else
				{
					FoodLine neighbour = this.entry.FoodLines[index - 1];
					if (!selected.Contains(neighbour))
					{
						this.entry.FoodLines.RemoveAt(index);
						this.entry.FoodLines.Insert(index - 1, line);
					}
					else
					{
						unmoved.Add(foodLineAndPosition);
					}
				}
			}
			foreach (FoodLinePosition foodLineAndPosition in unmoved)
			{
				this.lines.Remove(foodLineAndPosition);
			}
			this.entry.RecordChanged();
			AppHost.OnEntryListUpdated(this.user, this.entry, this.lines, true);
		}

		private void MoveDown()
		{
			Hashtable selected = new Hashtable();
			foreach (FoodLinePosition foodLineAndPosition in this.lines)
			{
				selected.Add(foodLineAndPosition.Line, null);
			}
			ArrayList unmoved = new ArrayList();
			for (int i = this.lines.Count - 1; i >= 0; i--)
			{
				FoodLinePosition foodLineAndPosition = this.lines[i];
				FoodLine line = foodLineAndPosition.Line;
				int index = this.entry.FoodLines.IndexOf(line);
				if (index == this.entry.FoodLines.Count - 1)
				{
					unmoved.Add(foodLineAndPosition);
				}
				else
				{
					FoodLine neighbour = this.entry.FoodLines[index + 1];
					if (!selected.Contains(neighbour))
					{
						this.entry.FoodLines.RemoveAt(index);
						this.entry.FoodLines.Insert(index + 1, line);
					}
					else
					{
						unmoved.Add(foodLineAndPosition);
					}
				}
			}
			foreach (FoodLinePosition foodLineAndPosition in unmoved)
			{
				this.lines.Remove(foodLineAndPosition);
			}
			this.entry.RecordChanged();
			AppHost.OnEntryListUpdated(this.user, this.entry, this.lines, false);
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
			FoodLineList ingredients = this.food.Ingredients;
			Hashtable selected = new Hashtable();
			foreach (FoodLinePosition foodLineAndPosition in this.lines)
			{
				selected.Add(foodLineAndPosition.Line, null);
			}
			ArrayList unmoved = new ArrayList();
			foreach (FoodLinePosition foodLineAndPosition in this.lines)
			{
				FoodLine line = foodLineAndPosition.Line;
				int index = ingredients.IndexOf(line);
				if (index == 0)
				{
					unmoved.Add(foodLineAndPosition);
				}
				else
				{
					FoodLine neighbour = ingredients[index - 1];
					if (!selected.Contains(neighbour))
					{
						ingredients.RemoveAt(index);
						ingredients.Insert(index - 1, line);
					}
					else
					{
						unmoved.Add(foodLineAndPosition);
					}
				}
			}
			foreach (FoodLinePosition foodLineAndPosition in unmoved)
			{
				this.lines.Remove(foodLineAndPosition);
			}
			this.food.ResolveReferences(AppHost.CurrentDocument);
			AppHost.OnFoodOrderChanged(this.food, this.lines, true);
		}

		private void MoveDown()
		{
			FoodLineList ingredients = this.food.Ingredients;
			Hashtable selected = new Hashtable();
			foreach (FoodLinePosition foodLineAndPosition in this.lines)
			{
				selected.Add(foodLineAndPosition.Line, null);
			}
			ArrayList unmoved = new ArrayList();
			for (int i = this.lines.Count - 1; i >= 0; i--)
			{
				FoodLinePosition foodLineAndPosition = this.lines[i];
				FoodLine line = foodLineAndPosition.Line;
				int index = ingredients.IndexOf(line);
				if (index == ingredients.Count - 1)
				{
					unmoved.Add(foodLineAndPosition);
				}
				else
				{
					FoodLine neighbour = ingredients[index + 1];
					if (!selected.Contains(neighbour))
					{
						ingredients.RemoveAt(index);
						ingredients.Insert(index + 1, line);
					}
					else
					{
						unmoved.Add(foodLineAndPosition);
					}
				}
			}
			foreach (FoodLinePosition foodLineAndPosition in unmoved)
			{
				this.lines.Remove(foodLineAndPosition);
			}
			this.food.ResolveReferences(AppHost.CurrentDocument);
			AppHost.OnFoodOrderChanged(this.food, this.lines, false);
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
