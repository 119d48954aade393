using System;
using System.Drawing;
using App.Model;
using Charting;

namespace ChartControls
{
	public class ViewPlugin
	{
		protected string pluginName;
		protected ChartView view;
		protected System.Globalization.CultureInfo culture;
		protected System.Globalization.DateTimeFormatInfo dateFormat;

		/// <summary>
		/// Culture and date format are captured once here and are not refreshed later.
		/// </summary>
		public ViewPlugin(string name, ChartView view)
		{
			pluginName = name;
			this.view = view;

			culture = System.Globalization.CultureInfo.CurrentCulture;
			dateFormat = culture.DateTimeFormat;
		}

		public string PluginName
		{
			get { return pluginName; }
		}

		public virtual System.Windows.Forms.Control GetOptionsControl()
		{
			return null;
		}

		public virtual string GetTooltip(IDataSet ds, int index)
		{
			return "";
		}

		/// <summary>
		/// Overrides that call this start from an empty chart.
		/// </summary>
		public virtual void LoadData()
		{
			view.CurrentChart.ClearPlots();
		}

		/// <summary>
		/// The user whose days are charted: the current user of the open document, or null.
		/// </summary>
		protected UserProfile CurrentUser
		{
			get
			{
				Document doc = AppHost.CurrentDocument;
				return (doc == null) ? null : doc.GetCurrentUser();
			}
		}

		/// <summary>
		/// Series colours, taken in turn by the plugins.
		/// </summary>
		protected static Color[] SeriesColors = new Color[] {
			Color.SteelBlue, Color.Orange, Color.ForestGreen, Color.Firebrick,
			Color.MediumPurple, Color.SaddleBrown, Color.HotPink, Color.Gray,
			Color.Olive, Color.DarkCyan
		};

		/// <summary>
		/// Label of the index-th period counted from begDate: the day, the first day of the week,
		/// or the month, in the culture's formats.
		/// </summary>
		protected string GetDate(int index, DateTime begDate, AveragingPeriod period)
		{
			DateTime date = begDate;
			string format = dateFormat.ShortDatePattern;
			if (period == AveragingPeriod.Daily)
				date = begDate.AddDays(index);
			else if (period == AveragingPeriod.Weekly)
				date = begDate.AddDays(index * 7);
			else if (period == AveragingPeriod.Monthly)
			{
				date = begDate.AddMonths(index);
				format = dateFormat.YearMonthPattern;
			}
			return date.ToString(format, culture);
		}

		/// <summary>
		/// Tooltip text of one point: series name, period label and value.
		/// </summary>
		protected string FormatTooltip(IDataSet ds, int index, DateTime begDate, AveragingPeriod period)
		{
			return ds.Name + ", " + GetDate(index, begDate, period) + ": " + ds.GetValue(index).ToText();
		}

		/// <summary>
		/// Starts the chart over with an x axis of periods, labelled by formatLabel, and one plot
		/// drawn by renderer against a value axis titled yTitle that is fitted to the data later by
		/// FinishChart.
		/// </summary>
		protected PlotGroup CreatePlot(string yTitle, AxisLabelFormatter formatLabel, IPlotRenderer renderer)
		{
			ChartArea chart = view.CurrentChart;
			chart.Title = pluginName;
			chart.ShowLegend = true;

			LabeledAxis x = new LabeledAxis(ScaleKind.Date);
			x.AutoScale = false;
			x.FormatLabel += formatLabel;
			x.SampleLabel = formatLabel(x, 0) + "  ";
			chart.Axis = x;

			LabeledAxis y = new LabeledAxis(ScaleKind.Linear);
			y.Title = yTitle;
			y.ShowGrid = true;
			y.Length = 1;
			PlotGroup plot = new PlotGroup(y, renderer);
			chart.AddPlot(plot);
			return plot;
		}

		/// <summary>
		/// Seeds the plot's value axis with its first present value, so the axis spans the values
		/// measured (a weight of 75 to 80) rather than starting at 0.
		/// </summary>
		protected void SeedValueAxis(PlotGroup plot)
		{
			LabeledAxis y = (LabeledAxis)plot.Axis;
			for (int i = 0; i < plot.SeriesCount; i++)
			{
				IDataSet ds = plot.GetDataSet(i);
				for (int j = 0; j < ds.PointCount; j++)
				{
					if (!ds.GetValue(j).IsMissing)
					{
						y.SeedMinimum = ds.GetValue(j).Y;
						y.SeedMaximum = ds.GetValue(j).Y;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Spans the x axis over count periods with half a step free on either side, so bars
		/// centred on a period fit, fits the value axes to the data and redraws. A stacked plot's axis
		/// is seeded with its highest stack, since LayoutRanges looks at single values only.
		/// </summary>
		protected void FinishChart(int count)
		{
			ChartArea chart = view.CurrentChart;
			chart.Axis.Minimum = -0.5;
			chart.Axis.Maximum = Math.Max(count, 1) - 0.5;
			for (int i = 0; i < chart.PlotCount; i++)
			{
				IPlot plot = chart.GetPlot(i);
				if (plot.Renderer.Mode == RenderMode.Stacked && plot.SeriesCount > 0)
				{
					double top = 0;
					for (int j = 0; j < plot.GetDataSet(0).PointCount; j++)
					{
						double sum = 0;
						for (int k = 0; k < plot.SeriesCount; k++)
							sum += plot.GetDataSet(k).GetValue(j).Y;
						top = Math.Max(top, sum);
					}
					((LabeledAxis)plot.Axis).SeedMaximum = top;
				}
			}
			chart.LayoutRanges();
			for (int i = 0; i < chart.PlotCount; i++)
			{
				LabeledAxis y = (LabeledAxis)chart.GetPlot(i).Axis;
				y.SampleLabel = y.OnGetLabel(Math.Round(y.Maximum)) + " ";
			}
			// Redraws the chart also when an options panel, not the view, asked for the reload.
			view.RedrawChart();
		}

		/// <summary>
		/// Returns the name so list controls display the plugin by it.
		/// </summary>
		public override string ToString()
		{
			return PluginName;
		}
	}
}
