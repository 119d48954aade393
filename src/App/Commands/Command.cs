/*
 * Holds the commands that change the current document: exercises, foods and users, the exercise
 * and food lines of a DayEntry, ingredient lines of a Food, and a day's notes. Each command's Do
 * applies its change through AppHost.CurrentDocument or the entry it was given, then raises the
 * matching AppHost notification so views can refresh. CommandHistory runs commands through
 * Execute, keeps the reversible ones on an undo stack, and moves them between the undo and redo
 * stacks as Undo and Redo are called. Line commands carry their lines as lists of line-and-index
 * pairs; the index order within each list decides how insertions and removals line up.
 */
using System;
using System.Collections;
using App.Model;
using Core;

namespace App.Commands
{
	/// <summary>
	/// Implements only ICommand and has no Undo method, so CommandHistory runs it but never puts it
	/// on the undo stack.
	/// </summary>
	public class AddExerciseCommand : ICommand
	{
		private Exercise exercise;
		
		public AddExerciseCommand(Exercise exercise)
		{
			this.exercise = exercise;
			// The flag is set as soon as the command is built, before Do runs.
			this.exercise.IsCustom = true;
		}

		public string Name
		{
			get
			{
				return "Add Exercise";
			}
		}

		public void Do()
		{
			Document db = AppHost.CurrentDocument;
			// The id is taken from the document before the exercise is added, so the exercise
			// already carries its id when listeners hear of it.
			this.exercise.ExerciseId = db.NextExerciseId;
			db.GetExercises().AddExercise(this.exercise);
			AppHost.OnExerciseAdded(this.exercise);
		}
	}
	
	/// <summary>
	/// Base for commands that CommandHistory can undo and redo; subclasses fill the protected
	/// fields in their constructors.
	/// </summary>
	public abstract class UndoableCommand : IUndoableCommand, ICommand
	{
		protected UserProfile user;
		protected DayEntry entry;
		protected View savedViewState;
		/// <summary>
		/// Passed with sender to AppHost.OnStateChanged after Undo and again just before Redo runs
		/// Do.
		/// </summary>
		protected object state;
		/// <summary>
		/// Reported through OnStateChanged after Redo's Do, and only when it is not null; among
		/// these commands only SetTextCommand sets it.
		/// </summary>
		protected object afterState;
		protected object sender;
		
		public abstract string Description {get;}
		public abstract void Do();
		public abstract void Undo();

		/// <summary>
		/// The undo and redo menu text comes from Description through this explicit interface
		/// member.
		/// </summary>
		string ICommand.Name {get {return this.Description;}}
		
		public UserProfile Owner {get {return this.user;}}
		public DateTime EntryDate {get {return this.entry.Date;}}
		/// <summary>
		/// Written by CommandHistory.Execute after Do has run, from the main window's current view.
		/// </summary>
		public View SavedViewState {get {return this.savedViewState;}
												set {this.savedViewState = value;}}
		public object State {get {return this.state;}}
		public object AfterState {get {return this.afterState;}}
		public object Sender {get {return this.sender;}}
		
		protected UndoableCommand() {}
	}
	
	public class AddExerciseLinesCommand : UndoableCommand
	{
		private ExerciseLinePositions lines;
		
		public AddExerciseLinesCommand(UserProfile user, DayEntry entry, ExerciseLinePositions list, object sender, object state)
		{
			this.user = user;
			this.entry = entry;
			this.lines = list;
			this.sender = sender;
			this.state = state;
		}
		
		public override string Description
		{
			get
			{
				return "Add ExerciseLine(s)";
			}
		}
		
