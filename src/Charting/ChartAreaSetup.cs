using System;
using System.Drawing;
using System.Text;
using Widgets;

namespace Charting
{
	public partial class ChartArea
	{
		private Insets insets = new Insets(10, 10, 10, 10);

		/// <summary>
		/// Space kept free around the whole chart; Draw shrinks its rectangle by it first.
		/// </summary>
		public Insets Insets
		{
			get { return insets; }
			set { insets = value; }
		}

		/// <summary>
		/// The chart data as text for the "CHART" string: one group per series, "name:values",
		/// groups parted by '|', values by ','. Only points whose index lies in start..end are
		/// taken; an end of 0 or less takes every point from start on. A missing point is '_'.
		/// </summary>
		public string GetChartParameters(int start, int end)
		{
			StringBuilder sb = new StringBuilder();
			foreach (IPlot plot in plots)
			{
				for (int i = 0; i < plot.SeriesCount; i ++)
				{
					IDataSet ds = plot.GetDataSet(i);
					if (sb.Length > 0)
						sb.Append('|');
					sb.Append(Uri.EscapeDataString(ds.Name == null ? "" : ds.Name));
					sb.Append(':');
					int last = (end > 0) ? Math.Min(end, ds.PointCount - 1) : ds.PointCount - 1;
					for (int j = Math.Max(0, start); j <= last; j ++)
					{
						if (j > Math.Max(0, start))
							sb.Append(',');
						DataPoint value = ds.GetValue(j);
						sb.Append(value.IsMissing ? "_" : value.ToText());
					}
				}
			}
			return sb.ToString();
		}
	}
}
