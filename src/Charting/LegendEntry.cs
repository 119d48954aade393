/*
 * Stores an alignment, a rectangle and a target object, and exposes none of them.
 */
using System;
using System.Drawing;

namespace Charting
{
	public class LegendEntry
	{
		private LabelAlignment type;
		private Rectangle rect;
		private Object target;

		public LegendEntry(LabelAlignment type, Rectangle rect, Object obj)
		{
			this.type = type;
			this.rect = rect;
			this.target = obj;
		}
	}
}