		/// <summary>
		/// Inserts from the last pair to the first, which fits positions given in ascending order
		/// as indexes in the log before insertion. Example: pairs A@1 and B@3 in [x0,x1,x2,x3] give
		/// B before x3, then A before x1, ending [x0,A,x1,x2,B,x3]. Each line's calories are
		/// recomputed for this user and date first.
		/// </summary>
		public override void Do()
		{
			for (int i = this.lines.Count - 1; i >= 0; i--)
			{
				ExerciseLinePosition exerciseLineAndPosition = this.lines[i];
				exerciseLineAndPosition.Line.UpdateCalories(this.user, this.entry.Date);
				this.entry.ExerciseLog.InsertAt(exerciseLineAndPosition.Position, exerciseLineAndPosition.Line);
				AppHost.CurrentDocument.GetExerciseUsage().Increment(exerciseLineAndPosition.Line.Exercise);
			}
			this.entry.RecordChanged();
			AppHost.OnExerciseLinesAdded(this.user, this.entry, this.lines);
		}
		
		/// <summary>
		/// Removes in forward order, undoing Do's inserts. Continuing the example, removing at 1
		/// takes out A; B has then shifted back to 3, so removing at 3 takes out B.
		/// </summary>
		public override void Undo()
		{
			foreach (ExerciseLinePosition exerciseLineAndPosition in this.lines)
			{
				this.entry.ExerciseLog.RemoveAt(exerciseLineAndPosition.Position);
				AppHost.CurrentDocument.GetExerciseUsage().Decrement(exerciseLineAndPosition.Line.Exercise);
			}
			this.entry.RecordChanged();
			AppHost.OnExerciseLinesRemoved(this.user, this.entry, this.lines);
		}
	}
	
	/// <summary>
	/// Marks the food as a favorite when the command is built; like AddExerciseCommand it is not
	/// undoable.
	/// </summary>
	public class AddFoodCommand : ICommand
	{
		private Food food;
		
		public AddFoodCommand(Food food)
		{
			this.food = food;
			this.food.IsFavorite = true;
		}

		public string Name
		{
			get
			{
				return "Add Food";
			}
		}

		public void Do()
		{
			Document db = AppHost.CurrentDocument;
			this.food.FoodId = db.NextFoodId;
			db.GetFoods().Add(this.food);
			AppHost.OnFoodAdded(this.food);
		}
	}
	
	public class AddFoodLinesCommand : UndoableCommand
	{
		private ItemList lines;
		
		public AddFoodLinesCommand(UserProfile user, DayEntry entry, ItemList list, object sender, object state)
		{
			this.user = user;
			this.entry = entry;
			this.lines = list;
			this.sender = sender;
			this.state = state;
		}
		
		public override string Description
		{
			get
			{
				return "Add FoodLine(s)";
			}
		}
		
		/// <summary>
		/// Uses the same reverse-order insertion as AddExerciseLinesCommand, with each line's
		/// nutrients refreshed before it is placed and the food's usage count raised.
		/// </summary>
		public override void Do()
		{
			for (int i = this.lines.Count - 1; i >= 0; i--)
			{
				FoodLinePosition foodLineAndPosition = this.lines[i];
				foodLineAndPosition.Line.UpdateNutrients();
				this.entry.FoodLines.Insert(foodLineAndPosition.Position, foodLineAndPosition.Line);
				AppHost.CurrentDocument.GetFoodUsage().Increment(foodLineAndPosition.Line.Food);
			}
			this.entry.RecordChanged();
			AppHost.OnFoodLinesAdded(this.user, this.entry, this.lines);
		}
		
		public override void Undo()
		{
			foreach (FoodLinePosition foodLineAndPosition in this.lines)
			{
				this.entry.FoodLines.RemoveAt(foodLineAndPosition.Position);
				AppHost.CurrentDocument.GetFoodUsage().Decrement(foodLineAndPosition.Line.Food);
			}
			this.entry.RecordChanged();
			AppHost.OnFoodLinesRemoved(this.user, this.entry, this.lines);
		}
	}

	/// <summary>
	/// Edits a food's ingredient list rather than a day entry; it implements only ICommand, so it
	/// is not undoable.
	/// </summary>
	public class AddIngredientLinesCommand : ICommand
	{
		private Food food;
		private ItemList lines;
		
		public AddIngredientLinesCommand(Food food, ItemList list)
		{
			this.food = food;
			this.lines = list;
		}
		
