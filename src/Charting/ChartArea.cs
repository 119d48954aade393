/*
 * Holds a chart's x axis, plots, title and legend settings, and draws them into a rectangle. Draw
 * works from the outside in. It reserves a strip for the title, rows for the legend and a band for
 * each visible axis, then paints the title, legend and axes. It then sizes bar slots from one x
 * unit and has each plot's renderer draw inside the remaining Bounds, clipped to them. BarOffset,
 * BarWidth, BarGap and BarIndex are set during that pass, before the renderers read them.
 * LayoutRanges sets the ranges of auto-scaled value axes from the data.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;

namespace Charting
{
	public partial class ChartArea : IChart
	{
		private IAxis xAxis;
		private RectangleF plotRect;
		/// <summary>
		/// The area left after the title, legend and axis bands are cut from the drawing rectangle;
		/// each Draw recomputes it, and it is exposed as Bounds.
		/// </summary>
		private Rectangle shrunkRect;
		private ArrayList plots;
		private Font titleFont;
		private String title;
		private Boolean showLegend;
		/// <summary>
		/// Bar slot geometry in pixels, recomputed by each Draw before any renderer runs.
		/// </summary>
		private int barOffset;
		private int barWidth;
		private int barGap;
		private int barIndex;

		public IAxis Axis
		{
			get { return xAxis; }
			set { xAxis = value; }
		}

		public RectangleF PlotArea
		{
			get { return plotRect; }
			set { plotRect = value; }
		}

		/// <summary>
		/// An empty rectangle until the first Draw.
		/// </summary>
		public Rectangle Bounds
		{
			get { return shrunkRect; }
		}

		public String Title
		{
			get { return title; }
			set { title = value; }
		}

		public Boolean ShowLegend
		{
			get { return showLegend; }
			set { showLegend = value; }
		}

		public Font TitleFont
		{
			get { return titleFont; }
			set { titleFont = value; }
		}

		public int BarOffset
		{
			get { return barOffset; }
		}

		public int BarWidth
		{
			get { return barWidth; }
		}

		public int BarGap
		{
			get { return barGap; }
		}

		public int BarIndex
		{
			get { return barIndex; }
			set { barIndex = value; }
		}

		public ChartArea()
		{
			plots = new ArrayList();
		}

		public void ClearPlots()
		{
			plots.Clear();
		}

		public int PlotCount
		{
			get { return plots.Count; }
		}

		public IPlot GetPlot(int index)
		{
			return (IPlot)plots[index];
		}

		public void AddPlot(IPlot plot)
		{
			plots.Add(plot);
		}

		public void Draw(Graphics g, Rectangle rect, ArrayList hitInfoList)
		{
			g.FillRectangle(Brushes.White, rect);
			StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
			sf.LineAlignment = StringAlignment.Center;
			sf.Alignment = StringAlignment.Center;
			sf.Trimming = StringTrimming.EllipsisCharacter;

			// The x axis comes first, then each distinct plot axis, so a value axis shared by
			// several plots gets a single band.
			ArrayList axes = new ArrayList();
			axes.Add(xAxis);

			// Counts bar slots. A renderer in Stacked mode takes one slot per plot, Clustered
			// takes one per series, and other modes take none. The loop at the end advances
			// barIndex by the same rule.
			int barSlots = 0;
			foreach (IPlot plot in plots)
			{
				if (!axes.Contains(plot.Axis))
					axes.Add(plot.Axis);

				if (plot.Renderer == null)
					continue;
				if (plot.Renderer.Mode == RenderMode.Stacked)
				{
					barSlots ++;
				}
				else if (plot.Renderer.Mode == RenderMode.Clustered)
				{
					barSlots += plot.SeriesCount;
				}
			}

			shrunkRect = insets.Shrink(rect);
			int margin = rect.Left + this.Insets.Left;

			if (title != null)
			{
				sf.Trimming = StringTrimming.Word;
				SizeF sizeF = g.MeasureString(title, titleFont, rect.Width, sf);
				shrunkRect.Y += ((int)(sizeF.Height * 3 / 2));
				shrunkRect.Height -= ((int)(sizeF.Height * 3 / 2));
				sf.Trimming = StringTrimming.EllipsisCharacter;
			}

			int legendItemHeight = titleFont.Height;
			if (showLegend)
			{
				// Measures the legend in rows. An entry is as wide as its text plus one font
				// height for the colour square. When an entry would pass rect.Width, a new row
				// starts with that entry. If the row was still empty, the entry fills the row on
				// its own. For example, entries of 120 px in a width of 300 fill the rows 120+120
				// and then 120: two rows.
				int wraps = 0, xsum = 0, rowEntries = 0;
				foreach (IPlot plot in plots)
				{
					for (int i = 0; i < plot.SeriesCount; i ++)
					{
						IDataSet ds = plot.GetDataSet(i);
						string name = ds.Name;
						SizeF sizeF = g.MeasureString(name, titleFont);
						int width = (int)sizeF.Width + titleFont.Height;
						if (xsum + width > rect.Width)
						{
							legendItemHeight += titleFont.Height;
							if (rowEntries != 0)
							{
								xsum = width;
								rowEntries = 1;
							}
							else
							{
								xsum = 0;
								rowEntries = 0;
							}
							wraps ++;
						}
						else
						{
							xsum += width;
							rowEntries ++;
						}
					}
				}
				// A single-row legend is centred: a width of 400 with entries totalling 240 gives
				// a margin of 80.
				if (wraps == 0) margin = (rect.Width - xsum) / 2;
				shrunkRect.Height -= legendItemHeight;
			}

			Hashtable tbl = new Hashtable();
			int reg = 0;
			foreach (IAxis axis in axes)
			{
				if (axis.IsVisible)
				{
					int xsize = (int)g.MeasureString(axis.SampleLabel, titleFont).Width + 1;
					if (axis.Title != null)
						reg = titleFont.Height;
					else
						reg = 0;
					Rectangle r = new Rectangle();
					// Date and Category axes take a horizontal band (Date at the bottom, Category
					// at the top) of 7 px plus a font line. Linear axes take a band on the left
					// and Logarithmic axes one on the right, of 7 px plus the label width. A title
					// adds a font line to either kind. For example, a titled Linear axis with a 13
					// px font and a 40 px sample label gets 13 + 7 + 41 = 61 px.
					switch (axis.Scale)
					{
						case ScaleKind.Date:
							reg += 7 + titleFont.Height;
							r.Y = shrunkRect.Bottom - reg;
							r.Height = reg - 1;
							shrunkRect.Height -= reg;
							break;
						case ScaleKind.Category:
							reg += 7 + titleFont.Height;
							r.Y = shrunkRect.Top;
							r.Height = reg - 1;
							shrunkRect.Height -= reg;
							shrunkRect.Y += reg;
							break;
						case ScaleKind.Linear:
							reg += 7 + xsize;
							r.X = shrunkRect.Left;
							r.Width = reg - 1;
							shrunkRect.Width -= reg;
							shrunkRect.X += reg;
							break;
						case ScaleKind.Logarithmic:
							reg += 7 + xsize;
							r.X = shrunkRect.Right - reg;
							r.Width = reg - 1;
							shrunkRect.Width -= reg;
							break;
					}
					// The axes list holds each axis once, so Add never meets a duplicate key.
					tbl.Add(axis, r);
				}
			}

			if (title != null)
			{
				sf.Trimming = StringTrimming.Word;
				sf.LineAlignment = StringAlignment.Center;
				sf.Alignment = StringAlignment.Center;
				Font fnt = new Font(titleFont, FontStyle.Bold);
				SizeF sizeF = g.MeasureString(title, titleFont, 0, sf);
				Rectangle r = new Rectangle(rect.X, rect.Y, rect.Width, (int)(sizeF.Height * 3 / 2));
				g.DrawString(title, fnt, Brushes.Black, r, sf);
				fnt.Dispose();
				sf.Trimming = StringTrimming.EllipsisCharacter;
			}

			if (showLegend)
			{
				sf.LineAlignment = StringAlignment.Near;
				sf.Alignment = StringAlignment.Near;
				// Legend rows start legendItemHeight above the bottom of rect and wrap as in the
				// measuring pass, so they fill the height reserved for them.
				int y = rect.Bottom - legendItemHeight, xsum = 0, rowEntries = 0;
				foreach (IPlot plot in plots)
				{
					for (int i = 0; i < plot.SeriesCount; i ++)
					{
						IDataSet ds = plot.GetDataSet(i);
						string name = ds.Name;
						SizeF sizeF = g.MeasureString(name, titleFont);
						int width = (int)sizeF.Width + titleFont.Height;
						if (xsum + width > rect.Width)
						{
							if (rowEntries == 0)
							{
								xsum = 0;
								DrawLegendEntry(g, ds.Color, name, margin + xsum, y, sf);
								y += titleFont.Height;
								rowEntries = 0;
							}
							else
							{
								y += titleFont.Height;
								xsum = 0;
								DrawLegendEntry(g, ds.Color, name, margin + xsum, y, sf);
								xsum = width;
								rowEntries = 1;
							}
						}
						else
						{
							DrawLegendEntry(g, ds.Color, name, margin + xsum, y, sf);
							xsum += width;
							rowEntries ++;
						}
					}
				}
			}

			// Clears the plot area; the axes and then the plots are drawn over it.
			g.FillRectangle(Brushes.White, shrunkRect);

			foreach (IAxis axis in axes)
			{
				if (axis.IsVisible == true)
				{
					// Each band gets its length from the final shrunkRect: horizontal bands span
					// its width and vertical bands its height.
					Rectangle r = (Rectangle)tbl[axis];
					switch (axis.Scale)
					{
						case ScaleKind.Category:
						case ScaleKind.Date:
							r.X = shrunkRect.Left;
							r.Width = shrunkRect.Width - 1;
							break;
						case ScaleKind.Linear:
						case ScaleKind.Logarithmic:
							r.Y = shrunkRect.Top;
							r.Height = shrunkRect.Height - 1;
							break;
					}
					axis.Draw(g, r, this, rect);
				}
			}

			AxisMapper mapper = new AxisMapper(this.PlotArea, this.Bounds);
			mapper.Axis = this.Axis;
			double unitWidth = mapper.ValueToLength(1.0);
			// One x unit in pixels is split into barSlots plus half a slot. For example, a unit of
			// 42 px and 2 slots give t = 16, a gap of 1, an offset of 16 and a width of 15.
			// BarOffset is half the width of the group, so renderers centre the group on x.
			int t = (int)(unitWidth / (barSlots + 0.5));
			if (t > 4) barGap = 1; else barGap = 0;
			barOffset = t * barSlots / 2 + barGap / 2;
			barWidth = Math.Max(1, t - barGap);
			barIndex = 0;

			g.SetClip(shrunkRect);
			foreach (IPlot plot in plots)
			{
				if (plot.Renderer != null)
				{
					plot.Renderer.Draw(g, shrunkRect, this, plot, hitInfoList);
					// Advances by the same rule as the slot count, so each plot that draws bars
					// gets its own slots.
					if (plot.Renderer.Mode == RenderMode.Stacked)
					{
						barIndex ++;
					}
					else if (plot.Renderer.Mode == RenderMode.Clustered)
					{
						barIndex += plot.SeriesCount;
					}
				}
			}
			sf.Dispose();
		}

		private void DrawLegendEntry(Graphics g, Color color, string name, int x, int y, StringFormat sf)
		{
			// Draws a square half a font height wide, inset by a quarter height, then the name one
			// font height to the right. With a 16 px font, the square is 8 px at x+4, y+4 and the
			// text starts at x+16.
			Brush brush = new SolidBrush(color);
			int size = titleFont.Height;
			Rectangle r = new Rectangle(x + size / 4, y + size / 4, size / 2, size / 2);
			g.FillRectangle(brush, r);
			g.DrawString(name, titleFont, Brushes.Black, x + size, y, sf);
			brush.Dispose();
		}

		/// <summary>
		/// For auto-scaled axes, min and max are seeded from SeedMinimum and SeedMaximum, widened
		/// to the data, then padded.
		/// </summary>
		public void LayoutRanges()
		{
			ArrayList axes = new ArrayList();

			foreach (IPlot plot in plots)
			{
				// An axis shared by several plots is seeded once, by the first plot that uses it.
				if (plot.Axis.AutoScale && !axes.Contains(plot.Axis))
				{
					plot.Axis.Minimum = plot.Axis.SeedMinimum;
					plot.Axis.Maximum = plot.Axis.SeedMaximum;
					axes.Add(plot.Axis);
				}
			}

			foreach (IPlot plot in plots)
			{
				IAxis axis = plot.Axis;
				// The chart's own x axis is never widened from Y values.
				if (axis.AutoScale
					&& axis != this.Axis)
				{
					for (int i = 0; i < plot.SeriesCount; i ++)
					{
						IDataSet ds = plot.GetDataSet(i);
						for (int j = 0; j < ds.PointCount; j ++)
						{
							DataPoint value = ds.GetValue(j);
							if (!value.IsMissing)
							{
								double val = value.Y;
								if (val < axis.Minimum) axis.Minimum = val;
								if (val > axis.Maximum) axis.Maximum = val;
							}
						}
					}
				}
			}

			foreach (IAxis axis in axes)
			{
				// The padding is a tenth of the span, but at least half of Length. An axis wholly
				// at or above 0 is not padded below 0. For example, 0 to 40 with Length 1 becomes
				// 0 to 44.
				double range = (axis.Maximum - axis.Minimum) / 10.0;
				if (range < axis.Length)
					range = axis.Length / 2;
				if (axis.Maximum >= 0 && axis.Minimum >= 0)
				{
					axis.Minimum = Math.Max(0, axis.Minimum - range);
				}
				else
				{
					axis.Minimum = axis.Minimum - range;
				}
				axis.Maximum = axis.Maximum + range;
			}
		}

        public void SaveAsGif(string fileName, int width, int height)
        {
			// Draw also leaves Bounds and the bar geometry sized for this bitmap; the hit list is
			// discarded.
			Bitmap bitmap = new Bitmap(width, height);
			ArrayList hitInfoList = new ArrayList();
			using (Graphics g = Graphics.FromImage(bitmap))
				Draw(g, new Rectangle(0, 0, width, height), hitInfoList);
			bitmap.Save(fileName, System.Drawing.Imaging.ImageFormat.Gif);
			bitmap.Dispose();
        }

        public string RenderToTempFile(int width, int height)
        {
            // GetTempFileName creates an empty file, which SaveAsGif then overwrites; the file is
            // not deleted here.
            string fileName = Path.GetTempFileName();
            SaveAsGif(fileName, width, height);
            return fileName;
        }
	}
}
