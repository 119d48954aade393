/*
 * Draws a plot as stacked bars. At each point index, the plot's series are piled from the value 0
 * upward, in the slot that ChartArea assigns through BarIndex. It reports Stacked mode, so
 * ChartArea gives the whole plot a single bar slot. Each drawn segment is recorded as a HitInfo
 * for its series and point index.
 */
using System.Collections;
using System.Drawing;

namespace Charting
{
	public class BarRenderer : IPlotRenderer
	{
		public BarRenderer()
		{
		}

		public RenderMode Mode
		{
			get { return RenderMode.Stacked; }
		}

		public void Draw(Graphics g, Rectangle rect, IChart chart, IPlot plot, ArrayList hitInfoList)
		{
			AxisMapper yAxis = new AxisMapper(chart.PlotArea, chart.Bounds);
			yAxis.Axis = plot.Axis;
			AxisMapper xAxis = new AxisMapper(chart.PlotArea, chart.Bounds);
			xAxis.Axis = chart.Axis;
			DataPoint value = null;

			// The first series sets the point count; every other series is read at the same
			// indices.
			IDataSet ds = plot.GetDataSet(0);

			for (int j = 0; j < ds.PointCount; j ++)
			{
				value = ds.GetValue(j);

				// Left edge of the bar: the point's pixel, shifted left by BarOffset, then right
				// one slot per earlier slot. For example, with x 200, offset 12, index 1, gap 1
				// and width 10, the edge is 200 - 12 + 11 = 199.
				int x1 = xAxis.ValueToPixel(value.X) - chart.BarOffset + chart.BarIndex * (chart.BarGap + chart.BarWidth);
				int yy = yAxis.ValueToPixel(0);

				double t = 0.0;

				for (int i = 0; i < plot.SeriesCount; i ++)
				{
					IDataSet ds2 = plot.GetDataSet(i);
					value = ds2.GetValue(j);

					if (!value.IsMissing)
					{
						Brush brush = new SolidBrush(ds2.Color);
						Pen pen = new Pen(ds2.Color);

						int y1 = 0;

						Rectangle r = Rectangle.Empty;
						if (chart.Axis.Scale == ScaleKind.Date ||
							chart.Axis.Scale == ScaleKind.Category)
						{
							y1 = yAxis.ValueToPixel(t + value.Y);
							r = new Rectangle(x1, y1, chart.BarWidth, yy + 1 - y1);
						} else {
							y1 = yAxis.ValueToPixel(t + value.Y);
							r = new Rectangle(yy, x1, y1 - yy, chart.BarWidth);
						}

						g.FillRectangle(brush, r);
						brush.Dispose();
						pen.Dispose();
						hitInfoList.Add(new HitInfo(r, ds2, j));

						// The next segment starts at this top. A missing value leaves both the
						// running total and the top unchanged.
						yy = y1;
						t += value.Y;
					}
				}
			}
		}
	}
}
