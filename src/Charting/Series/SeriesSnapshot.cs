using System;
using Charting;
using ChartControls;

namespace Charting.Series
{
    public class SeriesSnapshot : ViewPlugin, Core.IReportListener
    {
        private DataSeries[] series;
        private float[] seriesValues;
        private float scale;

        private DateTime startDate;
        private DateTime endDate;
    }
}
