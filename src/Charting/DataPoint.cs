/*
 * One x,y sample of a series. The one-argument constructor makes a missing point at x with Y set
 * to 0, which the renderers skip and LayoutRanges ignores.
 */
namespace Charting
{
	public class DataPoint
	{
		private double xValue;
		private double yValue;
		private bool gap;

		public DataPoint(double x, double y)
		{
			this.xValue = x;
			this.yValue = y;
			this.gap = false;
		}

		public DataPoint(double x)
		{
			this.xValue = x;
			this.yValue = 0;
			this.gap = true;
		}

		public double X
		{
			get { return xValue; }
			set { xValue = value; }
		}

		public double Y
		{
			get { return yValue; }
			set { yValue = value; }
		}

		public bool IsMissing
		{
			get { return gap; }
			set { gap = value; }
		}

		/// <summary>
		/// The value as text, with at most two decimals, e.g. 1234.5.
		/// </summary>
		public string ToText()
		{
			// The invariant culture always uses '.' as the decimal point; 1234.567 gives 1234.57
			// and 5.0 gives 5.
			return yValue.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
