/*
 * Builds the Exercise view as the main window does, for a fixed selected day, and keeps its panel,
 * line grid and the day entry shown. Tests add exercise lines through AddExerciseLinesCommand on
 * the shared command history. They edit, move and delete lines in the grid, undo those steps in
 * reverse order, and check both the grid rows and the day log's last chart values. The helpers are
 * internal static, so they run without an instance.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using App.Commands;
using App.Model;
using App.Views2;
using Charting;
using Xunit;

namespace DietOrganizer.Tests
{
    // The Exercise view as the main window builds it, showing the current user's selected day.
    public class ExerciseViewTests
    {
        private readonly ExercisePanel panel;
        private readonly ExerciseLineView grid;
        private readonly DayEntry day;

        public ExerciseViewTests()
        {
            AppHost.CurrentDocument = Document.CreateNew();
            // Set before LoadView, so the grid's CurrentEntry is the entry for this date.
            AppHost.SharedJournal.SelectedDate = new DateTime(2024, 3, 4);
            ExerciseView view = new ExerciseView();
            view.LoadView();
            panel = (ExercisePanel)view.Content;
            grid = panel.GetListHost().LineView;
            day = grid.CurrentEntry;
        }

        [Fact]
        public void FoundExerciseGoesIntoTheDayAtTheDaysWeightAndEachGridEditIsUndoable()
        {
            AdView results = Find<AdView>(panel);
            results.Search("running", results);  // no window yet: searched here, not on the search thread
            Assert.Equal(new object[] { Exercise("Running") }, results.GetSelectedExercises().ToArray());
            // Weight is recorded before the line is added, so the line's calories use 300 lb: 666
            // for 30 minutes.
            History.Execute(new SetMeasurementValueCommand(grid.CurrentUser, day, MeasurementKind.Weight, 300f, MeasurementUnit.Pound, null, null));
            AddLine(day, (Exercise)results.GetSelectedExercises()[0], 0, grid);
            ExerciseLine run = day.ExerciseLog[0];
            AssertShows(run);
            AssertDayLog(666f, 30f);
            Add("Walking");
            ExerciseLine walk = day.ExerciseLog[1];
            // Its minutes typed in the grid: zero is refused, 60 taken.
            grid.SelectLine(1);
            grid.DoKeyDown(Keys.Tab, false, false);
            grid.BeginEdit(false);
            foreach (string text in new string[] { "0", "60" })
            {
                ((Widgets.InlineTextBox)grid.Editor).TextBox.Text = text;
                grid.DoKeyDown(Keys.Enter, false, false);
            }
            // Walking at 60 minutes adds 476, twice the 238 it has at its first 30 minutes.
            AssertDayLog(666f + 476f, 90f);

            // Moves the selected walk line above running, which swaps the two rows.
            grid.MoveSelected(true);
            AssertShows(walk, run);
            grid.DeleteSelected();
            AssertShows(run);
            AssertDayLog(666f, 30f);

            // Undo goes back through the steps: the delete, then the move, then the minutes edit.
            // After the third undo, walking is back to 30 minutes, so 666 + 238 calories and 60
            // minutes.
            History.Undo();
            AssertShows(walk, run);
            History.Undo();
            AssertShows(run, walk);
            History.Undo();
            AssertDayLog(666f + 238f, 60f);
        }

        [Fact]
        public void FavouritesAreTheExercisesInUse()
        {
            AdView results = Find<AdView>(panel);
            results.ShowFavorites(null);
            Assert.Empty(Rows(results));
            Add("Cycling");
            results.FavoritesOnly = true;
            results.Search("ING", results);
            Assert.Equal(new object[] { Exercise("Cycling") }, Rows(results));
        }

        [Fact]
        public void UndoRestoresTheSavedSelectionAndLeavesAnotherDaysGridAlone()
        {
            foreach (string name in new string[] { "Walking", "Running", "Cycling" })
                Add(name);
            ExerciseLine cycle = day.ExerciseLog[2];
            grid.SelectLine(2);
            ((Widgets.RowGrid)grid).SelectRange(0, 0, true);
            grid.DeleteSelected();
            // Re-inserting would make the first line current; the saved state makes cycling current again.
            History.Undo();
            Assert.Same(cycle, grid.CurrentLine);

            grid.DeleteSelected();
            // The grid now shows the next day, so the undo that follows puts the three lines back
            // into the first day while this grid stays empty.
            grid.ShowDay(grid.CurrentUser, grid.CurrentUser.GetOrCreateEntry(day.Date.AddDays(1)));
            History.Undo();
            Assert.Equal(3, day.ExerciseLog.Count);
            Assert.Equal(0, grid.LineCount);
        }

        [Fact]
        public void AnUnsubscribedLineViewLeavesTheHostsViewsAndIsNoLongerReloaded()
        {
            int views = AppHost.Views.Count;
            ExerciseLineView discarded = new ExerciseLineView();
            // Unsubscribing leaves the host's view list at its earlier count.
            discarded.Unsubscribe();
            Assert.Equal(views, AppHost.Views.Count);
            System.Drawing.Font font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 20f);
            discarded.Font = font;
            AppHost.OnCleared();
            // The font set before OnCleared is still in place, so the discarded view was not
            // reloaded.
            Assert.Same(font, discarded.Font);
        }

        private void Add(string exercise)
        {
            AddLine(day, Exercise(exercise), day.ExerciseLog.Count, grid);
        }

        // What adding an exercise runs once the minutes dialog gave 30 minutes.
        internal static ExerciseLine AddLine(DayEntry day, Exercise exercise, int pos, object sender)
        {
            ExerciseLine line = new ExerciseLine();
            line.Exercise = exercise;
            // Fixed at 30 minutes, the value the minutes dialog would return.
            line.Minutes = 30;
            ExerciseLinePositions list = new ExerciseLinePositions();
            list.Add(new ExerciseLinePosition(line, pos));
            History.Execute(new AddExerciseLinesCommand(AppHost.CurrentDocument.GetCurrentUser(), day, list, sender, null));
            return line;
        }

        private void AssertShows(params ExerciseLine[] lines)
        {
            Assert.Equal(lines, Rows(grid));
        }

        // The day log's last bars: the shown day's calories and minutes.
        private void AssertDayLog(float calories, float minutes)
        {
            DayLogControl log = Find<DayLogControl>(panel);
            // Index 6 is the seventh and last bar, the shown day. Values are compared to one
            // decimal place.
            Assert.Equal(calories, ((DataSeries)Field(log, "primarySeries")).GetValue(6).Y, 1);
            Assert.Equal(minutes, ((DataSeries)Field(log, "secondarySeries")).GetValue(6).Y, 1);
        }

        private static object[] Rows(Control grid)
        {
            ArrayList rows = new ArrayList();
            // Takes the grid itself, or else the first RowGrid found among its child controls.
            foreach (Widgets.RowGrid.GridRow row in (grid as Widgets.RowGrid ?? Find<Widgets.RowGrid>(grid)).Rows)
                rows.Add(row.Data);
            return rows.ToArray();
        }

        internal static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        internal static T Find<T>(Control root) where T : Control
        {
            // Depth first in Controls order. The first match wins, and the result is null when
            // nothing matches.
            foreach (Control c in root.Controls)
            {
                T found = c as T ?? Find<T>(c);
                if (found != null)
                    return found;
            }
            return null;
        }

        internal static Exercise Exercise(string name)
        {
            // Prefix match on the name: the first exercise in document order whose name starts
            // with the text, or null when none does.
            foreach (Exercise e in AppHost.CurrentDocument.GetExercises())
                if (e.Name.StartsWith(name))
                    return e;
            return null;
        }

        /// <summary>
        /// The program-wide command stack that every command here runs through. Undo reverses the
        /// most recent command.
        /// </summary>
        internal static CommandHistory History { get { return AppHost.GetCommandStack(); } }
    }
}
