/*
 * A named, coloured list of DataPoints. Points and gaps can be added at an explicit x or at the
 * next x, which is one past the last x added, so repeated AddPoint(y) calls give x values 0, 1, 2
 * and so on. Existing points can be changed in place by index.
 */
using System;
using System.Collections;
using System.Drawing;

namespace Charting
{
	public class DataSeries : IDataSet
	{
		private ArrayList values;
		private string name;
		private Color colour;
		private Object tag;
		private double nextX;
		private bool connectGaps;

		public DataSeries(string name, Color color)
		{
			this.name = name;
			this.colour = color;
			this.values = new ArrayList();
			this.nextX = 0;
		}

		public DataSeries(string name) : this(name, Color.Blue)
		{
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public Object Tag
		{
			get { return tag; }
			set { tag = value; }
		}

		public Color Color
		{
			get { return colour; }
			set { colour = value; }
		}

		public int PointCount
		{
			get { return values.Count; }
		}

		public DataPoint GetValue(int index)
		{
			return (DataPoint)values[index];
		}

		public void AddPoint(double x, double y)
		{
			values.Add(new DataPoint(x, y));
			// For example, AddPoint(5, 9) followed by AddPoint(3) puts the second point at x 6.
			this.nextX = x + 1;
		}

		public void AddPoint(double y)
		{
			this.AddPoint(this.nextX, y);
		}

		public void AddGap(double x)
		{
			values.Add(new DataPoint(x));
			this.nextX = x + 1;
		}

		public void AddGap()
		{
			this.AddGap(this.nextX);
		}

		public void SetPointValue(int index, double y)
		{
			// An index outside the list throws ArgumentOutOfRangeException.
			DataPoint value = (DataPoint)values[index];
			value.Y = y;
			value.IsMissing = false;
		}

		public void MarkPointMissing(int index)
		{
			DataPoint value = (DataPoint)values[index];
			// Y is zeroed so that a missing point adds nothing when stacked values are summed.
			value.Y = 0;
			value.IsMissing = true;
		}

		public void ClearPoints()
		{
			values.Clear();
			this.nextX = 0;
		}

		/// <summary>
		/// Read by PointRenderer when it meets a missing point.
		/// </summary>
		public bool ConnectGaps
		{
			get { return this.connectGaps; }
			set { this.connectGaps = value; }
		}
	}
}
