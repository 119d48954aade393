using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace App.Views2
{
	/// <summary>
	/// Bar chart of the week that ends on the program-wide date: the calories burned (primary) and
	/// the minutes of exercise (secondary) of each day, for the current user.
	/// </summary>
	public partial class DayLogControl
	{
		const int Days = 7;
		Charting.ChartArea chartArea;
		Charting.LabeledAxis valueAxis;
		ArrayList hitInfoList = new ArrayList();
		DateTime lastDate;

		private void InitializeComponent()
		{
			this.header = new Controls.ChartHeader();
			this.chartPanel = new System.Windows.Forms.Panel();
			this.SuspendLayout();

			this.header.Dock = DockStyle.Top;
			this.header.Text = "Last 7 Days";

			this.chartPanel.Dock = DockStyle.Fill;
			this.chartPanel.BackColor = SystemColors.Window;
			this.chartPanel.Paint += new PaintEventHandler(this.OnChartPaint);
			this.chartPanel.Resize += new EventHandler(this.OnChartResize);

			this.Controls.Add(this.chartPanel);
			this.Controls.Add(this.header);
			this.Name = "DayLogControl";
			this.Size = new Size(400, 160);
			this.ResumeLayout(false);
		}

		private void InitializeChart()
		{
			primarySeries = new Charting.DataSeries("Calories", Color.OrangeRed);
			secondarySeries = new Charting.DataSeries("Minutes", Color.SteelBlue);
			header.AddLegend(primarySeries.Name, primarySeries.Color);
			header.AddLegend(secondarySeries.Name, secondarySeries.Color);

			axis = new Charting.LabeledAxis(Charting.ScaleKind.Date);
			axis.AutoScale = false;
			axis.FormatLabel += new Charting.AxisLabelFormatter(FormatLabel);

			valueAxis = new Charting.LabeledAxis(Charting.ScaleKind.Linear);
			valueAxis.ShowGrid = true;
			valueAxis.Length = 10;

			Charting.PlotGroup primaryPlot = new Charting.PlotGroup(valueAxis, new Charting.BarRenderer());
			primaryPlot.AddDataSet(primarySeries);
			Charting.PlotGroup secondaryPlot = new Charting.PlotGroup(valueAxis, new Charting.BarRenderer());
			secondaryPlot.AddDataSet(secondarySeries);

			chartArea = new Charting.ChartArea();
			chartArea.PlotArea = new RectangleF(0, 0, 100, 100);
			chartArea.TitleFont = Font;
			chartArea.Axis = axis;
			chartArea.AddPlot(primaryPlot);
			chartArea.AddPlot(secondaryPlot);

			App.Model.AppHost.UserUpdated += new App.Model.UserRemovedHandler(HandleUserChanged);
			App.Model.AppHost.ExerciseLinesChanged += new App.Model.EntryCompletedHandler(OnLinesChanged);
			App.Model.AppHost.Reloaded += new App.Model.RefreshHandler(RefreshData);
			UpdateChart();
		}

		/// <summary>
		/// Charts again for the program-wide date.
		/// </summary>
		public void RefreshData()
		{
			UpdateChart();
		}

		/// <summary>
		/// Only changes to the current user's days within the charted week matter.
		/// </summary>
		void OnLinesChanged(App.Model.UserProfile user, App.Model.DayEntry entry)
		{
			App.Model.Document document = App.Model.AppHost.CurrentDocument;
			if (document == null || user != document.GetCurrentUser())
				return;
			int offset = (lastDate - entry.Date.Date).Days;
			if (offset >= 0 && offset < Days)
				UpdateChart();
		}

		public void UpdateChart()
		{
			lastDate = App.Model.AppHost.SharedJournal.SelectedDate.Date;
			App.Model.Document document = App.Model.AppHost.CurrentDocument;
			App.Model.UserProfile user = document == null ? null : document.GetCurrentUser();

			primarySeries.ClearPoints();
			secondarySeries.ClearPoints();
			for (int i = 0; i < Days; i++)
			{
				DateTime date = lastDate.AddDays(i - (Days - 1));
				double calories = 0;
				double minutes = 0;
				App.Model.DayEntry entry = user == null ? null : user.Entries[date];
				if (entry != null)
				{
					foreach (App.Model.ExerciseLine line in entry.ExerciseLog)
					{
						calories += line.Calories;
						minutes += line.Minutes;
					}
				}
				primarySeries.AddPoint(i, calories);
				secondarySeries.AddPoint(i, minutes);
			}
			axis.Minimum = -0.5;
			axis.Maximum = Days - 0.5;
			axis.SampleLabel = FormatLabel(axis, 0) + "  ";
			chartArea.LayoutRanges();
			valueAxis.SampleLabel = valueAxis.OnGetLabel(Math.Round(valueAxis.Maximum)) + " ";
			chartPanel.Invalidate();
		}

		/// <summary>
		/// Days are labelled with their short weekday name.
		/// </summary>
		string FormatLabel(Charting.IAxis axis, double value)
		{
			DateTime date = lastDate.AddDays((int)Math.Round(value) - (Days - 1));
			return date.ToString("ddd", CultureInfo.CurrentCulture);
		}

		void OnChartPaint(object sender, PaintEventArgs e)
		{
			hitInfoList.Clear();
			chartArea.Draw(e.Graphics, chartPanel.ClientRectangle, hitInfoList);
		}

		void OnChartResize(object sender, EventArgs e)
		{
			chartPanel.Invalidate();
		}
	}
}
