/*
 * Drives the Foods view that FoodView loads, through its line grid (a FoodListBinder), its search
 * panel and its action panel, and checks each change against the selected day's entry and the
 * shared command history. The constructor gives every test a fresh document and a fixed selected
 * date before the view is loaded, so the grid's current entry is that day's. Tests edit the grid
 * directly, read totals from the entry and undo through History. Helpers type into the search box
 * while pumping WinForms messages, build lines on the document's second meal, and list the data of
 * the grid's rows.
 */
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using App.Model;
using FoodUi;
using Widgets;
using Xunit;

// Every test class works on AppHost's one document, history, events and WinForms thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DietOrganizer.Tests
{
    // The Foods view as the main window builds it, showing the current user's selected day.
    public class FoodViewTests
    {
        private readonly FoodPanel panel;
        private readonly FoodListBinder grid;
        /// <summary>
        /// The entry the grid shows once loaded; assertions read its lines and calorie total, so
        /// grid edits must land in this same object.
        /// </summary>
        private readonly DayEntry day;

        public FoodViewTests()
        {
            AppHost.CurrentDocument = Document.CreateNew();
            // Set before the view is created and loaded, so the CurrentEntry read below is this
            // date's entry.
            AppHost.SharedJournal.SelectedDate = new DateTime(2024, 3, 4);
            FoodView view = new FoodView();
            view.LoadView();
            panel = (FoodPanel)view.Content;
            grid = panel.GetListHost().Binder;
            day = grid.CurrentEntry;
        }

        [Fact]
        public void SearchedFoodGoesIntoTheDayAndEachLineEditIsUndoable()
        {
            Assert.Equal(new object[] { Food("Apple") }, Search("apple"));
            // The line the quantity dialog makes of the picked food: 2 medium apples at lunch.
            grid.AddItems(new ArrayList { Line("Apple", 2, "medium") });
            FoodLine apple = day.FoodLines[0];
            // 2 × 1.82 × 52 = 189.28 calories; the third argument is the number of decimal places
            // compared.
            Assert.Equal(2 * 1.82f * 52f, apple.Nutrients[Nutrient.Calories], 2);
            // A second line goes below the current one.
            grid.AddItems(new ArrayList { Line("Banana", 1, "medium") });
            FoodLine banana = day.FoodLines[1];
            // The day's total sums both lines: 189.28 + 1.18 × 89 = 189.28 + 105.02 = 294.30.
            Assert.Equal(2 * 1.82f * 52f + 1.18f * 89f, day.Calories, 2);
            AssertShows(apple, banana);

            // Sets the apple line to 100 grams as one undoable step; the total becomes 52 + 105.02
            // = 157.02.
            grid.DbUpdate(apple, apple.Meal, apple.Food, 100, MeasurementUnit.Gram);
            Assert.Equal(52f + 1.18f * 89f, day.Calories, 2);
            grid.SelectLine(1);
            // True moves the selected banana up, above the apple, and it stays selected for the
            // delete below.
            grid.MoveSelected(true);
            AssertShows(banana, apple);
            grid.DeleteSelected();
            AssertShows(apple);

            // Undo goes newest first: the delete, then the move, then the quantity change, which
            // restores 294.30.
            History.Undo();
            AssertShows(banana, apple);
            History.Undo();
            AssertShows(apple, banana);
            History.Undo();
            Assert.Equal(2 * 1.82f * 52f + 1.18f * 89f, day.Calories, 2);
        }

        [Fact]
        public void OneLetterSearchesOnlyTheFavouritesTheLinesUseUnlessAllFoodsAreShown()
        {
            grid.AddItems(new ArrayList { Line("Banana", 1, "medium") });
            // With one letter, only the banana is returned, the single food a line uses.
            Assert.Equal(new object[] { Food("Banana") }, Search("a"));
            grid.SelectLine(0);
            grid.DeleteSelected();
            // Once the only line is gone, even an empty text finds nothing.
            Assert.Empty(Search(""));
            History.Undo();
            Assert.Equal(new object[] { Food("Banana") }, Search("a"));
            // Ticking the show-all box lists every food of the document while the text is still
            // "a".
            Assert.Equal(AppHost.CurrentDocument.GetFoods().Count, Search(null).Length);
        }

        [Fact]
        public void QuantityEditorRejectsZeroNegativeAndTextAndAppliesANumber()
        {
            grid.AddItems(new ArrayList { Line("Apple", 2, "medium") });
            grid.SelectLine(0);
            grid.DoKeyDown(Keys.Tab, false, false);  // meal -> quantity field
            // Opens the inline editor on the quantity column reached by the Tab above.
            grid.BeginEdit(false);
            RestrictedTextBox editor = ((InlineTextBox)grid.Editor).TextBox;
            // The top undo name before any entry; had a rejected value run a command, this name
            // would change.
            string undo = History.PeekUndoName();
            foreach (string text in new string[] { "0", "-1", "abc" })
            {
                editor.Text = text;
                grid.DoKeyDown(Keys.Enter, false, false);
                Assert.True(grid.IsEditing);  // still editing
                Assert.Equal(undo, History.PeekUndoName());
            }
            // ToString gives the current culture's decimal separator rather than a fixed dot.
            editor.Text = (1.5).ToString();
            grid.DoKeyDown(Keys.Enter, false, false);
            Assert.False(grid.IsEditing);
            Assert.Equal(1.5f, day.FoodLines[0].Quantity);
            // 1.5 × 1.82 × 52 = 141.96.
            Assert.Equal(1.5f * 1.82f * 52f, day.Calories, 2);
        }

        [Fact]
        public void UndoRestoresTheSavedSelectionAndLeavesAnotherDaysGridAlone()
        {
            grid.AddItems(new ArrayList { Line("Apple", 1, "medium"), Line("Banana", 1, "medium"), Line("Orange", 1, "medium") });
            FoodLine orange = day.FoodLines[2];
            grid.SelectLine(2);
            ((RowGrid)grid).SelectRange(0, 0, true);
            // SelectRange adds row 0 to the selection, so the orange and the apple are deleted
            // together and the banana stays.
            grid.DeleteSelected();
            Assert.Equal(1, day.FoodLines.Count);
            // Re-inserting makes the apple current; the state saved with the command, the orange.
            History.Undo();
            Assert.Same(orange, grid.CurrentLine);
            Assert.Equal(2, ((RowGrid)grid).SelectedCount);

            grid.DeleteSelected();
            // Switches the grid to the next day, which has no lines.
            grid.ShowDay(grid.CurrentUser, day.Date.AddDays(1));
            History.Undo();
            Assert.Equal(3, day.FoodLines.Count);
            // The undo restored the earlier entry's lines, but the grid, still on the next day,
            // shows only its data-less row.
            Assert.Equal(new object[] { null }, Rows());
        }

        [Fact]
        public void TheDayPanelListsAnotherDaysFoodsToCopyWithoutMovingTheShownDay()
        {
            // Added straight to the previous day's entry, not through a command.
            grid.CurrentUser.GetOrCreateEntry(day.Date.AddDays(-1)).FoodLines.Add(Line("Banana", 1, "medium"));
            ActionPanel action = Find<ActionPanel>(panel, "ActionPanel");
            Find<Controls.DateSelector>(action, "dateSelector").SelectedDate = day.Date.AddDays(-1);
            // Submit lists that day's lines in the panel without changing the journal's selected
            // date.
            action.Submit();
            Assert.Equal(new DateTime(2024, 3, 4), AppHost.SharedJournal.SelectedDate);

            FoodController listed = Find<FoodController>(action, "controller");
            listed.SelectAll();  // selects every listed line
            // AddFood copies the listed, selected lines into the shown day: one banana, 1.18 × 89
            // = 105.02 calories.
            action.DoAction(this, Core.ActionId.AddFood, null);
            Assert.Same(Food("Banana"), day.FoodLines[0].Food);
            Assert.Equal(1.18f * 89f, day.Calories, 2);
        }

        // Types text in the search box (null ticks Show all foods) and waits for the search thread's results.
        private object[] Search(string text)
        {
            Control search = Find<Control>(panel, "FoodSearchPanel");
            FoodController results = Find<FoodController>(search, "controller");
            IntPtr handle = search.Handle;  // the results are posted through it
            bool done = false;
            results.ResultsReplaced += delegate { done = true; };
            if (text == null)
                Find<CheckBox>(search, "expandCheckBox").Checked = true;
            else
                Find<TextBox>(search, "searchBox").Text = text;
            // Up to 500 rounds of 10 ms, about five seconds; DoEvents lets the results posted to
            // the panel's handle be handled on this thread.
            for (int i = 0; i < 500 && !done; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done);
            results.SelectAll();  // selects every result
            return results.GetSelectedItems().ToArray();
        }

        // The day holds these lines, and the grid shows them in that order above the total row.
        private void AssertShows(params FoodLine[] lines)
        {
            Assert.Equal(lines.Length, day.FoodLines.Count);
            for (int i = 0; i < lines.Length; i++)
                Assert.Same(lines[i], day.FoodLines[i]);
            ArrayList expected = new ArrayList(lines);
            // The grid ends with one row that carries no data.
            expected.Add(null);
            Assert.Equal(expected.ToArray(), Rows());
        }

        private object[] Rows()
        {
            ArrayList rows = new ArrayList();
            foreach (RowGrid.GridRow row in grid.Rows)
                rows.Add(row.Data);
            return rows.ToArray();
        }

        /// <summary>
        /// Searches all descendants and takes the first control with that name; with none, the
        /// indexing throws.
        /// </summary>
        internal static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true)[0];
        }

        internal static FoodLine Line(string food, float quantity, string unit)
        {
            FoodLine line = new FoodLine();
            // Meals[1], the document's second meal; the unit is looked up by its id.
            line.Meal = AppHost.CurrentDocument.Meals[1];
            line.Food = Food(food);
            line.Quantity = quantity;
            line.Unit = MeasurementUnit.GetById(unit);
            return line;
        }

        internal static Food Food(string name)
        {
            // Returns the first food whose name starts with the given text, case counting, or null
            // if none does.
            foreach (Food f in AppHost.CurrentDocument.GetFoods())
                if (f.Name.StartsWith(name))
                    return f;
            return null;
        }

        private static App.Commands.CommandHistory History { get { return AppHost.GetCommandStack(); } }
    }
}