		public string Name
		{
			get
			{
				return "Add Ingredient FoodLine(s)";
			}
		}

		public void Do()
		{
			for (int i = this.lines.Count - 1; i >= 0; i--)
			{
				FoodLinePosition foodLineAndPosition = this.lines[i];
				foodLineAndPosition.Line.UpdateNutrients();
				this.food.Ingredients.Insert(foodLineAndPosition.Position, foodLineAndPosition.Line);
			}
			// References are resolved once, after all inserts, against the current document.
			this.food.ResolveReferences(AppHost.CurrentDocument);
			AppHost.OnIngredientLinesAdded(this.food, this.lines);
		}
	}

	/// <summary>
	/// Unlike the exercise and food commands, no id is assigned here; the profile is added as
	/// given.
	/// </summary>
	public class AddUserCommand : ICommand
	{
		private UserProfile user;
		
		public AddUserCommand(UserProfile user)
		{
			this.user = user;
		}
		
		public string Name
		{
			get
			{
				return "Add User";
			}
		}
		
		public void Do()
		{
			Document db = AppHost.CurrentDocument;
			db.GetUsers().Add(this.user);
			AppHost.OnUserAdded(this.user);
		}
	}
	
	public partial class CommandHistory : IActionHandler
	{
		/// <summary>
		/// Holds commands that Execute recorded or Redo re-ran; the top one is the next to undo.
		/// </summary>
		private Stack undoStack;
		/// <summary>
		/// Filled only by Undo and emptied by every Execute, so redo is possible only until the
		/// next new command.
		/// </summary>
		private Stack redoStack;
		
		public CommandHistory()
		{
			this.undoStack = new Stack();
			this.redoStack = new Stack();
		}
		
		public void Clear()
		{
			this.undoStack.Clear();
			this.redoStack.Clear();
		}
		
		public bool CanUndo()
		{
			return !(this.undoStack.Count == 0);
		}
	
		public bool CanRedo()
		{
			return !(this.redoStack.Count == 0);
		}
	
		/// <summary>
		/// Returns an empty string when there is nothing to undo, so a caller can show the name
		/// without checking CanUndo first.
		/// </summary>
		public string PeekUndoName()
		{
			ICommand undoCommand;
			string undoText;
			if (this.undoStack.Count == 0)
			{
				undoText = "";
			}
			else
			{
				undoCommand = (ICommand) this.undoStack.Peek();
				undoText = undoCommand.Name;
			}
			return undoText;
		}

		public string PeekRedoName()
		{
			ICommand redoCommand;
			string redoText;
			if (this.redoStack.Count == 0)
			{
				redoText = "";
			}
			else
			{
				redoCommand = (ICommand) this.redoStack.Peek();
				redoText = redoCommand.Name;
			}
			return redoText;
		}
		
		/// <summary>
		/// Records the command for undo when it supports it.
		/// </summary>
		public void Execute(ICommand command)
		{
			this.Execute(command, true);
		}
		
		public void Execute(ICommand command, bool canUndo)
		{
			// Do runs first; if it throws, nothing is pushed and the redo stack is left as it was.
			command.Do();
			if (canUndo)
			{
				// Commands that are only ICommand are run but not recorded, even with canUndo
				// true.
				if (command is IUndoableCommand)
				{
					this.undoStack.Push(command);
				}
				if (command is UndoableCommand)
				{
					UndoableCommand commandCandidate = (UndoableCommand) command;
					// The view is captured after Do, so it reflects the screen once the change has
					// been applied.
					commandCandidate.SavedViewState = AppHost.MainWindow.CurrentView;
				}
			}
			// Cleared even when canUndo is false or the command was not recorded, so any earlier
			// redo path is dropped.
			this.redoStack.Clear();
		}
	
