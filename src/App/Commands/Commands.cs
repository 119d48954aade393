/*
 * Command objects that write an edit into the model and announce it through AppHost. Each one
 * records, when it is built, what it needs to compare or restore: a clone of the edited exercise,
 * food or user, or the old field values of a diary or recipe line. Do applies the new values to
 * the live object, recomputes derived values where a line has them, and raises the matching
 * AppHost change event. For a rename, the object is taken out of its document list before CopyFrom
 * and put back after it. The two EntryCommand subclasses also have Undo, which repeats Do's steps
 * with the saved values.
 */
using System;
using System.Collections;
using App.Model;

namespace App.Commands
{
    public class UpdateExerciseCommand : ICommand
    {
        private Exercise exercise; // old exercise
        private Exercise oldExercise; // old exercise clone
        private Exercise newExercise; // new exercise

        /// <summary>
        /// The clone is taken here, before Do runs CopyFrom, so oldExercise still holds the name Do
        /// compares against and may keep as Code. The newExercise passed in is itself changed: its
        /// IsHidden is set.
        /// </summary>
        public UpdateExerciseCommand(Exercise exercise, Exercise newExercise)
        {
            this.exercise = exercise;
            this.newExercise = newExercise;
            this.newExercise.IsHidden = true;
            this.oldExercise = (Exercise)exercise.Clone();
        }

        // ICommand interface methods
        public string Name {
            get
            {
                return "Update Exercise";
            }
        }

        public void Do()
        {
            Document
                database = AppHost.CurrentDocument;

            // UPDATE exercise

            if (this.oldExercise.Name != this.newExercise.Name)
            { // if name is changed
                database.GetExercises().RemoveExercise(exercise);
            }

            // update exercise
            exercise.CopyFrom(this.newExercise);

            // Compared with the clone, not the live exercise, because CopyFrom has just
            // overwritten exercise's name.
            if (this.oldExercise.Name != this.newExercise.Name)
            {
                // Added back only after CopyFrom, so the exercise enters the list under its new
                // name.
                database.GetExercises().AddExercise(exercise);
                // save original name
                if (!exercise.IsCustom
                    && exercise.Code == null)
                {
                    // Only the first rename of a non-custom exercise records a name: renaming
                    // Running to Jogging sets Code to Running, and a later rename to Run finds
                    // Code already set and leaves it as Running.
                    exercise.Code = this.oldExercise.Name;
                }
            }
            AppHost.OnExerciseUpdated(exercise);
        }
    }

    public class UpdateExerciseLineCommand : EntryCommand
    {
        private ExerciseLine exerciseLine; /// entry exercise line
        private Exercise oldExercise; /// old exercise
        private float oldMinutes; /// old time
        private Exercise newExercise; /// new exercise
        private float newMinutes; /// new time

        /// <summary>
        /// Old exercise and minutes are read from the line here, so the command must be built
        /// before the line is changed; Undo writes these values back.
        /// </summary>
        public UpdateExerciseLineCommand(UserProfile user, DayEntry entry, ExerciseLine exerciseLine, Exercise exercise, float qty, System.Object sender, System.Object state)
        {
            User = user;
            Entry = entry;
            this.exerciseLine = exerciseLine;
            this.newExercise = exercise;
            this.newMinutes = qty;

            this.oldExercise = exerciseLine.Exercise;
            this.oldMinutes = exerciseLine.Minutes;

            Sender = sender;
            State = state;
        }

        // ICommand interface methods
        public override string Description {
            get
            {
                return "Update ExerciseLine";
            }
        }

        public override void Do()
        {
            // Usage moves from the exercise on the line to the new one: decremented before the
            // swap, incremented after it. If both are the same exercise the count ends where it
            // started.
            AppHost.CurrentDocument.GetExerciseUsage().Decrement(exerciseLine.Exercise);

            exerciseLine.Exercise = newExercise;
            exerciseLine.Minutes = newMinutes;
            // Calories are recomputed only after Exercise and Minutes both hold their new values,
            // using this user and the entry's date.
            exerciseLine.UpdateCalories(User, Entry.Date);
            Entry.RecordChanged(); // clear sums

            AppHost.CurrentDocument.GetExerciseUsage().Increment(exerciseLine.Exercise);

            AppHost.OnExerciseLineChanged(User, Entry, exerciseLine);
        }

