/*
 * Drives the Measure view, the Journal view and the Find and Replace form of the application's
 * main window, each test on a new document whose current user owns the entries it checks. The main
 * window is static and kept between tests, so its views are built only the first time. Values
 * reach the model through the controls' own paths: the measure panel's value box, unit list and
 * Set button, key presses on the journal editor, and FindNext or the form's private Replace
 * method. Finds then reads what the main window shows, which moves with each search to the
 * matching view and day.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using App.Commands;
using App.Model;
using App.Views;
using Charting;
using MeasurementUi;
using ViewControls;
using Xunit;
using static DietOrganizer.Tests.ExerciseViewTests;

namespace DietOrganizer.Tests
{
    // The Measure and Journal views and the Find dialog, on the main window as Main builds it.
    public class JournalMeasureFindTests
    {
        private static readonly DateTime Day = new DateTime(2024, 3, 4);
        private readonly Document doc = Document.CreateNew();
        private readonly UserProfile user;

        public JournalMeasureFindTests()
        {
            AppHost.CurrentDocument = doc;
            AppHost.SharedJournal.SelectedDate = Day;
            user = doc.GetCurrentUser();
            // The main window outlives each test; it is initialised only while it has no views
            // yet.
            if (AppHost.MainWindow.Views == null)
                AppHost.MainWindow.InitializeWindow();
        }

        [Fact]
        public void ValueSetInTheMeasureViewIsKeptForTheDayListedChartedAndUndone()
        {
            MeasurementView view = new MeasurementView();
            IntPtr handle = view.Content.Handle;  // Mono reports a list's selection once it has a window
            view.LoadView();
            ListViewItem weight = null;
            // Picks the row whose tagged item is the weight measurement.
            foreach (ListViewItem row in Find<ListView>(view.Content).Items)
                if (((MeasurementItem)row.Tag).Kind == MeasurementKind.Weight)
                    weight = row;
            weight.Selected = true;
            // Sets 180 lb for the selected weight on the selected date.
            Set(view.Content, "180", "lb");
            Assert.Equal(180f, user.Entries[Day].Measurements[MeasurementKind.Weight].Value);
            Assert.Equal("180", weight.SubItems[1].Text);
            // Moving the selected date refreshes the list to that day, which has no weight yet.
            AppHost.SharedJournal.SelectedDate = Day.AddDays(3);
            Assert.Equal("", weight.SubItems[1].Text);
            Set(view.Content, "80", "kg");
            // Charted by day from the first, in the unit of the latest value.
            DataSeries series = (DataSeries)Field(((MeasurementPanel)view.Content).GetChartHost(), "series");
            // The first point is the 180 lb turned into kilograms, 180 × 0.4536 = 81.648, compared
            // to one decimal place.
            Assert.Equal(180 * 0.4536, series.GetValue(0).Y, 1);
            Assert.Equal(3.0, series.GetValue(1).X);
            Set(view.Content, "", null);  // an empty value clears it
            // With the second value cleared, only the first point is left.
            Assert.Equal(1, series.PointCount);
            // The first undo brings back the 80 kg and the second takes it away, leaving that day
            // without a weight.
            History.Undo();
            History.Undo();
            Assert.Null(user.Entries[Day.AddDays(3)].Measurements[MeasurementKind.Weight]);
            Assert.Equal("", weight.SubItems[1].Text);
        }

        [Fact]
        public void TypedTextIsKeptInTheDayUndoRestoresTextAndCaretAndTheMenuCutsAndPastes()
        {
            EditableTextBox editor = Journal();
            Type(editor, 'H', 'i');
            editor.SelectionStart = 1;
            // Inserts 'o' at the caret placed after the 'H'.
            Type(editor, 'o');
            Assert.Equal("Hoi", user.Entries[Day].Notes);
            // Undo takes back only the last key press and puts the caret back where it was typed.
            History.Undo();
            Assert.Equal("Hi", editor.Text);
            Assert.Equal(1, editor.SelectionStart);
            History.Redo();
            Assert.Equal(2, editor.SelectionStart);
            // Menu items are matched by their text, mnemonic ampersand included.
            Click(editor, "Select &All", "Cu&t");
            Assert.Equal("", user.Entries[Day].Notes);
            // Pasting the cut "Hoi" twice gives "HoiHoi".
            Click(editor, "&Paste", "&Paste");
            Assert.Equal("HoiHoi", user.Entries[Day].Notes);
        }

        [Fact]
        public void FindsTheNextFoodLineOverUsersAndDaysAndThePreviousInReverse()
        {
            UserProfile sam = new UserProfile();
            sam.Name = "Sam";
            History.Execute(new AddUserCommand(sam));
            Food apple = doc.GetFoods().FindByName("Apple, raw, with skin");
            // a and b are two apple lines of the current user on the day; c belongs to the other
            // user, a day earlier.
            FoodLine a = Line(user, 0, apple), b = Line(user, 0, apple), c = Line(sam, -1, apple);
            // A banana line on the next day, which must not match.
            Line(user, 1, doc.GetFoods().FindByName("Banana, raw"));
            FindReplaceForm find = new FindReplaceForm();
            find.SelectedFood = apple;
            Named<RadioButton>(find, "rbAllUsers").Checked = true;
            // Forward, the current user's lines come before the other user's even though c's day
            // is earlier; after the last match the result is null.
            Assert.Equal(new object[] { a, b, c, null }, Finds(find, 1, 4));
            Assert.Equal(new object[] { c, b, a, null }, Finds(find, -1, 4));
            Named<RadioButton>(find, "rbCurrentUser").Checked = true;
            // Limited to the current user, c is skipped.
            Assert.Equal(new object[] { a, b, null }, Finds(find, 1, 3));
        }

        [Fact]
        public void FindsTextForwardThenBackwardInReverseAndNothingWhereNoLineMatches()
        {
            user.GetOrCreateEntry(Day).Notes = "Tea, tea";
            user.GetOrCreateEntry(Day.AddDays(3)).Notes = "no TEA";
            FindReplaceForm find = new FindReplaceForm();
            Tab(find, 2);
            find.FindText = "tea";
            // Each entry is day of month and caret: "Tea" at 0 and "tea" at 5 on the 4th, "TEA" at
            // 3 on the 7th, so case is ignored by default.
            Assert.Equal(new object[] { "4:0", "4:5", "7:3", null }, Finds(find, 1, 4));
            Assert.Equal(new object[] { "7:3", "4:5", "4:0", null }, Finds(find, -1, 4));
            Named<CheckBox>(find, "chkMatchCase").Checked = true;
            // With case matched, only the lowercase "tea" at 5 is found.
            Assert.Equal(new object[] { "4:5", null }, Finds(find, 1, 2));
            Tab(find, 1);
            find.SelectedExercise = Exercise("Running");
            // On the exercise tab, no line of any day is a Running line, so nothing is found.
            Assert.Equal(new object[] { null }, Finds(find, 1, 1));
        }

        [Fact]
        public void ReplaceAllChangesEachMatchUndoablyAndCountsThem()
        {
            AddLine(user.GetOrCreateEntry(Day.AddDays(2)), Exercise("Walking"), 0, null);
            ExerciseLine walk = AddLine(user.GetOrCreateEntry(Day), Exercise("Walking"), 0, null);
            AddLine(user.GetOrCreateEntry(Day), Exercise("Running"), 0, null);  // current, before the walk
            user.GetOrCreateEntry(Day).Notes = "hello hello";
            FindReplaceForm find = new FindReplaceForm();
            Tab(find, 1);
            find.SelectedExercise = Exercise("Walking");
            find.SelectedReplacementExercise = Exercise("Running");
            // The first forward search stops on the walk of the shown day.
            Assert.Equal(new object[] { walk }, Finds(find, 1, 1));
            // Both walks, the shown day's and the one two days later, become running: a count of
            // 2.
            Assert.Equal(2, ReplaceAll(find));
            Assert.Same(Exercise("Running"), user.Entries[Day.AddDays(2)].ExerciseLog[0].Exercise);
            find = new FindReplaceForm();
            Tab(find, 2);
            find.FindText = "hello";
            find.ReplaceText = "oh hello";  // searched on after the new text, not in it
            Assert.Equal(2, ReplaceAll(find));
            Assert.Equal("oh hello oh hello", user.Entries[Day].Notes);
            // Four undo steps take back the text and the exercise replacements.
            for (int i = 0; i < 4; i++)
                History.Undo();
            Assert.Equal("hello hello", user.Entries[Day].Notes);
            Assert.Same(Exercise("Walking"), user.Entries[Day.AddDays(2)].ExerciseLog[0].Exercise);
        }

        [Fact]
        public void ReplaceAllBackwardReplacesEachMatchOnceWhenTheNewTextStartsWithTheOld()
        {
            user.GetOrCreateEntry(Day).Notes = "hello hello";
            FindReplaceForm find = new FindReplaceForm();
            Tab(find, 2);
            Named<RadioButton>(find, "rbBackward").Checked = true;
            find.FindText = "hello";
            find.ReplaceText = "helloWorld";
            // Searching backward, each "hello" is replaced once; the new text's own "hello" is not
            // found again.
            Assert.Equal(2, ReplaceAll(find));
            Assert.Equal("helloWorld helloWorld", user.Entries[Day].Notes);
        }

        // Replace All's loop (stopped if it runs on), without the message box it ends with.
        private static int ReplaceAll(FindReplaceForm find)
        {
            // Replace is private and takes one bool; the loop below calls it again while it
            // returns true.
            MethodInfo replace = typeof(FindReplaceForm).GetMethod("Replace", BindingFlags.NonPublic | BindingFlags.Instance);
            for (int i = 0; i < 9 && (bool)replace.Invoke(find, new object[] { false }); i++)
            {
            }
            // Field reads the form's private count of replacements made.
            return (int)Field(find, "replaceCount");
        }

        // What each search shows in the main window: the line, or day:caret in the notes.
        private static object[] Finds(FindReplaceForm find, int inc, int times)
        {
            // A search that finds nothing leaves its slot null.
            object[] found = new object[times];
            for (int i = 0; i < times; i++)
            {
                // inc is 1 for forward and -1 for backward, as the callers pass it.
                if (!find.FindNext(false, inc))
                    continue;
                Control view = AppHost.MainWindow.CurrentView.Content;
                // Text views report day of month and caret; exercise and food views report the
                // current line.
                if (view is TextViewHost)
                    found[i] = AppHost.SharedJournal.SelectedDate.Day + ":" + ((TextViewHost)view).Editor.SelectionStart;
                else if (view is App.Views2.ExercisePanel)
                    found[i] = ((App.Views2.ExercisePanel)view).LineView.CurrentLine;
                else
                    found[i] = ((FoodUi.FoodPanel)view).GetListHost().Binder.CurrentLine;
            }
            return found;
        }

        private static EditableTextBox Journal()
        {
            foreach (Core.View view in AppHost.MainWindow.Views)
                if (view is JournalView)
                    AppHost.MainWindow.SelectView(view);
            return ((TextViewHost)AppHost.MainWindow.CurrentView.Content).Editor;
        }

        private static void Type(EditableTextBox editor, params char[] keys)
        {
            // OnKeyPress is taken from Control but called on the editor, so any override on the
            // editor runs.
            foreach (char key in keys)
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { new KeyPressEventArgs(key) });
        }

        private static void Click(EditableTextBox editor, params string[] items)
        {
            // For each text, clicks every context menu item with exactly that text.
            foreach (string item in items)
                foreach (MenuItem m in editor.ContextMenu.MenuItems)
                    if (m.Text == item)
                        m.PerformClick();
        }

        // Types the value, picks the unit and clicks Set.
        private static void Set(Control panel, string value, string unit)
        {
            Named<TextBox>(panel, "valueBox").Text = value;
            ComboBox units = Named<ComboBox>(panel, "unitBox");
            // A null unit leaves the unit list as it is.
            if (unit != null)
                units.SelectedIndex = units.FindStringExact(unit);
            Named<Button>(panel, "setButton").PerformClick();
        }

        /// <summary>
        /// Adds a gram line for the food to the user's entry for Day plus the given days, straight
        /// to the model without a command.
        /// </summary>
        private FoodLine Line(UserProfile who, int day, Food food)
        {
            FoodLine line = new FoodLine();
            line.Meal = doc.Meals[1];
            line.Food = food;
            line.Unit = MeasurementUnit.Gram;
            who.GetOrCreateEntry(Day.AddDays(day)).FoodLines.Add(line);
            return line;
        }

        private static void Tab(FindReplaceForm find, int tab)
        {
            Named<TabControl>(find, "tabControl").SelectedIndex = tab;
        }

        private static T Named<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true)[0];
        }
    }
}
