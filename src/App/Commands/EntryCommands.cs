using App.Model;

namespace App.Commands
{
	/// <summary>
	/// Base of the undoable commands that change one diary entry. The properties read and write
	/// UndoableCommand's own fields, which CommandHistory and EntryDate use.
	/// </summary>
	public abstract class EntryCommand : UndoableCommand
	{
		public UserProfile User {get {return this.user;} set {this.user = value;}}
		public DayEntry Entry {get {return this.entry;} set {this.entry = value;}}
		public new object Sender {get {return this.sender;} set {this.sender = value;}}
		public new object State {get {return this.state;} set {this.state = value;}}
		public new object AfterState {get {return this.afterState;} set {this.afterState = value;}}

		protected EntryCommand() {}
	}

	/// <summary>
	/// Base of the commands that replace a food line's meal, food, quantity and unit. cmdUser,
	/// cmdEntry, cmdSender and cmdState are UndoableCommand's own fields under other names.
	/// </summary>
	public abstract class FoodLineCommand : UndoableCommand
	{
		protected FoodLine cmdLine;
		protected Meal newMeal;
		protected Meal origMeal;
		protected Food newFood;
		protected Food origFood;
		protected float newQty;
		protected float origQty;
		protected MeasurementUnit newUnit;
		protected MeasurementUnit origUnit;

		protected UserProfile cmdUser {get {return this.user;} set {this.user = value;}}
		protected DayEntry cmdEntry {get {return this.entry;} set {this.entry = value;}}
		protected object cmdSender {get {return this.sender;} set {this.sender = value;}}
		protected object cmdState {get {return this.state;} set {this.state = value;}}

		protected FoodLineCommand() {}
	}
}
