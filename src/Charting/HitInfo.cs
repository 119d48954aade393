/*
 * Pairs the screen rectangle a renderer drew for one point with that point's series and index.
 */
using System;
using System.Drawing;

namespace Charting
{
	public class HitInfo
	{
		private Rectangle rect;
		private IDataSet dataSet;
		private int index;

		public HitInfo(Rectangle rect, IDataSet dataSet, int index)
		{
			this.rect = rect;
			this.dataSet = dataSet;
			this.index = index;
		}

		public Rectangle Bounds
		{
			get { return rect; }
		}

		public IDataSet DataSet
		{
			get { return dataSet; }
		}

		public int Index
		{
			get { return index; }
		}
	}
}
