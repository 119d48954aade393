/*
 * Draws each series of a plot as 6-pixel squares at its points, joined by lines to the previous
 * drawn point, and records each square as a HitInfo. For Date and Category x axes, x runs across
 * the chart. For other x scales, the two pixel coordinates swap roles. Each series gets its own
 * brush and pen, which are disposed once the series is drawn.
 */
using System.Collections;
using System.Drawing;

namespace Charting
{
	public class PointRenderer : IPlotRenderer
	{
		public PointRenderer()
		{
		}

		public RenderMode Mode
		{
			get { return RenderMode.Normal; }
		}

		public void Draw(Graphics g, Rectangle rect, IChart chart, IPlot plot, ArrayList hitInfoList)
		{
			AxisMapper yAxis = new AxisMapper(chart.PlotArea, chart.Bounds);
			yAxis.Axis = plot.Axis;
			AxisMapper xAxis = new AxisMapper(chart.PlotArea, chart.Bounds);
			xAxis.Axis = chart.Axis;

			// x and y carry the pixels of the last drawn point from one iteration to the next, for
			// the joining line.
			int x = 0, y = 0;
			for (int i = 0; i < plot.SeriesCount; i ++)
			{
				IDataSet ds = plot.GetDataSet(i);

				Brush brush = new SolidBrush(ds.Color);
				Pen pen = new Pen(ds.Color);

				bool hasPrevious = false;

				for (int j = 0; j < ds.PointCount; j ++)
				{
					DataPoint value = ds.GetValue(j);
					if (value.IsMissing)
					{
						// A series that connects gaps bridges them with a line to the next present point.
						if (ds.ConnectGaps == false)
						{
							hasPrevious = false;
						}
					} else {
						double xVal = value.X;
						double yVal = value.Y;

						int xx = xAxis.ValueToPixel(xVal);
						int yy = yAxis.ValueToPixel(yVal);

						if (chart.Axis.Scale == ScaleKind.Date ||
							chart.Axis.Scale == ScaleKind.Category)
						{
							// The square is centred on the point, 3 px each way.
							g.FillRectangle(brush, xx - 3, yy - 3, 6, 6);
							hitInfoList.Add(new HitInfo(new Rectangle(xx - 3, yy - 3, 6, 6), ds, j));
							if (hasPrevious)
								g.DrawLine(pen, x, y, xx, yy);
						} else {
							g.FillRectangle(brush, yy - 3, xx - 3, 6, 6);
							hitInfoList.Add(new HitInfo(new Rectangle(yy - 3, xx - 3, 6, 6), ds, j));
							if (hasPrevious)
								g.DrawLine(pen, y, x, yy, xx);
						}
						hasPrevious = true;
						x = xx;
						y = yy;
					}
				}
				brush.Dispose();
				pen.Dispose();
			}
		}
	}
}