		/// <summary>
		/// Does nothing on an empty stack. Otherwise the popped command gets its saved view
		/// restored before its Undo runs, then goes on the redo stack.
		/// </summary>
		public void Undo()
		{
			if (this.undoStack.Count > 0)
			{
				IUndoableCommand command = (IUndoableCommand) this.undoStack.Pop();
				this.RestoreView(command);
				command.Undo();
				if (command is UndoableCommand)
				{
					UndoableCommand command2 = (UndoableCommand) command;
					// Reports the pre-command state once the change has been reverted.
					AppHost.OnStateChanged(command2.Sender, command2.State);
				}
				this.redoStack.Push(command);
			}
		}
	
		/// <summary>
		/// Mirrors Undo: the command's view is restored and its before-state reported, Do runs
		/// again, and the command returns to the undo stack without the redo stack being cleared.
		/// </summary>
		public void Redo()
		{
			if (this.redoStack.Count > 0)
			{
				ICommand command = (ICommand) this.redoStack.Pop();
				this.RestoreView(command);
				if (command is UndoableCommand)
				{
					UndoableCommand command2 = (UndoableCommand) command;
					AppHost.OnStateChanged(command2.Sender, command2.State);
				}
				command.Do();
				if (command is UndoableCommand)
				{
					UndoableCommand command2 = (UndoableCommand) command;
					// AfterState is optional; when it is null, the state reported before Do
					// stands.
					if (command2.AfterState != null)
					{
						AppHost.OnStateChanged(command2.Sender, command2.AfterState);
					}
				}
				this.undoStack.Push(command);
			}
		}

		/// <summary>
		/// Only Undo and Redo are acted on; any other id is ignored.
		/// </summary>
		public void DoAction(object sender, ActionId id, object tag)
		{
			switch (id)
			{
				case ActionId.Undo:
					this.Undo();
					break;
				case ActionId.Redo:
					this.Redo();
					break;
			}
		}
		
		public bool IsActionEnabled(object sender, ActionId id, object tag)
		{
			bool isEnabled;
			switch (id)
			{
				case ActionId.Undo:
					isEnabled = this.CanUndo();
					break;
				case ActionId.Redo:
					isEnabled = this.CanRedo();
					break;
				default:
					// Actions this handler does not own are reported as enabled.
					isEnabled = true;
					break;
			}
			return isEnabled;
		}
		
		/// <summary>
		/// Undo and Redo are never shown as checked.
		/// </summary>
		public bool IsActionChecked(object sender, ActionId id, object tag)
		{
			return false;
		}
	}

	/// <summary>
	/// Pairs a line with an index in the exercise log. Add commands treat the index as a point in
	/// the log before insertion, remove commands as the line's current index, and the move commands
	/// only read Line.
	/// </summary>
	public class ExerciseLinePosition
	{
		private ExerciseLine line;
		private int position;
		
		public ExerciseLinePosition(ExerciseLine exerciseLine, int pos)
		{
			this.line = exerciseLine;
			this.position = pos;
		}

		public ExerciseLine Line {get {return this.line;} set {this.line = value;}}
		public int Position {get {return this.position;} set {this.position = value;}}
	}
	
	/// <summary>
	/// Typed wrapper over an ArrayList of ExerciseLinePosition; order matters, since commands walk
	/// it forwards or backwards depending on the operation.
	/// </summary>
	public class ExerciseLinePositions : System.Collections.IEnumerable
	{
		private ArrayList items;

		public ExerciseLinePositions()
		{
			this.items = new ArrayList();
		}

		public int Count {get {return this.items.Count;}}

		public void Clear()
		{
			this.items.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return this.items.GetEnumerator();
		}

		public ExerciseLinePosition this[int index] {get {return (ExerciseLinePosition) this.items[index];}}

		public void Add(ExerciseLinePosition exerciseLineAndPosition)
		{
			this.items.Add(exerciseLineAndPosition);
		}
		
		/// <summary>
		/// ArrayList.Remove drops the first equal item and does nothing when the item is absent.
		/// </summary>
		public void Remove(ExerciseLinePosition exerciseLineAndPosition)
		{
			this.items.Remove(exerciseLineAndPosition);
		}
	}

