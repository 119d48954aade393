/*
 * Checks the diet model through the program's own entry points: documents are created, saved and
 * reopened, settings are written and read back as XML, and diary edits run as commands through
 * AppHost's shared history so that undo, redo and the static view events can be observed. Each
 * test builds a fresh document, makes it AppHost's current document, and works in its own
 * temporary folder, which Dispose deletes. Small helpers build food and exercise lines against
 * that document, wrap them in the position lists the commands take, and condense a day entry into
 * a string so Cycle can compare it before and after execute, undo and redo.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using App.Commands;
using App.Model;
using Core;
using Xunit;

namespace DietOrganizer.Tests
{
    // The tests share AppHost's document, history and events; one class is one xunit collection,
    // so they run one after another.
    public class ModelTests : IDisposable
    {
        private static readonly DateTime Day = new DateTime(2024, 3, 4);  // a Monday
        /// <summary>
        /// xunit builds a new instance for each test, so each test gets its own document, current
        /// user and folder.
        /// </summary>
        private readonly Document doc;
        private readonly UserProfile user;
        /// <summary>
        /// A unique temporary directory for this instance; the test files saved in it are removed
        /// with it in Dispose.
        /// </summary>
        private readonly string folder;

        public ModelTests()
        {
            doc = Document.CreateNew();
            // Commands such as AddUserCommand are given no document, yet the tests see this
            // document change, so it is published here before any command runs.
            AppHost.CurrentDocument = doc;
            user = doc.GetCurrentUser();
            // The "N" format gives the GUID's 32 hex digits without hyphens, so each instance's
            // folder name is unique.
            folder = Path.Combine(Path.GetTempPath(), "DietOrganizerTests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The recursive delete also removes the .dto and config files the tests saved here.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void NewDocumentHoldsTheShippedCatalogueAndOneCurrentUser()
        {
            Assert.True(doc.GetFoods().Count >= 10);
            Assert.True(doc.GetExercises().Count >= 3);
            // The catalogue holds nutrients per 100 g: 100 g of apple gives 52 kcal in
            // DayTotalsFollowAFoodLinesQuantityAndUnit.
            Assert.Equal(52f, Apple.Nutrients[Nutrient.Calories]);
            Assert.Equal(1, doc.GetUsers().Count);
            Assert.Same(doc.GetUsers()[0], user);
            // A new document has no file name yet and no unsaved changes.
            Assert.True(doc.IsUntitled());
            Assert.False(doc.IsDirty());
            Assert.Equal(Document.UntitledName, doc.GetFileName());
        }

        [Fact]
        public void SavedDocumentOpensWithTheSameContentAndSavesAgainIdentically()
        {
            // A recipe: its day line only gets its nutrients if recipes are resolved before users load.
            Food salad = new Food();
            salad.Name = "Fruit salad";
            salad.Quantity = 1;
            // The unit is looked up by the id "bowl", and the recipe's day line below reuses the
            // same unit.
            salad.Unit = MeasurementUnit.GetOrAddById("bowl");
            salad.Ingredients = new FoodLineList();
            salad.Ingredients.Add(Line(Apple, 100, MeasurementUnit.Gram));
            salad.Ingredients.Add(Line(doc.GetFoods().FindByName("Banana, raw"), 100, MeasurementUnit.Gram));
            salad.ResolveReferences(doc);
            // Adding through History rather than to the list directly marks the document dirty and
            // makes the food part of what Save writes.
            History.Execute(new AddFoodCommand(salad));
            UserProfile sam = new UserProfile();
            sam.Name = "Sam";
            sam.Age = 40;
            History.Execute(new AddUserCommand(sam));

            DayEntry entry = sam.GetOrCreateEntry(Day);
            entry.FoodLines.Add(Line(Apple, 1.5f, MeasurementUnit.GetById("medium")));
            entry.FoodLines.Add(Line(salad, 1, salad.Unit));
            entry.ExerciseLog.Add(Walk(30));
            // Weight goes through the command so that the exercise line logged above is recosted
            // for 180 lb.
            History.Execute(new SetMeasurementValueCommand(sam, entry, MeasurementKind.Weight, 180f, MeasurementUnit.Pound, null, null));
            entry.Notes = "Felt fine";
            // Notes are set directly rather than through a command, so RecordChanged is called by
            // hand afterwards.
            entry.RecordChanged();
            string first = Path.Combine(folder, "first.dto"), second = Path.Combine(folder, "second.dto");
            doc.Save(first);
            // Saving to a path gives the document a name and clears its unsaved flag.
            Assert.False(doc.IsDirty() || doc.IsUntitled());

            Document back = Document.Open(first);
            Assert.Equal(2, back.GetUsers().Count);
            UserProfile samBack = back.GetUsers().FindByName("Sam");
            Assert.Equal(40, samBack.Age);
            DayEntry day = samBack.Entries[Day];
            Assert.Equal(2, day.FoodLines.Count);
            // The reopened document has its own meal objects, so meals are compared by Index and
            // not by reference.
            Assert.Equal(doc.Meals[1].Index, day.FoodLines[0].Meal.Index);
            Assert.Equal(Apple.Name, day.FoodLines[0].Food.Name);
            Assert.Equal(1.5f, day.FoodLines[0].Quantity);
            Assert.Equal("medium", day.FoodLines[0].Unit.Id);
            Assert.Equal(entry.Calories, day.Calories, 2);
            // The recipe's bowl holds 100 g of apple at 52 kcal and 100 g of banana at 89 kcal, so
            // its line gives 52 + 89 = 141 kcal.
            Assert.Equal(141f, day.FoodLines[1].Nutrients[Nutrient.Calories], 2);
            Assert.Equal(30f, day.ExerciseLog[0].Minutes);
            Assert.Equal(Walking.Name, day.ExerciseLog[0].Exercise.Name);
            // Thirty minutes is half an hour of the walk's 238 kcal figure, scaled by the recorded
            // 180 lb over 150 lb: 238 × 0.5 × 1.2 = 142.8.
            Assert.Equal(238f * 0.5f * 180f / 150f, day.ExerciseLog[0].Calories, 2);
            Assert.Equal(180f, day.Measurements[MeasurementKind.Weight].Value);
            // Assert.Same holds because reading the file resolves the unit to the shared Pound
            // instance.
            Assert.Same(MeasurementUnit.Pound, day.Measurements[MeasurementKind.Weight].Unit);
            Assert.Equal("Felt fine", day.Notes);
            Assert.Equal(doc.GetFoods().Count, back.GetFoods().Count);
            // The reopened catalogue food is a different object, so it is compared with
            // IsEquivalentTo.
            Assert.True(back.GetFoods().FindByName(Apple.Name).IsEquivalentTo(Apple));

            back.Save(second);
            // Saving the reopened document must give text identical to the first file, character
            // for character.
            Assert.Equal(File.ReadAllText(first), File.ReadAllText(second));
        }

        [Fact]
        public void DiaryLinesWhoseFoodOrExerciseIsNotInTheCatalogueOpenAndKeepTheFoodId()
        {
            DayEntry entry = user.GetOrCreateEntry(Day);
            // The line starts on the shared Food.Empty; the id is then set by hand to one the
            // catalogue does not hold.
            FoodLine lost = Line(Food.Empty, 2, MeasurementUnit.Gram);
            lost.FoodId = 9999;  // as reading leaves a line whose food is not found
            entry.FoodLines.Add(lost);
            Exercise gone = new Exercise();
            // Id 9999 is not in the catalogue, so the exercise cannot be matched when the file is
            // read.
            gone.ExerciseId = 9999;
            gone.Name = "Gone";
            ExerciseLine line = new ExerciseLine();
            line.Exercise = gone;
            line.Minutes = 5;
            entry.ExerciseLog.Add(line);
            string first = Path.Combine(folder, "first.dto"), second = Path.Combine(folder, "second.dto");
            doc.Save(first);

            DayEntry day = Document.Open(first).GetCurrentUser().Entries[Day];
            // The unresolved line falls back to the shared Food.Empty object but keeps the id it
            // was saved with.
            Assert.Same(Food.Empty, day.FoodLines[0].Food);
            Assert.Equal(9999, day.FoodLines[0].FoodId);
            // Only the minutes are checked for the exercise line; no exercise id is asserted after
            // the fallback to Exercise.Empty.
            Assert.Same(Exercise.Empty, day.ExerciseLog[0].Exercise);
            Assert.Equal(5f, day.ExerciseLog[0].Minutes);
            // A second save and open must still carry the unresolved food id.
            Document.Open(first).Save(second);
            Assert.Equal(9999, Document.Open(second).GetCurrentUser().Entries[Day].FoodLines[0].FoodId);
        }

        [Fact]
        public void DiarySavedUnderACommaDecimalCultureOpensWithTheSameNumbersUnderAnother()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // de-DE uses a comma as its decimal separator, so a file written with
                // culture-formatted numbers would differ from one written under en-US.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Document german = Document.CreateNew();
                Food apple = german.GetFoods().FindByName(Apple.Name);
                // The shipped catalogue value 0.17 is read correctly even while the German culture
                // is active.
                Assert.Equal(0.17f, apple.Nutrients[Nutrient.TotalFat]);
                DayEntry entry = german.GetCurrentUser().GetOrCreateEntry(Day);
                FoodLine line = Line(apple, 1.5f, MeasurementUnit.GetById("medium"));
                entry.FoodLines.Add(line);
                Measurement weight = new Measurement();
                weight.Kind = MeasurementKind.Weight;
                weight.Value = 80.5f;
                weight.Unit = MeasurementUnit.Kilogram;
                entry.Measurements.Add(weight);
                string file = Path.Combine(folder, "german.dto");
                german.Save(file);

                // The reader's culture is switched before opening, so the file's numbers must read
                // the same whatever culture wrote them.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                DayEntry day = Document.Open(file).GetCurrentUser().Entries[Day];
                Assert.Equal(1.5f, day.FoodLines[0].Quantity);
                // The reopened line's calories are compared with the nutrients computed in memory
                // before saving, to two decimals.
                Assert.Equal(line.Nutrients[Nutrient.Calories], day.FoodLines[0].Nutrients[Nutrient.Calories], 2);
                Assert.Equal(80.5f, day.Measurements[MeasurementKind.Weight].Value);
            }
            finally
            {
                // The culture belongs to the thread, so it is restored in finally to keep it from
                // leaking into later tests on the same thread.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void NutrientListIndexReturnsTheNutrientAtThatPosition()
        {
            NutrientList list = new NutrientList();
            list.Add(Nutrient.Calories);
            list.Add(Nutrient.Protein);
            Assert.Same(Nutrient.Calories, list[0]);
            Assert.Same(Nutrient.Protein, list[1]);
        }

        [Fact]
        public void SettingsWrittenByTheConfigWriterReadBack()
        {
            Configuration config = new Configuration();
            ColumnList columns = new ColumnList();
            columns.Add(90, "Date");
            columns.Add(70, "Protein");
            Font font = new Font(FontFamily.GenericSansSerif, 11f, FontStyle.Bold);
            config.SetRectangle(Setting.WindowBounds, new Rectangle(10, 20, 640, 480));
            config.SetBool(Setting.ToolBarVisible, false);
            config.SetInt(Setting.FoodListWidth, 300);
            config.SetString(Setting.LastFile, "/tmp/diary.dto");
            config.SetStringArray(Setting.RecentFileNames, new string[] { "a.dto", "b.dto" });
            config.SetColor(Setting.ReportTextColor, Color.FromArgb(1, 2, 3));
            config.SetColumns(Setting.ReportColumns, columns);
            config.SetFont(Setting.DisplayFont, font);

            // Written as AppHost.SaveConfig writes config.cfg, read as AppHost.LoadConfig reads it.
            string file = Path.Combine(folder, AppHost.ConfigFileName);
            // Indented UTF-8 output, wrapped in the document's start and end calls, as the config
            // file is written.
            XmlTextWriter writer = new XmlTextWriter(file, Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            writer.WriteStartDocument();
            config.WriteXml(writer);
            writer.WriteEndDocument();
            writer.Close();
            Configuration back = new Configuration();
            // The reader scans forward to the configuration's root element and hands the reader to
            // ReadXml from there.
            using (XmlTextReader reader = new XmlTextReader(file))
                while (reader.Read())
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == Configuration.RootElement)
                        back.ReadXml(reader);

            Assert.Equal(new Rectangle(10, 20, 640, 480), back.GetRectangle(Setting.WindowBounds));
            Assert.False(back.GetBool(Setting.ToolBarVisible));
            Assert.Equal(300, back.GetInt(Setting.FoodListWidth));
            Assert.Equal("/tmp/diary.dto", back.GetString(Setting.LastFile));
            Assert.Equal(new string[] { "a.dto", "b.dto" }, back.GetStringArray(Setting.RecentFileNames));
            // Colors are compared through ToArgb because Color equality also compares a color's
            // name and kind, not only its channels.
            Assert.Equal(Color.FromArgb(1, 2, 3).ToArgb(), back.GetColor(Setting.ReportTextColor).ToArgb());
            ColumnList columnsBack = back.GetColumns(Setting.ReportColumns);
            Assert.Equal(2, columnsBack.Count);
            Assert.Equal("Protein", columnsBack.GetId(1));
            Assert.Equal(70, columnsBack.GetWidth(1));
            // Only the font's name and style are checked after the round trip; its size is not
            // compared.
            Assert.Equal(font.Name, back.GetFont(Setting.DisplayFont).Name);
            Assert.Equal(FontStyle.Bold, back.GetFont(Setting.DisplayFont).Style);
        }

        [Fact]
        public void EverySettingIsRegisteredAndReadsThroughTheGetterItsReadersUse()
        {
            // The type initialiser registers all of them, the three without an id included.
            Assert.Equal(59, Setting.Registry.Count);
            foreach (Setting p in Setting.Registry)
                Assert.IsType(p.ValueType, p.DefaultValue);

            // A fresh configuration holds no stored values, so each getter below returns the
            // setting's default.
            Configuration config = new Configuration();
            foreach (Setting p in new Setting[] { Setting.LastFile, Setting.MetricUnitName, Setting.EnglishUnitName, Setting.Setting58, Setting.Setting59 })
                Assert.NotNull(config.GetString(p));
            // Calls without an assertion only check that the typed getter accepts that setting
            // without throwing.
            foreach (Setting p in new Setting[] { Setting.AutoOpenLastFile, Setting.WindowMaximized, Setting.FoodListVisible, Setting.FoodDetailVisible,
                Setting.ExerciseListVisible, Setting.ExerciseDetailVisible, Setting.MeasurementDetailVisible, Setting.ChartSidebarVisible, Setting.ChartOptionsVisible, Setting.ReportListVisible, Setting.ReportOptionsVisible })
                config.GetBool(p);
            foreach (Setting p in new Setting[] { Setting.ReportDecimalPlaces, Setting.ChartFirstPoint, Setting.ChartLastPoint, Setting.FoodListWidth,
                Setting.ExerciseListWidth, Setting.MeasurementDetailHeight, Setting.ChartSidebarWidth, Setting.ReportListWidth })
                config.GetInt(p);
            foreach (Setting p in new Setting[] { Setting.ReportTextColor, Setting.ReportHeaderLineColor, Setting.ReportTitleColor, Setting.ReportHeaderColor, Setting.ReportLineColor })
                config.GetColor(p);
            // Toolbar, status bar and navigator start visible; -1 keeps the designer's detail height.
            Assert.True(config.GetBool(Setting.ToolBarVisible) && config.GetBool(Setting.StatusBarVisible) && config.GetBool(Setting.NavigatorVisible));
            Assert.Equal(-1, config.GetInt(Setting.FoodDetailHeight));
            Assert.Equal(-1, config.GetInt(Setting.ExerciseDetailHeight));
            Assert.NotNull(config.GetStringArray(Setting.RecentFileNames));
            config.GetRectangle(Setting.WindowBounds);
            Assert.NotNull(config.GetFont(Setting.DisplayFont));
            // The default report column list holds more than three columns.
            Assert.True(config.GetColumns(Setting.ReportColumns).Count > 3);
        }

        [Fact]
        public void UserCommandsAddAndRemoveTheDocumentsUsers()
        {
            // The handlers record the last user each event passed, so the asserts can check which
            // user was announced.
            UserProfile added = null, removed = null;
            UserSelectedHandler onAdded = delegate (UserProfile u) { added = u; };
            UserUpdatedHandler onRemoved = delegate (UserProfile u) { removed = u; };
            AppHost.UserAdded += onAdded;
            AppHost.UserRemoved += onRemoved;
            try
            {
                UserProfile sam = new UserProfile();
                sam.Name = "Sam";
                History.Execute(new AddUserCommand(sam));
                Assert.Equal(2, doc.GetUsers().Count);
                Assert.Same(sam, added);
                // A command run through History marks the document dirty.
                Assert.True(doc.IsDirty());

                // Sam is made current first, so the removal must move the current user to the
                // remaining one.
                doc.SetCurrentUser(sam);
                History.Execute(new RemoveUserCommand(sam));
                Assert.Equal(1, doc.GetUsers().Count);
                Assert.Same(sam, removed);
                // The views then work on the remaining user.
                Assert.Same(user, doc.GetCurrentUser());
            }
            finally
            {
                // AppHost's events are static and outlive this test, so the handlers are removed
                // in finally even when an assertion fails.
                AppHost.UserAdded -= onAdded;
                AppHost.UserRemoved -= onRemoved;
            }
        }

        [Fact]
        public void UndoAndRedoReverseEachDiaryEditAndRaiseTheViewsNotices()
        {
            DayEntry entry = user.GetOrCreateEntry(Day);
            // The notes start non-empty; State includes them, so the text command's effect shows
            // up in Cycle's before and after comparison.
            entry.Notes = "abc";
            int[] n = new int[5];  // food, exercise, measurement, text, state notices
            // Added and removed notices for a kind share one counter, since Cycle counts execute,
            // undo and redo together.
            EntryListAddedHandler f1 = delegate { n[0]++; };
            EntryListRemovedHandler f2 = delegate { n[0]++; };
            EntryItemAddedHandler e1 = delegate { n[1]++; };
            EntryItemRemovedHandler e2 = delegate { n[1]++; };
            MeasurementChangedHandler m = delegate { n[2]++; };
            EntrySavedHandler t = delegate { n[3]++; };
            StateChangedHandler s = delegate { n[4]++; };
            AppHost.FoodLinesAdded += f1; AppHost.FoodLinesRemoved += f2;
            AppHost.ExerciseLinesAdded += e1; AppHost.ExerciseLinesRemoved += e2;
            AppHost.MeasurementChanged += m; AppHost.NotesChanged += t; AppHost.StateChanged += s;
            try
            {
                Cycle(new AddFoodLinesCommand(user, entry, Positions(Line(Apple, 100, MeasurementUnit.Gram)), null, null), entry, n, 0);
                Cycle(new AddExerciseLinesCommand(user, entry, Positions(Walk(30)), null, null), entry, n, 1);
                Cycle(new SetMeasurementValueCommand(user, entry, MeasurementKind.Waist, 32f, MeasurementUnit.Inch, null, null), entry, n, 2);
                Cycle(new UpdateTextCommand(user, entry, 1, 1, "xyz", null, null, null), entry, n, 3);
                // StateChanged is counted across all four cycles' twelve history operations, and
                // the test expects eight.
                Assert.Equal(8, n[4]);
            }
            finally
            {
                AppHost.FoodLinesAdded -= f1; AppHost.FoodLinesRemoved -= f2;
                AppHost.ExerciseLinesAdded -= e1; AppHost.ExerciseLinesRemoved -= e2;
                AppHost.MeasurementChanged -= m; AppHost.NotesChanged -= t; AppHost.StateChanged -= s;
            }
        }

        [Fact]
        public void WeightChangeRecostsLaterExerciseLinesAndUndoRestoresThem()
        {
            // The exercise is logged three days after the day the weight is later recorded on, so
            // an earlier weight must reach a later entry.
            DayEntry later = user.GetOrCreateEntry(Day.AddDays(3));
            History.Execute(new AddExerciseLinesCommand(user, later, Positions(Walk(30)), null, null));
            ExerciseLine line = later.ExerciseLog[0];
            // No weight known yet: the exercise's own 150 lb figure applies.
            Assert.Equal(119f, line.Calories, 2);
            History.Execute(new SetMeasurementValueCommand(user, user.GetOrCreateEntry(Day), MeasurementKind.Weight, 300f, MeasurementUnit.Pound, null, null));
            // At 300 lb the same walk is scaled by 300 / 150: 119 × 2 = 238.
            Assert.Equal(238f, line.Calories, 2);
            History.Undo();
            Assert.Equal(119f, line.Calories, 2);
        }

        [Fact]
        public void MovingExerciseLinesDownTellsTheViewsDownAndUndoMovesThemBack()
        {
            DayEntry entry = user.GetOrCreateEntry(Day);
            ExerciseLine a = Walk(10), b = Walk(20);
            entry.ExerciseLog.Add(a);
            entry.ExerciseLog.Add(b);
            List<bool> moves = new List<bool>();
            // Each move notice records its direction flag, true for up.
            EntryItemMovedHandler h = delegate (UserProfile u, DayEntry e, ExerciseLinePositions l, bool up) { moves.Add(up); };
            AppHost.ExerciseLinesMoved += h;
            try
            {
                // false asks for a move down: the first line moves below the second.
                History.Execute(new MoveExerciseLinesCommand(user, entry, Positions(a), false, null, null));
                Assert.Same(b, entry.ExerciseLog[0]);
                Assert.Same(a, entry.ExerciseLog[1]);
                History.Undo();
                Assert.Same(a, entry.ExerciseLog[0]);
                // Executing reports a move down and undoing reports the reverse move up, in that
                // order.
                Assert.Equal(new bool[] { false, true }, moves);
            }
            finally
            {
                AppHost.ExerciseLinesMoved -= h;
            }
        }

        [Fact]
        public void DayTotalsFollowAFoodLinesQuantityAndUnit()
        {
            DayEntry entry = user.GetOrCreateEntry(Day);
            History.Execute(new AddFoodLinesCommand(user, entry, Positions(Line(Apple, 100, MeasurementUnit.Gram)), null, null));
            FoodLine line = entry.FoodLines[0];
            // 100 g at 52 kcal per 100 g gives 52 kcal.
            Assert.Equal(52f, entry.Calories, 2);

            // Two medium apples, through the food's portion of 182 g.
            History.Execute(new UpdateFoodLineCommand(user, entry, line, line.Meal, Apple, 2, MeasurementUnit.GetById("medium"), null, null));
            // Two portions of 182 g: 2 × 1.82 × 52 = 189.28 kcal, and the line's meal total must
            // match the day's.
            Assert.Equal(2 * 1.82f * 52f, entry.Calories, 2);
            Assert.Equal(entry.Calories, entry.Totals.GetMealTotals(line.Meal).Get(Nutrient.Calories), 2);
            // A unit the food can't be converted from leaves its nutrients missing.
            History.Execute(new UpdateFoodLineCommand(user, entry, line, line.Meal, Apple, 1, MeasurementUnit.Cup, null, null));
            Assert.Equal(0f, entry.Calories);
            // Two undos step back over both unit changes to the 100 g line.
            History.Undo();
            History.Undo();
            Assert.Equal(52f, entry.Calories, 2);
        }

        [Fact]
        public void ProcessEntriesBreaksAtEachDayOrWeekAndFlagsEmptyPeriods()
        {
            // Entries on Mar 4, 6 and 12; no others exist.
            foreach (int d in new int[] { 0, 2, 8 })
                user.GetOrCreateEntry(Day.AddDays(d));
            Breaks daily = new Breaks();
            // The daily range is Mar 4 to 7: entries on 4 and 6 each sum then break, while 5 and 7
            // have no entry and report empty.
            Assert.Equal(2, CommonHelpers.ProcessEntries(user, Day, Day.AddDays(3), AveragingPeriod.Daily, daily));
            // The return value equals the number of sum calls in the log, two here.
            Assert.Equal("sum 4,break 4,empty 5,sum 6,break 6,empty 7", daily.ToString());
            // The last week is cut short at the end of the range.
            Breaks weekly = new Breaks();
            // Weeks start on Monday, Mar 4: the 4 and 6 sum into the first week, the 12 into the
            // week of the 11th, and the 18th to 20th have no entry.
            Assert.Equal(3, CommonHelpers.ProcessEntries(user, Day, Day.AddDays(16), AveragingPeriod.Weekly, weekly));
            Assert.Equal("sum 4,sum 6,break 4,sum 12,break 11,empty 18", weekly.ToString());
        }

        /// <summary>
        /// Records each listener call as a word and the day of the month, so a whole run compares
        /// as one string.
        /// </summary>
        private class Breaks : IReportListener
        {
            private readonly List<string> log = new List<string>();
            public void Sum(DateTime date, DayEntry entry) { log.Add("sum " + date.Day); }
            /// <summary>
            /// An empty period is logged as "empty", a period that held entries as "break".
            /// </summary>
            public void LevelBreak(DateTime date, bool isNull) { log.Add((isNull ? "empty " : "break ") + date.Day); }
            public override string ToString() { return string.Join(",", log); }
        }

        // Runs a command through the program's history, undoes and redoes it: the entry goes back
        // and forth, and the notice the views listen to comes once each time.
        private static void Cycle(IUndoableCommand command, DayEntry entry, int[] notices, int kind)
        {
            string before = State(entry);
            int count = notices[kind];
            History.Execute(command);
            string after = State(entry);
            // The command must change the entry, or the undo and redo checks below would prove
            // nothing.
            Assert.NotEqual(before, after);
            Assert.Equal(command.Name, History.PeekUndoName());
            History.Undo();
            Assert.Equal(before, State(entry));
            History.Redo();
            Assert.Equal(after, State(entry));
            // Three notices of the command's kind: one for execute, one for undo, one for redo.
            Assert.Equal(count + 3, notices[kind]);
        }

        /// <summary>
        /// Condenses the entry into counts, calories, waist value and notes; a missing waist
        /// measurement shows as "-".
        /// </summary>
        private static string State(DayEntry entry)
        {
            Measurement waist = entry.Measurements[MeasurementKind.Waist];
            return entry.FoodLines.Count + "/" + entry.Calories + "/" + entry.ExerciseLog.Count + "/"
                + (waist == null ? "-" : waist.Value.ToString()) + "/" + entry.Notes;
        }

        /// <summary>
        /// The shared command stack is fetched from AppHost on each use.
        /// </summary>
        private static CommandHistory History { get { return AppHost.GetCommandStack(); } }
        /// <summary>
        /// Looked up by name in this test's document on each access, so Apple.Name can also find
        /// the same food in another document.
        /// </summary>
        private Food Apple { get { return doc.GetFoods().FindByName("Apple, raw, with skin"); } }
        private Exercise Walking { get { return doc.GetExercises().FindByName("Walking, 3 mph"); } }

        /// <summary>
        /// Every line goes into doc.Meals[1]; UpdateNutrients computes the line's nutrients at
        /// once, which the asserts on Nutrients rely on.
        /// </summary>
        private FoodLine Line(Food food, float quantity, MeasurementUnit unit)
        {
            FoodLine line = new FoodLine();
            line.Meal = doc.Meals[1];
            line.Food = food;
            line.Quantity = quantity;
            line.Unit = unit;
            line.UpdateNutrients();
            return line;
        }

        private ExerciseLine Walk(float minutes)
        {
            ExerciseLine line = new ExerciseLine();
            line.Exercise = Walking;
            line.Minutes = minutes;
            return line;
        }

        /// <summary>
        /// Wraps one food line, paired with 0, in the list the food line commands take.
        /// </summary>
        private static ItemList Positions(FoodLine line)
        {
            ItemList list = new ItemList();
            list.Add(new FoodLinePosition(line, 0));
            return list;
        }

        private static ExerciseLinePositions Positions(ExerciseLine line)
        {
            ExerciseLinePositions list = new ExerciseLinePositions();
            list.Add(new ExerciseLinePosition(line, 0));
            return list;
        }
    }
}
