/*
 * Draws one chart axis into rect: a caption, the axis line, tick marks, labels and optional dotted
 * grid lines across chart.Bounds. Scale picks the side: Linear and Logarithmic draw a vertical
 * axis with its line at rect.Right or rect.Left, and Category and Date draw a horizontal one at
 * rect.Bottom or rect.Top. Values are mapped through an AxisMapper over chart.PlotArea. The step
 * is widened by factors of ten until at most 75 ticks fit, and only every n-th tick gets a label
 * so labels do not overlap. Label text comes from the FormatLabel event or a default number
 * format.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Charting {
	// Axis view.
	public class LabeledAxis : IAxis {
		public event AxisLabelFormatter FormatLabel; // labels formater

		private ScaleKind dock; // top, left, bottom, right
		private double seedMinimum;
		private double seedMaximum;
		private double length;
		private double minimum;
		private double maximum;
		private double step;
		private string caption;
		private bool autoScale;
		private bool showGrid;
		private string sampleLabel;
		private bool visible;
		private bool enabled;

		public LabeledAxis(ScaleKind dock) {
			this.dock = dock;
			this.visible = true;
			this.enabled = true;
			this.step = 1;
			this.autoScale = true;
			// Only measured: its size in TitleFont sets how much room one label needs along the
			// axis.
			this.sampleLabel = "1234";
		}

		public string SampleLabel {
			get { return this.sampleLabel; }
			set { this.sampleLabel = value; }
		}

		public ScaleKind Scale {
			get { return this.dock; }
			set { this.dock = value; }
		}

		public bool IsVisible {
			get { return this.visible; }
			set { this.visible = value; }
		}

		public double Maximum {
			get { return this.maximum; }
			set { this.maximum = value; }
		}

		public double SeedMinimum {
			get { return this.seedMinimum; }
			set { this.seedMinimum = value; }
		}

		public double SeedMaximum {
			get { return this.seedMaximum; }
			set { this.seedMaximum = value; }
		}

		public double Length {
			get { return this.length; }
			set { this.length = value; }
		}

		public double Minimum {
			get { return this.minimum; }
			set { this.minimum = value; }
		}

		public bool ShowGrid {
			get { return this.showGrid; }
			set { this.showGrid = value; }
		}

		public double Step {
			get { return this.step; }
			set { this.step = value; }
		}

		public bool IsEnabled {
			get { return this.enabled; }
			set { this.enabled = value; }
		}

		public string Title {
			get { return this.caption; }
			set { this.caption = value; }
		}

		public bool AutoScale {
			get { return this.autoScale; }
			set { this.autoScale = value; }
		}

		/// <summary>
		/// With handlers attached, the event's return value is used, which is the last handler's
		/// when there are several; otherwise the value is padded to at least two characters.
		/// </summary>
		public virtual string OnGetLabel(double value) {
			if (this.FormatLabel != null)
				return this.FormatLabel(this, value);
			else
				return String.Format("{0,2}", value);
		}

		public virtual void Draw(Graphics g, Rectangle rect, IChart chart, Rectangle chartRect) {
			StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
			sf.LineAlignment = StringAlignment.Center;
			sf.Alignment = StringAlignment.Center;
			sf.Trimming = StringTrimming.EllipsisCharacter;

			// Draw axis caption.
			switch (this.dock) {
				case ScaleKind.Linear:
					// After the translate to the bottom-right corner and the -90 rotation, x runs
					// upward and y runs rightward, so this box of length rect.Height starts 2
					// pixels inside the left edge of rect.
					g.TranslateTransform(rect.Right, rect.Bottom);
					g.RotateTransform(-90);
					Rectangle r1 = new Rectangle(0, -rect.Width + 2, rect.Height, chart.TitleFont.Height);
					g.DrawString(caption, chart.TitleFont, Brushes.Black, r1, sf);
					g.ResetTransform();
					break;
				case ScaleKind.Logarithmic:
					g.TranslateTransform(rect.Right, rect.Bottom);
					g.RotateTransform(-90);
					// Same rotation, but the box lies against the right edge of rect.
					Rectangle r11 = new Rectangle(0, -chart.TitleFont.Height + 2, rect.Height, chart.TitleFont.Height);
					g.DrawString(caption, chart.TitleFont, Brushes.Black, r11, sf);
					g.ResetTransform();
					break;
				case ScaleKind.Category:
					Rectangle r2 = new Rectangle(rect.X, rect.Y - 2, rect.Width, chart.TitleFont.Height);
					g.DrawString(caption, chart.TitleFont, Brushes.Black, r2, sf);
					break;
				case ScaleKind.Date:
					Rectangle r3 = new Rectangle(rect.X, rect.Bottom - chart.TitleFont.Height + 2, rect.Width, chart.TitleFont.Height);
					g.DrawString(caption, chart.TitleFont, Brushes.Black, r3, sf);
					break;
			}
						
			// Get maximum label width (height).
			SizeF labelSize = g.MeasureString(this.sampleLabel, chart.TitleFont);

			// Create coordinate systems.
			AxisMapper x = new AxisMapper(chart.PlotArea, rect);
			// Setting Axis computes ViewMin and ViewMax from Minimum, Maximum and the percent
			// window in PlotArea, and picks vertical or horizontal mapping, so it must come before
			// any use of x.
			x.Axis = this;

			// Prepare labels strings.
			int labelsDimension = 0;

			switch (this.dock) {
				case ScaleKind.Linear:
					// Labels on a vertical axis are stacked, so the room each one needs is its
					// height; the horizontal cases use the width instead.
					labelsDimension = (int) labelSize.Height + 1;
					sf.LineAlignment = StringAlignment.Center;
					sf.Alignment = StringAlignment.Far;
					g.DrawLine(Pens.Black, rect.Right, rect.Bottom, rect.Right, rect.Top);
					break;
				case ScaleKind.Logarithmic:
					labelsDimension = (int) labelSize.Height + 1;
					sf.LineAlignment = StringAlignment.Center;
					sf.Alignment = StringAlignment.Near;
					g.DrawLine(Pens.Black, rect.Left, rect.Bottom, rect.Left, rect.Top);
					break;
				case ScaleKind.Date:
					labelsDimension = (int) labelSize.Width + 1;
					sf.LineAlignment = StringAlignment.Near;
					sf.Alignment = StringAlignment.Center;
					g.DrawLine(Pens.Black, rect.Right, rect.Top, rect.Left, rect.Top);
					break;
				case ScaleKind.Category:
					labelsDimension = (int) labelSize.Width + 1;
					sf.LineAlignment = StringAlignment.Far;
					sf.Alignment = StringAlignment.Center;
					g.DrawLine(Pens.Black, rect.Right, rect.Bottom, rect.Left, rect.Bottom);
					break;
			}

			// Calculate axis scale factor.
			double valueStep = this.step;
			
			// Step must be positive or this loop never ends. Example: a view range of 0 to 1000
			// with step 1 gives 1000, then 100, then 10 ticks, so the step ends at 100.
			while ((x.ViewMax - x.ViewMin)/valueStep > 75) {
				valueStep *= 10;
			}
			
			// Specify start value.
			double value = 0;
				
			// Starts at the first multiple of valueStep not below ViewMin: ViewMin 130 with step
			// 100 gives 200, and ViewMin 200 stays 200.
			if (Math.Floor(x.ViewMin/valueStep) == (x.ViewMin/valueStep)) {
				value = Math.Floor(x.ViewMin/valueStep)*valueStep;
			} else {
				value = Math.Floor(x.ViewMin/valueStep)*valueStep + valueStep;
			}

			// Pixels between ticks.
			double tickSpacing = x.ValueToLength(valueStep);
			// Labels every sampling-th tick: 30 pixels of label over a 12-pixel tick spacing gives
			// 2 + 1 = 3, so every third tick is labeled; wide spacing gives 1.
			int sampling = Math.Max(1, (int) (labelsDimension/tickSpacing) + 1);
		
			double curValue = value;
			int cur = x.ValueToPixel(curValue);
				
			// Major grid line pen.
			Pen gridPen = new Pen(Color.LightGray);
			gridPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

			// Draw axis.
			
			int i = 0; // phase control for drawing labels, sampling
			// Ticks stop before ViewMax; labeled ticks, starting with the first, are 6 pixels long
			// and get a grid line, and the others are 3 pixels long.
			while (curValue < x.ViewMax) {
				int tickLength = 3;
				string sLabel = OnGetLabel(curValue);

				// Draw tick, label and major grid line.
				switch (this.dock) {
					case ScaleKind.Linear:
						if (i%sampling == 0) {
							// The 7-pixel inset keeps the right-aligned label clear of the ticks
							// at rect.Right.
							g.DrawString(sLabel, chart.TitleFont, Brushes.Black, rect.Right - 7, cur, sf);
							tickLength += 3;

							// Draw major grid line.
							if (this.showGrid)
								g.DrawLine(gridPen, chart.Bounds.Right - 1, cur, chart.Bounds.Left + 1, cur);
						}

						g.DrawLine(Pens.Black, rect.Right - tickLength, cur, rect.Right, cur);
						break;
					case ScaleKind.Logarithmic:
						if (i%sampling == 0) {
							g.DrawString(sLabel, chart.TitleFont, Brushes.Black, rect.Left + 7, cur, sf);
							tickLength += 3;

							// Draw major grid line.
							if (this.showGrid)
								g.DrawLine(gridPen, chart.Bounds.Right - 1, cur, chart.Bounds.Left + 1, cur);
						}

						g.DrawLine(Pens.Black, rect.Left, cur, rect.Left + tickLength, cur);
						break;
					case ScaleKind.Date:
						if (i%sampling == 0) {
							// LineAlignment Near places the label below the top axis line.
							g.DrawString(sLabel, chart.TitleFont, Brushes.Black, cur, rect.Top + 7, sf);
							tickLength += 3;

							// Draw major grid line.
							if (this.showGrid)
								g.DrawLine(gridPen, cur, chart.Bounds.Top + 1, cur, chart.Bounds.Bottom - 1);
						}

						g.DrawLine(Pens.Black, cur, rect.Top, cur, rect.Top + tickLength);
						break;
					case ScaleKind.Category:
						if (i%sampling == 0) {
							// LineAlignment Far ends the label at this point, so it sits above the
							// bottom axis line.
							g.DrawString(sLabel, chart.TitleFont, Brushes.Black, cur, rect.Bottom - 7, sf);
							tickLength += 3;

							// Draw major grid line.
							if (this.showGrid)
								g.DrawLine(gridPen, cur, chart.Bounds.Top + 1, cur, chart.Bounds.Bottom - 1);
						}

						g.DrawLine(Pens.Black, cur, rect.Bottom, cur, rect.Bottom - tickLength);
						break;
				}
				
				// Increment to the next step.
				curValue += valueStep;
				cur = x.ValueToPixel(curValue);
				i++;
			}
			gridPen.Dispose();
			sf.Dispose();
		}
	} // class LabeledAxis
}