	public class FoodLinePosition
	{
		private FoodLine line;
		private int position;

		public FoodLinePosition(FoodLine foodLine, int pos)
		{
			this.line = foodLine;
			this.position = pos;
		}

		public FoodLine Line {get {return this.line;} set {this.line = value;}}
		public int Position {get {return this.position;} set {this.position = value;}}
	}
	
	/// <summary>
	/// Food-line counterpart of ExerciseLinePositions, used by the food and ingredient line
	/// commands.
	/// </summary>
	public class ItemList : System.Collections.IEnumerable
	{
		private ArrayList items;
		
		public ItemList()
		{
			this.items = new ArrayList();
		}
		

		public int Count {get {return this.items.Count;}}
		
		public void Clear()
		{
			this.items.Clear();
		}
		
		public IEnumerator GetEnumerator()
		{
			return this.items.GetEnumerator();
		}

		public FoodLinePosition this[int index] {get {return (FoodLinePosition) this.items[index];}}

		public void Add(FoodLinePosition foodLineAndPosition)
		{
			this.items.Add(foodLineAndPosition);
		}
		
		public void Remove(FoodLinePosition foodLineAndPosition)
		{
			this.items.Remove(foodLineAndPosition);
		}
	}

	/// <summary>
	/// Shifts each selected line one place up or down. Lines that cannot move are dropped from the
	/// list, so later calls act only on lines that did move.
	/// </summary>
	public class MoveExerciseLinesCommand : UndoableCommand
	{
		private ExerciseLinePositions lines;
		private bool up;
		
		public MoveExerciseLinesCommand(UserProfile user, DayEntry entry, ExerciseLinePositions list, bool up, object sender, object state)
		{
			this.user = user;
			this.entry = entry;
			this.lines = list;
			this.up = up;
			this.sender = sender;
			this.state = state;
		}
		
		public override string Description
		{
			get
			{
				return "Move ExerciseLine(s)";
			}
		}
		
		public override void Do()
		{
			if (this.up)
			{
				this.MoveUp();
			}
			else
			{
				this.MoveDown();
			}
		}
		
		/// <summary>
		/// Undo runs the opposite direction over the list as pruned by Do.
		/// </summary>
		public override void Undo()
		{
			if (!this.up)
			{
				this.MoveUp();
			}
			else
			{
				this.MoveDown();
			}
		}

		private void MoveUp()
		{
			// Set of the selected lines, used to tell whether a neighbour is itself selected.
			Hashtable selected = new Hashtable();
			foreach (ExerciseLinePosition exerciseLineAndPosition in this.lines)
			{
				// Hashtable.Add throws on a duplicate key, so the list must not name the same line
				// twice.
				selected.Add(exerciseLineAndPosition.Line, null);
			}
			ArrayList unmoved = new ArrayList();
			// Walks in list order so that upper lines move first and free the slot for the ones
			// below them.
			foreach (ExerciseLinePosition exerciseLineAndPosition in this.lines)
			{
				ExerciseLine line = exerciseLineAndPosition.Line;
				int index = this.entry.ExerciseLog.IndexOf(line);
				// A line already at the top stays where it is.
				if (index == 0)
				{
					unmoved.Add(exerciseLineAndPosition);
				}
				else
				{
					ExerciseLine neighbour = this.entry.ExerciseLog[index - 1];
					// A line whose upper neighbour is also selected stays, which keeps a block at
					// the top together. Example: selected lines at 2 and 3 both move, to 1 and 2,
					// because the line at 2 has moved away before the line at 3 is checked;
					// selected lines at 0 and 1 both stay.
					if (!selected.Contains(neighbour))
					{
						this.entry.ExerciseLog.RemoveAt(index);
						this.entry.ExerciseLog.InsertAt(index - 1, line);
					}
					else
					{
						unmoved.Add(exerciseLineAndPosition);
					}
				}
			}
			// Pruned after the loop because the list is being enumerated above; the notification
			// and the later Undo see only the lines that moved.
			foreach (ExerciseLinePosition exerciseLineAndPosition in unmoved)
			{
				this.lines.Remove(exerciseLineAndPosition);
			}
			this.entry.RecordChanged();
			AppHost.OnExerciseLinesMoved(this.user, this.entry, this.lines, true);
		}

