/*
 * Draws each series of a plot as filled bars, one rectangle per point that is not missing, and
 * adds each rectangle with its data set and point index to hitInfoList. A bar runs from the pixel
 * of value 0 on the plot's axis to the pixel of the point's value. The chart's axis places each
 * bar group and decides whether bars stand upright or lie flat.
 */
using System;
using System.Collections;
using System.Drawing;

namespace Charting {
	// Bar plot.
	public class ClusteredBarRenderer : IPlotRenderer {
		public ClusteredBarRenderer() { }

		public RenderMode Mode {
			get { return RenderMode.Clustered; }
		}

		public void Draw(Graphics g, Rectangle rect, IChart chart, IPlot plot, ArrayList hitInfoList) {
			AxisMapper valueMapper = new AxisMapper(chart.PlotArea, chart.Bounds);
			valueMapper.Axis = plot.Axis;

			AxisMapper categoryMapper = new AxisMapper(chart.PlotArea, chart.Bounds);
			categoryMapper.Axis = chart.Axis;

			// Every bar starts or ends at this pixel, so bars for negative values extend to the
			// other side of it.
			int originPos = valueMapper.ValueToPixel(0);

			// Draw only data.
			for (int i = 0; i < plot.SeriesCount; i++) {
				IDataSet dataSet = plot.GetDataSet(i);

				Brush brush = new SolidBrush(dataSet.Color);
				Pen pen = new Pen(dataSet.Color);

				for (int j = 0; j < dataSet.PointCount; j++) {
					DataPoint item = dataSet.GetValue(j);

					if (item.IsMissing) continue;

					// Owner position and group position.
					int slotPos = categoryMapper.ValueToPixel(item.X) - chart.BarOffset + (chart.BarIndex + i)*(chart.BarGap + chart.BarWidth);
					int valuePos = valueMapper.ValueToPixel(item.Y);

					Rectangle bar = Rectangle.Empty;
					
					if (chart.Axis.Scale == ScaleKind.Category || chart.Axis.Scale == ScaleKind.Date) { // horizontal, bottom, top
						if (originPos < valuePos)
							bar = new Rectangle(slotPos, originPos, chart.BarWidth, Math.Abs(valuePos - originPos));
						else
							bar = new Rectangle(slotPos, valuePos, chart.BarWidth, Math.Abs(valuePos - originPos));
					} else { // vertical, left, right
						if (originPos < valuePos)
							bar = new Rectangle(originPos, slotPos, Math.Abs(valuePos - originPos), chart.BarWidth);
						else
							bar = new Rectangle(valuePos, slotPos, Math.Abs(valuePos - originPos), chart.BarWidth);
					}
						
					g.FillRectangle(brush, bar);

					// Now all plot objects are rectangles.
					hitInfoList.Add(new HitInfo(bar, dataSet, j));
				}
				brush.Dispose();
				pen.Dispose();
			}
		}
	} // class ClusteredBarRenderer
}