        /// <summary>
        /// Mirrors Do with the constructor's saved values; it decrements usage for whatever
        /// exercise the line holds now, so it relies on the line being as Do left it.
        /// </summary>
        public override void Undo()
        {
            AppHost.CurrentDocument.GetExerciseUsage().Decrement(exerciseLine.Exercise);

            exerciseLine.Exercise = oldExercise;
            exerciseLine.Minutes = oldMinutes;
            exerciseLine.UpdateCalories(User, Entry.Date);
            Entry.RecordChanged(); // clear sums

            AppHost.CurrentDocument.GetExerciseUsage().Increment(exerciseLine.Exercise);

            AppHost.OnExerciseLineChanged(User, Entry, exerciseLine);
        }
    }

    public class UpdateFoodCommand : ICommand
    {
        private Food food; // old food
        private Food oldFood; // old food clone
        private Food newFood; // new food
        private System.Collections.Hashtable unitRenames;

        /// <summary>
        /// unitRenames is not read here; Do passes it unchanged to AppHost.OnFoodUpdated. The clone
        /// keeps the pre-edit name, which Do compares and may save as Description.
        /// </summary>
        public UpdateFoodCommand(Food food, Food newFood, Hashtable unitRenames)
        {
            this.food = food;
            this.newFood = newFood;
            this.unitRenames = unitRenames;

            // The replacement values are marked hidden only when the live food is not a favorite.
            if (!this.food.IsFavorite)
            {
                this.newFood.IsHidden = true;
            }

            this.oldFood = (Food)food.Clone();
        }

        // ICommand interface methods
        public string Name {
            get
            {
                return "Update Food";
            }
        }

        public void Do()
        {
            Document
                database = AppHost.CurrentDocument;

            // UPDATE food

            if (this.oldFood.Name != this.newFood.Name)
            { // if food name is changed
                database.GetFoods().Remove(food);
            }

            // update food
            food.CopyFrom(this.newFood);

            if (this.oldFood.Name != this.newFood.Name)
            {
                database.GetFoods().Add(food);
                // save original name
                if (!food.IsFavorite
                    && food.Description == null)
                {
                    // A renamed non-favorite food keeps its first name in Description; once
                    // Description is non-null, later renames leave it alone.
                    food.Description = this.oldFood.Name;
                }
            }
            AppHost.OnFoodUpdated(food, this.unitRenames);
        }
    }

    public class UpdateIngredientFoodLineCommand : ICommand
    {
        private Food parentFood; /// entry food
        private FoodLine foodLine; /// old foodLine
        private Meal oldMeal; /// old meal
        private Food oldFood; /// old food
        private float oldQuantity; /// old qty
        private MeasurementUnit oldUnit; /// olld unit

        private Meal newMeal; /// new meal
        private Food newFood; /// new food
        private float newQuantity; /// newqty
        private MeasurementUnit newUnit; /// new unit

        /// <summary>
        /// Records the line's current meal, food, quantity and unit as the old values; the recipe
        /// is kept so its references can be resolved after the change.
        /// </summary>
        public UpdateIngredientFoodLineCommand(Food recipe, FoodLine foodLine,
            Meal meal, Food food, float qty, MeasurementUnit unit)
        {
            parentFood = recipe;
            this.foodLine = foodLine;
            newMeal = meal;
            newFood = food;
            newQuantity = qty;
            newUnit = unit;

            oldMeal = foodLine.Meal;
            oldFood = foodLine.Food;
            oldQuantity = foodLine.Quantity;
            oldUnit = foodLine.Unit;
        }

        // ICommand interface methods
        public string Name {
            get
            {
                return "Update Ingredient FoodLine";
            }
        }

