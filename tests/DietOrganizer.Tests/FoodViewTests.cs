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
        private readonly Document doc;
        private readonly FoodPanel panel;
        private readonly FoodListBinder grid;
        private readonly DayEntry day;

        public FoodViewTests()
        {
            doc = Document.CreateNew();
            AppHost.CurrentDocument = doc;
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
            Assert.Equal(new object[] { Food("Apple") }, Search(Find<FoodSearchPanel>(panel), "apple", null));
            // The line the quantity dialog makes of the picked food: 2 medium apples at lunch.
            grid.AddItems(new ArrayList { Line("Apple", 2, "medium") });
            FoodLine apple = day.FoodLines[0];
            Assert.Equal(2 * 1.82f * 52f, apple.Nutrients[Nutrient.Calories], 2);
            // A second line goes below the current one.
            grid.AddItems(new ArrayList { Line("Banana", 1, "medium") });
            FoodLine banana = day.FoodLines[1];
            Assert.Equal(2 * 1.82f * 52f + 1.18f * 89f, day.Calories, 2);
            AssertShows(apple, banana);

            grid.DbUpdate(apple, apple.Meal, apple.Food, 100, MeasurementUnit.Gram);
            Assert.Equal(52f + 1.18f * 89f, day.Calories, 2);
            grid.SelectLine(1);
            grid.MoveSelected(true);
            AssertShows(banana, apple);
            grid.DeleteSelected();
            AssertShows(apple);

            History.Undo();
            AssertShows(banana, apple);
            History.Undo();
            AssertShows(apple, banana);
            History.Undo();
            Assert.Equal(2 * 1.82f * 52f + 1.18f * 89f, day.Calories, 2);
        }

        [Fact]
        public void OneLetterSearchesOnlyTheFavouritesUnlessAllFoodsAreShown()
        {
            Food("Banana").IsFavorite = true;
            FoodSearchPanel search = Find<FoodSearchPanel>(panel);
            Assert.Equal(new object[] { Food("Banana") }, Search(search, "a", null));
            Assert.Equal(doc.GetFoods().Count, Search(search, null, Find<CheckBox>(search)).Length);
        }

        [Fact]
        public void QuantityEditorRejectsZeroNegativeAndTextAndAppliesANumber()
        {
            grid.AddItems(new ArrayList { Line("Apple", 2, "medium") });
            grid.SelectLine(0);
            grid.DoKeyDown(Keys.Tab, false, false);  // meal -> quantity field
            grid.BeginEdit(false);
            RestrictedTextBox editor = ((InlineTextBox)((EditableGrid)grid).Border).ContentPadding;
            string undo = History.PeekUndoName();
            foreach (string text in new string[] { "0", "-1", "abc" })
            {
                editor.Text = text;
                grid.DoKeyDown(Keys.Enter, false, false);
                Assert.True(((EditableGrid)grid).AllowMultiSelect);  // still editing
                Assert.Equal(undo, History.PeekUndoName());
            }
            editor.Text = (1.5).ToString();
            grid.DoKeyDown(Keys.Enter, false, false);
            Assert.False(((EditableGrid)grid).AllowMultiSelect);
            Assert.Equal(1.5f, day.FoodLines[0].Quantity);
            Assert.Equal(1.5f * 1.82f * 52f, day.Calories, 2);
        }

        [Fact]
        public void UndoRestoresTheSavedSelectionAndLeavesAnotherDaysGridAlone()
        {
            grid.AddItems(new ArrayList { Line("Apple", 1, "medium"), Line("Banana", 1, "medium"), Line("Orange", 1, "medium") });
            FoodLine orange = day.FoodLines[2];
            grid.SelectLine(2);
            ((RowGrid)grid).SelectRange(0, 0, true);
            grid.DeleteSelected();
            Assert.Equal(1, day.FoodLines.Count);
            // Re-inserting would make the first line current; the saved state makes the orange current again.
            History.Undo();
            Assert.Same(orange, grid.CurrentLine);
            Assert.Equal(2, ((RowGrid)grid).SelectedCount);

            grid.DeleteSelected();
            grid.ShowDay(doc.GetCurrentUser(), day.Date.AddDays(1));
            History.Undo();
            Assert.Equal(3, day.FoodLines.Count);
            Assert.Equal(new object[] { null }, Rows());
        }

        // Runs a search through the panel, by typing text or clicking a box, and waits for the results.
        private static object[] Search(FoodSearchPanel search, string text, CheckBox box)
        {
            FoodController results = Find<FoodController>(search);
            IntPtr handle = search.Handle;
            bool done = false;
            EventHandler h = delegate { done = true; };
            results.ResultsReplaced += h;
            if (box != null)
                box.Checked = !box.Checked;
            else
                Find<TextBox>(search).Text = text;
            for (int i = 0; i < 500 && !done; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            results.ResultsReplaced -= h;
            Assert.True(done);
            results.ShowSettings();  // selects every result
            return results.GetSelectedItems().ToArray();
        }

        // The grid shows one row per line, in the day's order, and the total row.
        private void AssertShows(params FoodLine[] lines)
        {
            ArrayList expected = new ArrayList(lines);
            Assert.Equal(expected, new ArrayList(Items(day.FoodLines)));
            expected.Add(null);
            Assert.Equal(expected.ToArray(), Rows());
        }

        private object[] Rows()
        {
            ArrayList rows = new ArrayList();
            foreach (RowGrid.GridRow row in ((RowGrid)grid).ContentPadding)
                rows.Add(row.Data);
            return rows.ToArray();
        }

        private static object[] Items(IEnumerable items)
        {
            ArrayList list = new ArrayList();
            foreach (object item in items)
                list.Add(item);
            return list.ToArray();
        }

        internal static T Find<T>(Control root) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                T found = c as T ?? Find<T>(c);
                if (found != null)
                    return found;
            }
            return null;
        }

        private FoodLine Line(string food, float quantity, string unit)
        {
            FoodLine line = new FoodLine();
            line.Meal = doc.Meals[1];
            line.Food = Food(food);
            line.Quantity = quantity;
            line.Unit = MeasurementUnit.GetById(unit);
            return line;
        }

        private Food Food(string name)
        {
            foreach (Food f in doc.GetFoods())
                if (f.Name.StartsWith(name))
                    return f;
            return null;
        }

        private static App.Commands.CommandHistory History { get { return AppHost.GetCommandStack(); } }
    }
}