		private void MoveDown()
		{
			Hashtable selected = new Hashtable();
			foreach (ExerciseLinePosition exerciseLineAndPosition in this.lines)
			{
				selected.Add(exerciseLineAndPosition.Line, null);
			}
			ArrayList unmoved = new ArrayList();
			// Walks from the last pair to the first so that lower lines move down first, mirroring
			// MoveUp.
			for (int i = this.lines.Count - 1; i >= 0; i--)
			{
				ExerciseLinePosition exerciseLineAndPosition = this.lines[i];
				ExerciseLine line = exerciseLineAndPosition.Line;
				int index = this.entry.ExerciseLog.IndexOf(line);
				// A line already at the bottom of the log stays where it is.
				if (index == this.entry.ExerciseLog.Count - 1)
				{
					unmoved.Add(exerciseLineAndPosition);
				}
				else
				{
					ExerciseLine neighbour = this.entry.ExerciseLog[index + 1];
					if (!selected.Contains(neighbour))
					{
						this.entry.ExerciseLog.RemoveAt(index);
						this.entry.ExerciseLog.InsertAt(index + 1, line);
					}
					else
					{
						unmoved.Add(exerciseLineAndPosition);
					}
				}
			}
			foreach (ExerciseLinePosition exerciseLineAndPosition in unmoved)
			{
				this.lines.Remove(exerciseLineAndPosition);
			}
			this.entry.RecordChanged();
			AppHost.OnExerciseLinesMoved(this.user, this.entry, this.lines, false);
		}
	}

	public partial class MoveFoodLinesCommand : UndoableCommand
	{
		private ItemList lines;
		private bool up;
		
		public MoveFoodLinesCommand(UserProfile user, DayEntry entry, ItemList list, bool up, object sender, object state)
		{
			this.user = user;
			this.entry = entry;
			this.lines = list;
			this.up = up;
			this.sender = sender;
			this.state = state;
		}
		
		public override string Description
		{
			get
			{
				return "Move FoodLine(s)";
			}
		}
		
		public override void Do()
		{
			if (this.up)
			{
				this.MoveUp();
			}
			else
			{
				this.MoveDown();
			}
		}
		
		/// <summary>
		/// Undo runs the opposite direction of Do, as in MoveExerciseLinesCommand.
		/// </summary>
		public override void Undo()
		{
			if (!this.up)
			{
				this.MoveUp();
			}
			else
			{
				this.MoveDown();
			}
		}
	}
		
	public partial class MoveIngredientLinesCommand : ICommand
	{
		private Food food;
		private ItemList lines;
		private bool up;
		
		public MoveIngredientLinesCommand(Food food, ItemList list, bool up)
		{
			this.food = food;
			this.lines = list;
			this.up = up;
		}
		
		public string Name
		{
			get
			{
				return "Move Ingredient FoodLine(s)";
			}
		}
		
		/// <summary>
		/// Implements only ICommand, so the move is recorded without undo.
		/// </summary>
		public void Do()
		{
			if (this.up)
			{
				this.MoveUp();
			}
			else
			{
				this.MoveDown();
			}
		}
	}
	
	/// <summary>
	/// Removes the exercise from the document's list with no way to undo it through CommandHistory.
	/// </summary>
	public class RemoveExerciseCommand : ICommand
	{
		private Exercise exercise;

		public RemoveExerciseCommand(Exercise exercise)
		{
			this.exercise = exercise;
		}
		
		public string Name
		{
			get
			{
				return "Remove Exercise";
			}
		}
		
		public void Do()
		{
			Document db = AppHost.CurrentDocument;
			db.GetExercises().RemoveExercise(this.exercise);
			AppHost.OnExerciseRemoved(this.exercise);
		}
	}
	
