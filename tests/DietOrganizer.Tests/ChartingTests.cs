/*
 * Checks the chart views end to end on a new document. Food and measurements enter through the
 * same command stack the program uses. The view's controls are found by name and set as a user
 * would set them. The resulting ChartArea is then read, or painted into a bitmap. Paint and Hover
 * reach private state by reflection, the hitAreas list filled while painting and the control's
 * tooltip, so that drawn regions and their tooltips can be checked.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using App.Commands;
using App.Model;
using ChartControls;
using Charting;
using Core;
using Widgets;
using Xunit;
using static DietOrganizer.Tests.FoodViewTests;

namespace DietOrganizer.Tests
{
    public class ChartingTests
    {
        private readonly UserProfile user;

        public ChartingTests()
        {
            // xUnit builds a new instance for each test, so every test replaces the program-wide
            // document before it touches any data.
            AppHost.CurrentDocument = Document.CreateNew();
            user = AppHost.CurrentDocument.GetCurrentUser();
        }

        [Fact]
        public void EachPluginChartsTheDaysInEachChartTypeWithValueTooltipsAndPrints()
        {
            DateTime day = DateTime.Today.AddDays(-3);  // point 26 of the last 30 days, the first range
            Eat(day, "Apple", 400);
            Measure(day, MeasurementKind.Weight, 176.37f, MeasurementUnit.Pound);  // charted in kg
            Measure(day, MeasurementKind.Waist, 35.433f, MeasurementUnit.Inch);    // and cm
            Measure(day.AddDays(1), MeasurementKind.Waist, 91f, MeasurementUnit.Centimeter);  // no food: no NaN
            ChartViewPage page = new ChartViewPage();
            ChartView view = (ChartView)page.Content;
            view.Size = new Size(900, 600);
            ChartControl control = Find<ChartControl>(view, "m_chartPanel");
            ListBox plugins = Find<ListBox>(view, "m_selectionList");
            ComboBox types = Find<ComboBox>(view, "cbChartType");
            // One tooltip pattern per plugin, in list order, where {0:d} becomes the short date of
            // day. The weight shows 176.37 lb as 80 kg, and the waist shows 35.433 in as 90 cm.
            string[] values = { "Total Fat, {0:d}: 6.12", "Lunch, {0:d}: 100", "Total Fat, {0:d}: 2.65", "Total, {0:d}: 208", "Weight, {0:d}: 80", "Waist, {0:d}: 90" };
            Assert.Equal(values.Length, plugins.Items.Count);
            for (int p = 0; p < values.Length; p++)
            {
                plugins.SelectedIndex = p;
                // Every chart type is tried with every plugin, so each renderer and data source
                // pair is charted and painted once.
                foreach (ChartType type in types.Items)
                {
                    types.SelectedItem = type;
                    ChartArea chart = view.CurrentChart;
                    Assert.Same(type.Renderer, chart.GetPlot(0).Renderer);
                    // One point for each day of the range, including days with no data, so the
                    // count stays 30 whatever was recorded.
                    Assert.Equal(30, chart.GetPlot(0).GetDataSet(0).PointCount);
                    Assert.DoesNotContain("NaN", chart.GetChartParameters(0, 0));
                    string tips = "";
                    // Tooltips from the middle of every hit region are joined, because which
                    // region holds day's value is not fixed.
                    foreach (HitInfo hit in Paint(control))
                        tips += Hover(control, hit.Bounds) + "\n";
                    Assert.Contains(string.Format(values[p], day), tips);
                }
            }
            // Print Chart hands the chart to the browser through the CHART address.
            page.GetMenu().MenuItems[0].MenuItems[0].PerformClick();
            // Only checks that the CHART string has a {1} slot to take the chart.
            Assert.Contains("{1}", AppHost.GetString("CHART"));
        }

        [Fact]
        public void WeeklyAveragesGiveAPointPerWeekAndAGapForAnEmptyWeekDrawnSideBySideOrStacked()
        {
            // Day 0 and day 1 fall in the first weekly point, nothing falls in the second, and day
            // 14 falls in the third.
            DateTime day = new DateTime(2024, 3, 4);
            Eat(day, "Apple", 400);
            Eat(day.AddDays(1), "Bread", 100);
            user.GetOrCreateEntry(day.AddDays(2));  // a visited day without food is not averaged
            Eat(day.AddDays(14), "Apple", 100);
            ChartView view = new ChartView();
            view.Size = new Size(900, 600);
            // Both pickers are set before SelectRange is chosen, because SelectPeriod reads the
            // picker values for that preset.
            Find<DateTimePicker>(view, "dateTimePickerCurrFrom").Value = day;
            Find<DateTimePicker>(view, "dateTimePickerCurrTo").Value = day.AddDays(14);
            Find<ComboBox>(view, "cbAveraging").SelectedItem = AveragingPeriod.Weekly;
            Find<ComboBox>(view, "cbOptionDate").SelectedItem = DateRange.SelectRange;
            ChartArea chart = view.CurrentChart;
            Nutrient[] sources = { Nutrient.TotalFat, Nutrient.Carbohydrate, Nutrient.Protein, Nutrient.Alcohol };
            // Energy per gram for the four sources, in data-set order: fat 9, carbohydrate 4,
            // protein 4, alcohol 7 kcal.
            float[] kcal = { 9, 4, 4, 7 };
            for (int i = 0; i < 4; i++)
            {
                IDataSet ds = chart.GetPlot(0).GetDataSet(i);
                Assert.Equal(3, ds.PointCount);
                // The first weekly point is the mean over the two days with food only. For fat
                // this is 9 times (fat of day 0 + fat of day 1) divided by 2.
                Assert.Equal(kcal[i] * (Totals(day).Get(sources[i]) + Totals(day.AddDays(1)).Get(sources[i])) / 2, ds.GetValue(0).Y, 3);
                Assert.True(ds.GetValue(1).IsMissing);
                Assert.Equal(kcal[i] * Totals(day.AddDays(14)).Get(sources[i]), ds.GetValue(2).Y, 3);
            }
            IDataSet fat = chart.GetPlot(0).GetDataSet(0);
            // The parameter string lists each series as its escaped name, a colon and
            // comma-separated values, with _ for a missing point and | between series.
            Assert.StartsWith("Total%20Fat:" + fat.GetValue(0).ToText() + ",_," + fat.GetValue(2).ToText() + "|Total%20Carb", chart.GetChartParameters(0, 0));
            Assert.StartsWith("Total%20Fat:_|", chart.GetChartParameters(1, 1));
            ListBox plugins = Find<ListBox>(view, "m_selectionList");
            plugins.SelectedIndex = 2;  // the energy split averages the days
            // The fat share is averaged over the same two food days as the energy values.
            float share = (Totals(day).EnergySplit.FatPercent + Totals(day.AddDays(1)).EnergySplit.FatPercent) / 2;
            Assert.Equal(share, view.CurrentChart.GetPlot(0).GetDataSet(0).GetValue(0).Y, 3);
            plugins.SelectedIndex = 0;

            ChartControl control = Find<ChartControl>(view, "m_chartPanel");
            ComboBox types = Find<ComboBox>(view, "cbChartType");
            types.SelectedItem = ChartType.BarChart;
            ArrayList bars = Paint(control);
            Assert.Equal(8, bars.Count);  // one per present point
            for (int j = 0; j < 2; j++)
            {
                // Side by side in series order, centred on the point, within its third of the plot.
                Rectangle first = Bar(bars, j), last = Bar(bars, 6 + j);
                for (int i = 1; i < 4; i++)
                    Assert.True(Bar(bars, 2 * i + j).Left >= Bar(bars, 2 * i - 2 + j).Right);
                // Bars are ordered by series, two per series. Present point j sits at point index
                // 2j, so its third of the plot is centred at (4j+1)/6 of the width. For j = 1 that
                // is 5/6.
                int centre = chart.Bounds.Left + (4 * j + 1) * chart.Bounds.Width / 6;
                // The cluster may be off centre by up to one bar width.
                Assert.InRange((first.Left + last.Right) / 2, centre - first.Width, centre + first.Width);
                Assert.True(last.Right - first.Left <= chart.Bounds.Width / 3);
            }
            types.SelectedItem = ChartType.StackedBarChart;
            bars = Paint(control);
            Assert.Equal(8, bars.Count);
            for (int j = 0; j < 2; j++)
                for (int i = 1; i < 4; i++)
                {
                    // Stacked bars are ordered by point, four per point. Each series sits directly
                    // on the one before it at the same X, with the upper Bottom one past the lower
                    // Top.
                    Rectangle below = Bar(bars, 4 * j + i - 1), above = Bar(bars, 4 * j + i);
                    Assert.Equal(below.X, above.X);
                    Assert.Equal(below.Top + 1, above.Bottom);
                    Assert.True(above.Height > 0);
                    Assert.True(above.Top >= chart.Bounds.Top);
                }
        }

        [Fact]
        public void DateRangePresetsSpanTheirDaysAndReversedDatesAreSwapped()
        {
            DateRangePicker picker = new DateRangePicker();
            picker.SelectPeriod(DateRange.Last7Days);
            Assert.Equal(DateTime.Today.AddDays(-6), picker.SelectionStart.Date);
            Assert.Equal(DateTime.Today, picker.SelectionEnd.Date);
            picker.SelectPeriod(DateRange.ThisMonth);
            DateTime first = DateTime.Today.AddDays(1 - DateTime.Today.Day);
            Assert.Equal(first, picker.SelectionStart.Date);
            Assert.Equal(first.AddMonths(1).AddDays(-1), picker.SelectionEnd.Date);
            DateTime day = new DateTime(2024, 3, 6);
            // End before start: the picker swaps them, so 15 to 6 March becomes 6 to 15 March.
            picker.SetRange(day.AddDays(9), day);
            Assert.Equal(day, picker.SelectionStart);
            Assert.Equal(day.AddDays(9), picker.SelectionEnd);
        }

        [Fact]
        public void HorizontalBarsRunFromZeroTicksStartOnABoundaryMinimumAndAPlotWithoutRendererIsSkipped()
        {
            ChartArea chart = new ChartArea();
            chart.PlotArea = new RectangleF(0, 0, 100, 100);
            chart.TitleFont = SystemFonts.DefaultFont;
            LabeledAxis periods = new LabeledAxis(ScaleKind.Linear);  // bars laid out top to bottom
            periods.Minimum = 50;
            periods.Maximum = 170;  // ticks every 10, from 50
            ArrayList ticks = new ArrayList();
            // Each tick value the axis formats is recorded, so the first entry is the first tick.
            periods.FormatLabel += (axis, v) => { ticks.Add(v); return v.ToString(); };
            chart.Axis = periods;
            LabeledAxis values = new LabeledAxis(ScaleKind.Date);
            values.Maximum = 10;
            DataSeries series = new DataSeries("Fat");
            // The bar is at period 100 and its length is the value 5.
            series.AddPoint(100, 5);
            PlotGroup plot = new PlotGroup(values, new ClusteredBarRenderer());
            plot.AddDataSet(series);
            chart.AddPlot(plot);
            // A plot with no renderer draws nothing and adds no hit region, so only the first
            // plot's bar is counted.
            chart.AddPlot(new PlotGroup(values, null));
            ArrayList hits = new ArrayList();
            using (Bitmap bitmap = new Bitmap(400, 300))
            using (Graphics g = Graphics.FromImage(bitmap))
                chart.Draw(g, new Rectangle(0, 0, 400, 300), hits);
            Assert.Equal(50.0, ticks[0]);
            // A mapper over the same plot area and bounds gives the expected pixels for 0 and 5 on
            // the value axis.
            AxisMapper mapper = new AxisMapper(chart.PlotArea, chart.Bounds);
            mapper.Axis = values;
            Assert.Single(hits);
            Assert.Equal(mapper.ValueToPixel(0), Bar(hits, 0).Left);
            Assert.Equal(mapper.ValueToPixel(5), Bar(hits, 0).Right);
        }

        // Paints the control as the window would and gives the hit regions it drew.
        private static ArrayList Paint(ChartControl control)
        {
            // DrawToBitmap runs the control's painting, which fills hitAreas with the regions just
            // drawn.
            using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
                control.DrawToBitmap(bitmap, control.ClientRectangle);
            return (ArrayList)Field(control, "hitAreas");
        }

        // The tooltip the mouse shows over the middle of a region.
        private static string Hover(ChartControl control, Rectangle r)
        {
            // OnMouseMove is not public on Control, so it is invoked by reflection with the mouse
            // at the region's centre.
            typeof(Control).GetMethod("OnMouseMove", Private).Invoke(control,
                new object[] { new MouseEventArgs(MouseButtons.None, 0, r.X + r.Width / 2, r.Y + r.Height / 2, 0) });
            return ((ToolTip)Field(control, "toolTip")).GetToolTip(control);
        }

        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private static object Field(object o, string name) => o.GetType().GetField(name, Private).GetValue(o);
        private static Rectangle Bar(ArrayList hits, int index) => ((HitInfo)hits[index]).Bounds;
        private NutrientValues Totals(DateTime date) => user.Entries[date].Totals.TotalValues;

        private void Eat(DateTime date, string food, float grams)
        {
            ItemList list = new ItemList();
            list.Add(new FoodLinePosition(Line(food, grams, "gm"), 0));
            // Adds one line at position 0 in grams, through the command stack like the user
            // interface does.
            AppHost.GetCommandStack().Execute(new AddFoodLinesCommand(user, user.GetOrCreateEntry(date), list, null, null));
        }

        private void Measure(DateTime date, MeasurementKind kind, float value, MeasurementUnit unit)
        {
            AppHost.GetCommandStack().Execute(new SetMeasurementValueCommand(user, user.GetOrCreateEntry(date), kind, value, unit, null, null));
        }
    }
}
