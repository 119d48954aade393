/*
 * Declares the application's delegate signatures for model events, along with a few shared enums.
 * Each handler receives the changed object. Every handler whose name starts with Entry, and the
 * food-line, exercise-line and measurement handlers, also receive the user and day entry the
 * change belongs to.
 */
using System;
using App.Commands;

namespace App.Model
{
	// Global Events
    public delegate void RefreshHandler();
    /// <summary>
    /// The old and new values are typed as object, so one signature fits any setting whatever its
    /// value type.
    /// </summary>
    public delegate void PropertyChangedHandler(Setting p, object oldValue, object newValue);
    public delegate void StateChangedHandler(object sender, object state);
    public enum Priority
    {
        Low = 0, Normal = 1, High = 2
    }
    public enum RdaGroup
    {
        /// <summary>
        /// None is 0, so a field of this type that is never assigned reads as None.
        /// </summary>
        None = 0, Male = 1, Female = 2, Pregnant = 3, Lactation = 4
    }
    /// <summary>
    /// The enum is backed by a byte, so each kind fits in one byte. Other is 0 and is therefore the
    /// default value.
    /// </summary>
    public enum MeasureKind : byte
    {
        Other = 0, Mass = 1, Volume = 2, Custom = 3, Length = 4, Time = 5
    }
	// Event Delegate Types
    public delegate void FoodChangedHandler(Food food);
	public delegate void FoodSelectedHandler(Food food);
	public delegate void FoodRemovedHandler(Food food);
    public delegate void ExerciseAddedHandler(Exercise exercise);
    public delegate void ExerciseRemovedHandler(Exercise exercise);
    public delegate void ExerciseSelectedHandler(Exercise exercise);
    public delegate void UserSelectedHandler(UserProfile user);
    public delegate void UserUpdatedHandler(UserProfile user);
    public delegate void UserRemovedHandler(UserProfile user);
    public delegate void EntryAddedHandler(UserProfile user, DayEntry entry);
    public delegate void EntryUpdatedHandler(UserProfile user, DayEntry entry);
    public delegate void EntryRemovedHandler(UserProfile user, DayEntry entry);
    public delegate void EntryListAddedHandler(UserProfile user, DayEntry entry, ItemList list);
    public delegate void EntryListRemovedHandler(UserProfile user, DayEntry entry, ItemList list);
    /// <summary>
    /// The up flag carries the direction of the move, so one handler covers both directions.
    /// </summary>
    public delegate void EntryListMovedHandler(UserProfile user, DayEntry entry, ItemList list, bool up);
    public delegate void FoodLineAddedHandler(UserProfile user, DayEntry entry, FoodLine line);
    public delegate void EntryClearedHandler(UserProfile user, DayEntry entry);
    /// <summary>
    /// The item handlers pass an ExerciseLinePositions value, although the parameter is named list.
    /// </summary>
    public delegate void EntryItemAddedHandler(UserProfile user, DayEntry entry, ExerciseLinePositions list);
    public delegate void EntryItemRemovedHandler(UserProfile user, DayEntry entry, ExerciseLinePositions list);
    public delegate void EntryItemMovedHandler(UserProfile user, DayEntry entry, ExerciseLinePositions list, bool up);
    public delegate void ExerciseLineRemovedHandler(UserProfile user, DayEntry entry, ExerciseLine line);
    public delegate void EntryCompletedHandler(UserProfile user, DayEntry entry);
    public delegate void FoodListAddedHandler(Food food, ItemList list);
	public delegate void FoodListRemovedHandler(Food food, ItemList list);
    public delegate void FoodListMovedHandler(Food food, ItemList list, bool up);
	public delegate void FoodIngredientAddedHandler(Food food, FoodLine line);
    public delegate void MeasurementChangedHandler(UserProfile user, DayEntry entry, MeasurementKind measurement);
    public delegate void EntrySavedHandler(UserProfile user, DayEntry entry);
}