        public void Do()
        {
            foodLine.Meal = newMeal;
            foodLine.Food = newFood;
            foodLine.Quantity = newQuantity;
            foodLine.Unit = newUnit;
            // Nutrients are recomputed from the four new values before the parent recipe resolves
            // its references against the current document and listeners are told.
            foodLine.UpdateNutrients();
            parentFood.ResolveReferences(AppHost.CurrentDocument);
            AppHost.OnIngredientLineChanged(parentFood, foodLine);
        }
    }

    public class UpdateTextCommand : EntryCommand
    {
        private int selectionStart; /// selectionStart
        private int selectionLength; /// selectinLength
        private string insertString; /// insertString
        private string removedString; /// removed string

        /// <summary>
        /// removedString is cut from the notes as they are now, so the command must be built before
        /// the edit, and the selection must lie within Notes or Substring throws. With selLength 0
        /// it stays null.
        /// </summary>
        public UpdateTextCommand(UserProfile user, DayEntry entry, int selStart, int selLength, string insertString,
            System.Object sender, System.Object state, System.Object afterState)
        {
            User = user;
            Entry = entry;
            selectionStart = selStart;
            selectionLength = selLength;
            this.insertString = insertString;
            if (selectionLength > 0)
            {
                removedString = Entry.Notes.Substring(selectionStart, selectionLength);
            }

            Sender = sender;
            State = state;
            AfterState = afterState;
        }

        // ICommand interface methods
        public override string Description {
            get
            {
                return "Update Text";
            }
        }

        public override void Do()
        {
            Entry.Notes = ApplyTextEdit(Entry, selectionStart, selectionLength, insertString);
            AppHost.OnNotesChanged(User, Entry);
        }

        /// <summary>
        /// Returns the edited text without writing it to entry. Example: Notes "abcdef", start 2,
        /// len 3, insert "X": Remove gives "abf", Insert at 2 gives "abXf". A start equal to the
        /// shortened length appends instead. If Remove or Insert throws, as for a start past the
        /// end, the result is an empty string.
        /// </summary>
        public static string ApplyTextEdit(DayEntry entry, int start, int len, string insertString)
        {
            string
                text = entry.Notes;
            try
            {
                if (len > 0)
                {
                    text = text.Remove(start, len);
                }
                if (start == text.Length)
                {
                    text += insertString;
                }
                else
                {
                    text = text.Insert(start, insertString);
                }
            }
            catch (System.Exception)
            {
                text = "";
            }
            return text;
        }

        /// <summary>
        /// Reverses Do on the current notes: removes insertString.Length characters at
        /// selectionStart, then puts removedString back. From "abXf" it removes "X" to get "abf"
        /// and inserts "cde" at 2 to get "abcdef". This holds only while the notes are as Do left
        /// them.
        /// </summary>
        public override void Undo()
        {
            string
                text = Entry.Notes;
            if (insertString.Length > 0)
            {
                text = text.Remove(selectionStart, insertString.Length);
            }
            if (removedString != null && removedString.Length > 0)
            {
                if (selectionStart == text.Length)
                {
                    text += removedString;
                }
                else
                {
                    text = text.Insert(selectionStart, removedString);
                }
            }
            Entry.Notes = text;
            AppHost.OnNotesChanged(User, Entry);
        }
    }

    public class UpdateUserCommand : ICommand
    {
        private UserProfile user; /// user
        private UserProfile oldUser; /// user clone
        private UserProfile newUser; /// new user

        /// <summary>
        /// The clone keeps the old name, which Do compares with the new one to decide whether the
        /// user leaves and rejoins the user list around CopyFrom.
        /// </summary>
        public UpdateUserCommand(UserProfile user, UserProfile newUser)
        {
            this.user = user;
            this.newUser = newUser;
            this.oldUser = (UserProfile)user.Clone();
        }

        // ICommand interface methods
        public string Name {
            get
            {
                return "Update User";
            }
        }

        public void Do()
        {
            Document
                database = AppHost.CurrentDocument;

            // update user
            if (this.oldUser.Name != this.newUser.Name)
            {
                database.GetUsers().Remove(user);
            }

            user.CopyFrom(this.newUser);

            if (this.oldUser.Name != this.newUser.Name)
            {
                database.GetUsers().Add(user);
            }
            AppHost.OnUserUpdated(user);
        }
    }
}