	public class RemoveExerciseLinesCommand : UndoableCommand
	{
		private ExerciseLinePositions lines;
		
		public RemoveExerciseLinesCommand(UserProfile user, DayEntry entry, ExerciseLinePositions list, object sender, object state)
		{
			this.user = user;
			this.entry = entry;
			this.lines = list;
			this.sender = sender;
			this.state = state;
		}
		
		public override string Description
		{
			get
			{
				return "Remove ExerciseLine(s)";
			}
		}
		
		/// <summary>
		/// Removes from the last pair to the first, which fits ascending positions that are current
		/// indexes: with pairs at 1 and 3, removing 3 first keeps index 1 pointing at the right
		/// line. Each removed line lowers its exercise's usage count.
		/// </summary>
		public override void Do()
		{
			for (int i = this.lines.Count - 1; i >= 0; i--)
			{
				ExerciseLinePosition exerciseLineAndPosition = this.lines[i];
				this.entry.ExerciseLog.RemoveAt(exerciseLineAndPosition.Position);
				AppHost.CurrentDocument.GetExerciseUsage().Decrement(exerciseLineAndPosition.Line.Exercise);
			}
			this.entry.RecordChanged();
			AppHost.OnExerciseLinesRemoved(this.user, this.entry, this.lines);
		}
		
		/// <summary>
		/// Re-inserts in forward order, which puts the line at 1 back before the line at 3, with
		/// calories recomputed for this user and date.
		/// </summary>
		public override void Undo()
		{
			foreach (ExerciseLinePosition exerciseLineAndPosition in this.lines)
			{
				exerciseLineAndPosition.Line.UpdateCalories(this.user, this.entry.Date);
				this.entry.ExerciseLog.InsertAt(exerciseLineAndPosition.Position, exerciseLineAndPosition.Line);
				AppHost.CurrentDocument.GetExerciseUsage().Increment(exerciseLineAndPosition.Line.Exercise);
			}
			this.entry.RecordChanged();
			AppHost.OnExerciseLinesAdded(this.user, this.entry, this.lines);
		}
	}
		
	/// <summary>
	/// Like RemoveExerciseCommand, a one-way removal from the current document.
	/// </summary>
	public class RemoveFoodCommand : ICommand
	{
		private Food food;

		public RemoveFoodCommand(Food food)
		{
			this.food = food;
		}
		
		public string Name
		{
			get
			{
				return "Remove Food";
			}
		}
		
		public void Do()
		{
			Document db = AppHost.CurrentDocument;
			db.GetFoods().Remove(this.food);
			AppHost.OnFoodRemoved(this.food);
		}
	}
	
	public class RemoveFoodLinesCommand : UndoableCommand
	{
		private ItemList lines;

		public RemoveFoodLinesCommand(UserProfile user, DayEntry entry, ItemList list, object sender, object state)
		{
			this.user = user;
			this.entry = entry;
			this.lines = list;
			this.sender = sender;
			this.state = state;
		}
		
		public override string Description
		{
			get
			{
				return "Remove FoodLine(s)";
			}
		}
		
		public override void Do()
		{
			for (int i = this.lines.Count - 1; i >= 0; i--)
			{
				FoodLinePosition foodLineAndPosition = this.lines[i];
				this.entry.FoodLines.RemoveAt(foodLineAndPosition.Position);
				AppHost.CurrentDocument.GetFoodUsage().Decrement(foodLineAndPosition.Line.Food);
			}
			this.entry.RecordChanged();
			AppHost.OnFoodLinesRemoved(this.user, this.entry, this.lines);
		}
		
		/// <summary>
		/// Re-inserts each line at its recorded index in forward order, refreshing nutrients and
		/// raising usage counts as AddFoodLinesCommand.Do does.
		/// </summary>
		public override void Undo()
		{
			foreach (FoodLinePosition foodLineAndPosition in this.lines)
			{
				foodLineAndPosition.Line.UpdateNutrients();
				this.entry.FoodLines.Insert(foodLineAndPosition.Position, foodLineAndPosition.Line);
				AppHost.CurrentDocument.GetFoodUsage().Increment(foodLineAndPosition.Line.Food);
			}
			this.entry.RecordChanged();
			AppHost.OnFoodLinesAdded(this.user, this.entry, this.lines);
		}
	}
	
