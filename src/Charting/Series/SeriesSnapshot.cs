/*
 * Charts four body measurements, one point per averaging period. LoadData must run first, because
 * it allocates the per-kind arrays that Sum and LevelBreak use. It then passes itself as the
 * report listener to CommonHelpers.ProcessEntries. Sum takes a day's entry and overwrites each
 * measured kind's slot. LevelBreak closes a period by turning each slot into a point or a gap,
 * then clears the slot.
 */
using System;
using Charting;
using ChartControls;
using App.Model;
using Core;

namespace Charting.Series
{
    /// <summary>
    /// Body measurements as they stood in each period: the last value of each kind measured in the
    /// period, in centimetres.
    /// </summary>
    public class SeriesSnapshot : ViewPlugin, Core.IReportListener
    {
        private DataSeries[] series;
        private float[] seriesValues;
        private float scale;

        private DateTime startDate;
        private DateTime endDate;

        private MeasurementKind[] kinds;
        private AveragingPeriod period;

        public SeriesSnapshot(string name, ChartView view) : base(name, view)
        {
        }

        /// <summary>
        /// Keeps the day's value of each kind it has, so the last day of the period wins.
        /// </summary>
        public void Sum(DateTime date, DayEntry entry)
        {
            for (int i = 0; i < kinds.Length; i++)
            {
                Measurement m = entry.Measurements[kinds[i]];
                if (m != null)
                    seriesValues[i] = m.Value * m.Unit.Factor / scale;
            }
        }

        /// <summary>
        /// A kind not measured in the period gets a gap.
        /// </summary>
        public void LevelBreak(DateTime date, bool isNull)
        {
            for (int i = 0; i < kinds.Length; i++)
            {
                // When isNull is set, every kind gets a gap whatever its slot holds.
                if (isNull || seriesValues[i] == ReportItem.NoValue)
                    series[i].AddGap();
                else
                    series[i].AddPoint(seriesValues[i]);
                // Resetting the slot after every break keeps a value from carrying into the next
                // period.
                seriesValues[i] = ReportItem.NoValue;
            }
        }

        public override void LoadData()
        {
            base.LoadData();
            startDate = view.Settings.StartDate;
            endDate = view.Settings.EndDate;
            period = view.Settings.SelectedPeriod;
            // The dates are adjusted by reference, so date labels and tooltips count periods from
            // the adjusted start.
            CommonHelpers.AdjustDateRange(ref startDate, ref endDate, period);

            scale = MeasurementUnit.Centimeter.Factor;
            PlotGroup plot = CreatePlot(MeasurementUnit.Centimeter.Name, new AxisLabelFormatter(GetLabel), view.Settings.SelectedType.Renderer);
            kinds = new MeasurementKind[] { MeasurementKind.Waist, MeasurementKind.Hips, MeasurementKind.Chest, MeasurementKind.Neck };
            series = new DataSeries[kinds.Length];
            seriesValues = new float[kinds.Length];
            for (int i = 0; i < kinds.Length; i++)
            {
                series[i] = new DataSeries(kinds[i].Name, SeriesColors[i]);
                series[i].ConnectGaps = true;
                seriesValues[i] = ReportItem.NoValue;
                plot.AddDataSet(series[i]);
            }

            // With no current user, the series stay empty, but the axis is still seeded and the
            // chart finished.
            if (CurrentUser != null)
                CommonHelpers.ProcessEntries(CurrentUser, startDate, endDate, period, this);
            SeedValueAxis(plot);
            // LevelBreak adds exactly one point or gap to every series, so all the series share
            // the first series' count.
            FinishChart(series[0].PointCount);
        }

        public override string GetTooltip(IDataSet ds, int index)
        {
            return FormatTooltip(ds, index, startDate, period);
        }

        private string GetLabel(IAxis axis, double value)
        {
            return GetDate((int)value, startDate, period);
        }
    }
}
