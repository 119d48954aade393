/*
 * Drives the report views against a fresh document whose selected date is today, reading back the
 * HTML each report hands to the view's browser control. Food lines are logged through
 * AddFoodLinesCommand on the shared command history, and report options are changed through the
 * controls found in the view, after which Refresh rebuilds the page. Some tests call a report's
 * BuildReport directly with a date range and nutrient choices to check its sums, averages and
 * ordering. The last test and AssertNoReport read the HTML templates section by section with
 * SectionFileReader.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using App.Commands;
using App.Model;
using ChartDateControls;
using Core;
using Reports;
using Xunit;

namespace DietOrganizer.Tests
{
    public class ReportTests
    {
        private static readonly DateTime Day = new DateTime(2024, 3, 4);  // a Monday
        private readonly UserProfile user;

        public ReportTests()
        {
            AppHost.CurrentDocument = Document.CreateNew();
            user = AppHost.CurrentDocument.GetCurrentUser();
            // The simple report starts on this date, which is why food eaten three days earlier is
            // left out of it.
            AppHost.SharedJournal.SelectedDate = DateTime.Today;
        }

        [Fact]
        public void EachReportShowsTheDocumentOverTheChosenDatesAndItsOptionsChangeIt()
        {
            Eat(DateTime.Today.AddDays(-3), "Apple", 400);
            Eat(DateTime.Today, "Banana", 100);
            user.GetOrCreateEntry(DateTime.Today).Notes = "Felt fine";
            ReportContainer view = new ReportContainer();
            // Food intake over all recorded days, by calories first.
            Assert.Contains("Food Intake Report for " + user.Name, Page(view));
            // 400 g of apple at 52 kcal per 100 g gives 208.
            Assert.Contains("208", Page(view));
            FoodViewTests.Find<ListBox>(view, "lstNutrient_").SelectedItem = Nutrient.Protein;
            Assert.Contains("Protein<br>", Refresh(view));

            view.SelectReport(Report<NutrientSummaryReport>(view));
            // Dates appear in the current culture's short date format, closing a table cell.
            Assert.Contains(string.Format("{0:d}</td>", DateTime.Today.AddDays(-3).Date), Page(view));
            FoodViewTests.Find<ComboBox>(view, "cmbPeriod_").SelectedItem = AveragingPeriod.Weekly;
            Assert.Contains("Week starting", Refresh(view));

            FoodViewTests.Food("Banana").IsFavorite = true;
            // Only Banana was marked as a favourite; the page must list it and leave out the apple
            // that was eaten.
            view.SelectReport(Report<UserFoodsReport>(view));
            Assert.Contains("Banana, raw", Page(view));
            Assert.DoesNotContain("Apple", Page(view));

            // The simple report starts on the selected day.
            view.SelectReport(Report<SimpleReport>(view));
            Assert.Contains("Banana, raw", Page(view));
            Assert.DoesNotContain("Apple", Page(view));
            ReportOptionsPanel options = (ReportOptionsPanel)Report<SimpleReport>(view).GetOptionsControl();
            options.ShowDetails = false;
            options.ShowNotes = true;
            // With details off and notes on, the food names go and the day's notes appear.
            Assert.DoesNotContain("Banana, raw", Refresh(view));
            Assert.Contains("Felt fine", Page(view));
        }

        [Fact]
        public void TheOptionsHeaderComesBackWithTheOptionsAfterAReportWithNone()
        {
            ReportContainer view = new ReportContainer();
            view.OptionsVisible = true;
            // A plain ReportBase is used as a report with no options, before switching to one that
            // has them.
            ReportBase plain = new ReportBase("Plain", view);
            view.Reports.Add(plain);
            view.SelectReport(plain);
            view.SelectReport(Report<SimpleReport>(view));
            Assert.True(FoodViewTests.Find<Control>(view, "optionsHeader").Visible);
        }

        [Fact]
        public void FoodIntakeSumsEachFoodInRangeInDescendingOrderOfTheChosenNutrient()
        {
            Eat(Day, "Apple", 400);     // 208 kcal, 1.04 g protein
            Eat(Day, "Banana", 100);
            Eat(Day.AddDays(1), "Banana", 100);  // 178 kcal, 2.18 g protein over the two days
            Eat(Day.AddDays(2), "Bread", 100);   // out of range
            FoodIntakeReport report = Report<FoodIntakeReport>(new ReportContainer());
            string byCalories = report.BuildReport(user, Day, Day.AddDays(1), Nutrient.Calories);
            string byProtein = report.BuildReport(user, Day, Day.AddDays(1), Nutrient.Protein);
            Assert.True(byCalories.IndexOf("Apple") < byCalories.IndexOf("Banana"));
            Assert.True(byProtein.IndexOf("Banana") < byProtein.IndexOf("Apple"));
            // Two days of 100 g banana at 89 kcal give 178.
            Assert.Contains(">178<", byCalories);
            Assert.DoesNotContain("Bread", byCalories);
        }

        [Fact]
        public void WeeklySummaryAveragesTheDaysOfAWeekAndLeavesAnEmptyWeekBlank()
        {
            Eat(Day, "Apple", 400);
            Eat(Day.AddDays(2), "Banana", 200);  // (208 + 178) / 2 = 193 kcal a day
            Eat(Day.AddDays(14), "Apple", 100);
            ReportContainer view = new ReportContainer();
            view.SelectReport(Report<NutrientSummaryReport>(view));
            IList nutrients = FoodViewTests.Find<CheckedListBox>(view, "cmbData_").CheckedItems;
            // The range Mar 4 to 19 covers the weeks starting Mar 4, 11 and 18, so the split gives
            // the text before the first week plus three weeks.
            string page = Report<NutrientSummaryReport>(view).BuildReport(user, Day, Day.AddDays(15), AveragingPeriod.Weekly, nutrients);
            string[] weeks = page.Split(new string[] { "Week starting" }, StringSplitOptions.None);
            Assert.Equal(4, weeks.Length);
            // The first week averages only its two days with food: (208 + 178) / 2 = 193.
            Assert.Contains(">193<", weeks[1]);
            Assert.DoesNotContain("&nbsp;", weeks[1]);
            // The empty second week shows one blank cell for each checked nutrient.
            Assert.Equal(nutrients.Count, weeks[2].Split(new string[] { "&nbsp;" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void SimpleReportAveragesOnlyTheDaysThatHaveFood()
        {
            Eat(Day, "Apple", 400);
            Eat(Day.AddDays(1), "Banana", 200);  // (208 + 178) / 2 = 193 kcal a day
            user.GetOrCreateEntry(Day.AddDays(2));  // a visited day without food
            SimpleReport report = Report<SimpleReport>(new ReportContainer());
            ((ReportOptionsPanel)report.GetOptionsControl()).ShowAverages = true;
            string page = report.BuildReport(user, Day, Day.AddDays(2));
            // The visited day with no food is not counted; dividing by three days would give about
            // 129 instead of 193.
            Assert.Contains("<td>193 kcal</td>", page.Substring(page.IndexOf("Average per day")));
        }

        [Fact]
        public void NothingInRangeOrNoNutrientCheckedGivesNoReport()
        {
            Eat(Day, "Apple", 100);
            ReportContainer view = new ReportContainer();
            // The range starts the day after the only meal, so there is nothing to report.
            AssertNoReport("FoodIntakeReport.html", Report<FoodIntakeReport>(view).BuildReport(user, Day.AddDays(1), Day.AddDays(9), Nutrient.Calories));
            AssertNoReport("template.html", Report<SimpleReport>(view).BuildReport(user, Day.AddDays(1), Day.AddDays(9)));
            foreach (ReportBase report in new ReportBase[] { Report<NutrientSummaryReport>(view), Report<UserFoodsReport>(view) })
            {
                view.SelectReport(report);
                CheckedListBox list = FoodViewTests.Find<CheckedListBox>(view, "cmbData_");
                for (int i = 0; i < list.Items.Count; i++)
                    list.SetItemChecked(i, false);
                // With no nutrient checked, the refreshed page must be the template's no-report
                // text.
                AssertNoReport(report is UserFoodsReport ? "UserFoodsReport.html" : "SummaryReport.html", Refresh(view));
            }
        }

        [Fact]
        public void EveryTemplateHoldsTheSectionsAndArgumentsItsReportFormats()
        {
            // Each section a report formats, with the number of arguments it gives.
            string common = "STYLE7 NOREPORT0 HEADER1 TABLESTART0 HEADERSTART0 HEADERCOL1 HEADEREND0 DETAILCOL1 DETAILEND0 TABLEEND0 ";
            string[,] templates = { { "FoodIntakeReport.html", common + "DETAILSTART1" }, { "SummaryReport.html", common + "DETAILSTART1" },
                { "UserFoodsReport.html", common + "DETAILSTART2" }, { "template.html", common + "DETAILSTART3 NOTES2" },
                { "ReportTemplate.html", "REPORT3" } };
            for (int t = 0; t < templates.GetLength(0); t++)
                foreach (string s in templates[t, 1].Split(' '))
                {
                    string text = Section(templates[t, 0], s.Substring(0, s.Length - 1));
                    // The last character of each entry is its argument count, the rest is the
                    // section name.
                    int count = s[s.Length - 1] - '0';
                    Assert.True(text != null, templates[t, 0] + " lacks " + s);
                    // string.Format throws if the section refers to an argument index at or beyond
                    // count or has malformed braces.
                    string.Format(text, new object[count]);
                    for (int i = 0; i < count; i++)
                        Assert.Contains("{" + i + "}", text);
                }
        }

        private static void AssertNoReport(string template, string page)
        {
            // Sections are trimmed before comparing, as the page may not carry the whitespace
            // around them.
            Assert.Contains(Section(template, "NOREPORT").Trim(), page);
            Assert.DoesNotContain(Section(template, "TABLESTART").Trim(), page);
        }

        private static string Section(string template, string name)
        {
            SectionFileReader reader = new SectionFileReader();
            reader.LoadFile(template);
            return reader[name];
        }

        // The page the report view's browser shows, after the Report menu's Refresh.
        private static string Refresh(ReportContainer view)
        {
            view.DoAction(null, ActionId.ShowTips, null);
            return Page(view);
        }

        private static string Page(ReportContainer view)
        {
            // The page text is read from the browser's first child control, cast to the web
            // browser wrapper.
            return ((AxSHDocVw.AxWebBrowser)view.Browser.Controls[0]).PageText;
        }

        /// <summary>
        /// Returns the first report of type T in the view's list, or null if there is none.
        /// </summary>
        private static T Report<T>(ReportContainer view) where T : ReportBase
        {
            foreach (ReportBase report in view.Reports)
                if (report is T)
                    return (T)report;
            return null;
        }

        private void Eat(DateTime date, string food, float grams)
        {
            ItemList list = new ItemList();
            // The line comes from FoodViewTests.Line with the food name, the grams and the unit id
            // "gm", and is paired with 0 as the command takes.
            list.Add(new FoodLinePosition(FoodViewTests.Line(food, grams, "gm"), 0));
            AppHost.GetCommandStack().Execute(new AddFoodLinesCommand(user, user.GetOrCreateEntry(date), list, null, null));
        }
    }
}
