/*
 * Fixes the three chart types, each pairing a display name with the renderer that draws the plot.
 */
using Core;
using Charting;

namespace App.Model {
	public class ChartType {
		private string m_name;
		private IPlotRenderer m_renderer;

		/// <summary>
		/// The constructor is private, so these static instances are the only chart types.
		/// </summary>
		private ChartType( string name, IPlotRenderer renderer ) {
			m_name = name;
			m_renderer = renderer;
		}

		public static ChartType BarChart = new ChartType( "Bar Chart", new ClusteredBarRenderer() );
		public static ChartType StackedBarChart = new ChartType( "Stacked Bar Chart", new BarRenderer() );
		public static ChartType LineChart = new ChartType( "Line Chart", new PointRenderer() );

		public string Name {
			get {
				return m_name;
			}
		}

		public IPlotRenderer Renderer {
			get {
				return m_renderer;
			}
		}

		public override string ToString() {
			return m_name;
		}
	}
}
