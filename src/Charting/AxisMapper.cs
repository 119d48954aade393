using System.Drawing;

namespace Charting {
	// Coordinate system. Converts view to pixel coordinates. [0, 100] - view rect, pixel - pixel rect.
	public class AxisMapper {
		private RectangleF viewRect; // view coordinates
		private Rectangle pixelRect; // pixel coordinates
		private IAxis axis;
		private double viewMin; // start value
		private double viewMax; // end value
		private double viewLength; // length
		private int pixelStart;
		private int pixelEnd;
		private int pixelLength; // axis length

		public AxisMapper(RectangleF viewRect, Rectangle pixelRect) {
			this.viewRect = viewRect;
			this.pixelRect = pixelRect;
		}

		public double ViewMin {
			get { return this.viewMin; }
		}

		public double ViewMax {
			get { return this.viewMax; }
		}

		public double PixelStart {
			get { return this.pixelStart; }
		}
		
		public double PixelEnd {
			get { return this.pixelEnd; }
		}

		public IAxis Axis {
			get {
				return this.axis;
			}

			set {
				this.axis = value;

				double view1 = 0;
				double view2 = 0;
				// Full axis range; the view window is cut from it by the viewRect percentages.
				double axisLength = this.axis.Maximum - this.axis.Minimum;

				// These scales run vertically, so they use the rect's height and top/bottom
				// values.
				if (this.axis.Scale == ScaleKind.Linear || this.axis.Scale == ScaleKind.Logarithmic) {
					view1 = viewRect.Top;
					view2 = viewRect.Bottom;
					pixelLength = pixelRect.Height;
					pixelStart = pixelRect.Top;
					pixelEnd = pixelRect.Bottom;
				} else {
					view1 = viewRect.Left;
					view2 = viewRect.Right;
					pixelLength = pixelRect.Width;
					pixelStart = pixelRect.Left;
					pixelEnd = pixelRect.Right;
				}

				// Example: axis 0 to 200 with view 25 to 75 gives viewMin 50 and viewMax 150.
				viewMin = this.axis.Minimum + axisLength*view1/100;
				viewMax = this.axis.Minimum + axisLength*view2/100;
				viewLength = viewMax - viewMin;
			}
		}

		// Convert axis value ( xi ) to pixel coordinate. max - axis maximum value, min - axis mimimum value.
		public int ValueToPixel(double value) {
			int result = 0;

			// Vertical pixels grow downward, so values are measured up from pixelEnd. Example:
			// pixels 0 to 100 over values 0 to 10 put value 3 at pixel 70.
			if (this.axis.Scale == ScaleKind.Linear || this.axis.Scale == ScaleKind.Logarithmic)
				result = (int) (pixelEnd - (value - viewMin)*pixelLength/viewLength);
			else
				result = (int) (pixelStart + (value - viewMin)*pixelLength/viewLength);

			return result;
		}

		// Convert  pixel coordinate to axis value ( xi ).
		public double PixelToValue(int pixel) {
			double result = 0.0;

			if (this.axis.Scale == ScaleKind.Linear || this.axis.Scale == ScaleKind.Logarithmic)
				result = viewMin + (pixelEnd - pixel)*viewLength/pixelLength;
			else
				result = viewMin + (pixel - pixelStart)*viewLength/pixelLength;

			return result;
		}

		// Convert axis vlaue ( step ) to pixel coordinate.
		public double ValueToLength(double value) {
			// Converts a value span to a pixel length with no offset; a viewLength of zero divides
			// by zero.
			return value*pixelLength/viewLength;
		}

		// Convert pixel coordinate to axis value ( step ).
		public double PixelToLength(int pixel) {
			return pixel*viewLength/pixelLength;
		}
	} // class AxisMapper

}
