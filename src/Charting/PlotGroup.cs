/*
 * One plot: an ordered list of series that share one value axis and one renderer. Renderers visit
 * the series in the order they were added, which for stacked bars is bottom to top.
 */
using System.Collections;

namespace Charting
{
	public class PlotGroup : IPlot
	{
		private IAxis axis;
		private IPlotRenderer renderer;
		private ArrayList dataSets;

		public PlotGroup(IAxis axis, IPlotRenderer renderer)
		{
			this.axis = axis;
			this.renderer = renderer;
			this.dataSets = new ArrayList();
		}

		public IAxis Axis
		{
			get { return axis; }
		}

		public IPlotRenderer Renderer
		{
			get { return renderer; }
		}

		public void AddDataSet(IDataSet dataSet)
		{
			dataSets.Add(dataSet);
		}

		public int SeriesCount
		{
			get { return dataSets.Count; }
		}

		public IDataSet GetDataSet(int index)
		{
			return (IDataSet)dataSets[index];
		}
	}
}