	/// <summary>
	/// Removes ingredients from the last pair to the first and resolves references once afterwards;
	/// not undoable.
	/// </summary>
	public class RemoveIngredientLinesCommand : ICommand
	{
		private Food food;
		private ItemList lines;
		
		public RemoveIngredientLinesCommand(Food food, ItemList list)
		{
			this.food = food;
			this.lines = list;
		}
		
		public string Name
		{
			get
			{
				return "Remove Ingredient FoodLine(s)";
			}
		}
		
		public void Do()
		{
			for (int i = this.lines.Count - 1; i >= 0; i--)
			{
				FoodLinePosition foodLineAndPosition = this.lines[i];
				this.food.Ingredients.RemoveAt(foodLineAndPosition.Position);
			}
			this.food.ResolveReferences(AppHost.CurrentDocument);
			AppHost.OnIngredientLinesRemoved(this.food, this.lines);
		}
	}
	
	/// <summary>
	/// One-way removal of the profile from the document's users.
	/// </summary>
	public class RemoveUserCommand : ICommand
	{
		private UserProfile user;

		public RemoveUserCommand(UserProfile user)
		{
			this.user = user;
		}
		
		public string Name
		{
			get
			{
				return "Remove User";
			}
		}
		
		public void Do()
		{
			Document db = AppHost.CurrentDocument;
			db.GetUsers().Remove(this.user);
			AppHost.OnUserRemoved(this.user);
		}
	}
	
	public partial class SetMeasurementValueCommand : UndoableCommand
	{
		/// <summary>
		/// Which measurement of the entry the command changes; the constructor fills only the new
		/// value and unit, while oldValue and oldUnit start unset.
		/// </summary>
		private MeasurementKind measurement;
		private object newValue;
		private MeasurementUnit newUnit;
		private object oldValue;
		private MeasurementUnit oldUnit;
		
		public SetMeasurementValueCommand(UserProfile user, DayEntry entry, MeasurementKind measurement, object newValue, MeasurementUnit newUnit, object sender, object state)
		{
			this.user = user;
			this.entry = entry;
			this.measurement = measurement;
			this.newValue = newValue;
			this.newUnit = newUnit;
			this.sender = sender;
			this.state = state;
		}
		
		public override string Description
		{
			get
			{
				return "Set MeasurementValue";
			}
		}
	}
	
	/// <summary>
	/// Replaces the entry's notes as a whole rather than editing part of them.
	/// </summary>
	public class SetTextCommand : UndoableCommand
	{
		private string text;
		private string oldText;
		
		public SetTextCommand(UserProfile user, DayEntry entry, string insertString, object sender, object state, object afterState)
		{
			this.user = user;
			this.entry = entry;
			this.text = insertString;
			// The previous notes are captured when the command is built, so Undo restores the
			// notes as they were at construction rather than when Do ran.
			this.oldText = this.entry.Notes;
			this.sender = sender;
			this.state = state;
			this.afterState = afterState;
		}
		
		public override string Description
		{
			get
			{
				return "Set Text";
			}
		}

		public override void Do()
		{
			this.entry.Notes = this.text;
			AppHost.OnNotesChanged(this.user, this.entry);
		}
		
		public override void Undo()
		{
			this.entry.Notes = this.oldText;
			AppHost.OnNotesChanged(this.user, this.entry);
		}
	}

	/// <summary>
	/// Holds a source and a target measurement unit as two public fields.
	/// </summary>
	public class UnitPair
	{
		public MeasurementUnit FromUnit;
		public MeasurementUnit ToUnit;
		
		public UnitPair(MeasurementUnit fromUnit, MeasurementUnit toUnit)
		{
			this.FromUnit = fromUnit;
			this.ToUnit = toUnit;
		}
	}
}
