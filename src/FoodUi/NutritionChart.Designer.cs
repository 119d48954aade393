using System;
using System.Drawing;
using System.Windows.Forms;

namespace FoodUi
{
	public partial class NutritionChart
	{
		Charting.LabeledAxis axis;
		/// <summary>
		/// Energy-split bars by category: fat, carbohydrate, protein and alcohol shares stacked for
		/// the goal, the shown day and the selected food.
		/// </summary>
		Charting.DataSeries[] series;

		/// <summary>
		/// The header over everything; below it the calorie gauge, a splitter and the bar chart.
		/// </summary>
		private void InitializeComponent()
		{
			this.header = new Controls.ChartHeader();
			this.mainPanel = new Panel();
			this.gauge = new Controls.Gauge();
			this.splitter = new Splitter();
			this.chartPanel = new Panel();
			this.mainPanel.SuspendLayout();
			this.SuspendLayout();

			this.header.Dock = DockStyle.Top;
			this.header.Text = "Energy Split";
			this.header.Name = "header";

			this.gauge.Dock = DockStyle.Left;
			this.gauge.Width = 70;
			this.gauge.Caption = "kcal";
			this.gauge.Name = "gauge";

			this.splitter.Dock = DockStyle.Left;
			this.splitter.Width = 3;
			this.splitter.MinSize = 25;
			this.splitter.Name = "splitter";

			this.chartPanel.Dock = DockStyle.Fill;
			this.chartPanel.BackColor = Color.White;
			this.chartPanel.Name = "chartPanel";
			this.chartPanel.Paint += new PaintEventHandler(this.OnChartPaint);
			this.chartPanel.Resize += new EventHandler(this.OnChartResize);

			this.mainPanel.Controls.Add(this.chartPanel);
			this.mainPanel.Controls.Add(this.splitter);
			this.mainPanel.Controls.Add(this.gauge);
			this.mainPanel.Dock = DockStyle.Fill;
			this.mainPanel.Name = "mainPanel";
			this.mainPanel.Resize += new EventHandler(this.OnMainPanelResize);

			this.Controls.Add(this.mainPanel);
			this.Controls.Add(this.header);
			this.Name = "NutritionChart";
			this.Size = new Size(400, 180);
			this.mainPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Four series of three points (goal, today, food), the category axis, and the notices
		/// the chart follows.
		/// </summary>
		void FinishSetup()
		{
			fatSeries = new Charting.DataSeries("Fat", Color.Gold);
			carbohydrateSeries = new Charting.DataSeries("Carbohydrate", Color.CornflowerBlue);
			proteinSeries = new Charting.DataSeries("Protein", Color.IndianRed);
			alcoholSeries = new Charting.DataSeries("Alcohol", Color.MediumPurple);
			series = new Charting.DataSeries[] {fatSeries, carbohydrateSeries, proteinSeries, alcoholSeries};
			foreach (Charting.DataSeries s in series)
			{
				for (int i = 0; i < 3; i++)
					s.AddPoint(i, 0);
				header.AddLegend(s.Name, s.Color);
			}

			axis = new Charting.LabeledAxis(Charting.ScaleKind.Category);
			axis.Minimum = 0;
			axis.Maximum = 2;
			axis.FormatLabel += new Charting.AxisLabelFormatter(FormatLabel);

			App.Model.AppHost.UserUpdated += new App.Model.UserRemovedHandler(OnUserChanged);
			App.Model.AppHost.FoodLinesChanged += new App.Model.EntryClearedHandler(OnLinesChanged);
			Application.Idle += new EventHandler(OnSelectionChanged);
		}

		void OnLinesChanged(App.Model.UserProfile user, App.Model.DayEntry entry)
		{
			UpdateChart();
		}

		/// <summary>
		/// Goal shares from the current user's goals, today's from the shown day's totals, and the
		/// day's calories against the user's daily needs in the gauge.
		/// </summary>
		public void UpdateChart()
		{
			App.Model.Document doc = App.Model.AppHost.CurrentDocument;
			App.Model.UserProfile user = doc == null ? null : doc.GetCurrentUser();
			DateTime date = App.Model.AppHost.SharedJournal.SelectedDate;
			App.Model.DayEntry entry = user == null ? null : user.Entries[date.Date];

			if (user == null)
			{
				foreach (Charting.DataSeries s in series)
					s.SetPointValue(0, 0);
			}
			else
			{
				fatSeries.SetPointValue(0, user.FatGoal);
				carbohydrateSeries.SetPointValue(0, user.CarbohydrateGoal);
				proteinSeries.SetPointValue(0, user.ProteinGoal);
				alcoholSeries.SetPointValue(0, user.AlcoholGoal);
			}

			float calories = 0;
			if (entry == null || entry.Totals == null)
			{
				foreach (Charting.DataSeries s in series)
					s.SetPointValue(1, 0);
			}
			else
			{
				App.Model.NutrientValues totals = entry.Totals.TotalValues;
				App.Model.EnergySplit split = totals.EnergySplit;
				fatSeries.SetPointValue(1, split.FatPercent);
				carbohydrateSeries.SetPointValue(1, split.CarbohydratePercent);
				proteinSeries.SetPointValue(1, split.ProteinPercent);
				alcoholSeries.SetPointValue(1, split.AlcoholPercent);
				calories = totals.Get(App.Model.Nutrient.Calories);
			}

			gauge.Value = calories;
			gauge.Goal = user == null ? 0 : user.GetDailyCalorieNeeds(date, false);
			OnMainPanelResize(this, EventArgs.Empty);
			chartPanel.Invalidate();
		}

		void OnChartResize(object sender, EventArgs e)
		{
			chartPanel.Invalidate();
		}

		/// <summary>
		/// One stacked bar per category on a 0 to 100 percent scale, with its label below.
		/// </summary>
		void OnChartPaint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle r = chartPanel.ClientRectangle;
			g.FillRectangle(Brushes.White, r);
			int lineHeight = Font.Height;
			int scaleWidth = (int)g.MeasureString("100%", Font).Width + 4;
			Rectangle plot = new Rectangle(r.Left + scaleWidth, r.Top + lineHeight / 2 + 2,
				r.Width - scaleWidth - 8, r.Height - lineHeight * 2 - 4);
			if (plot.Width <= 0 || plot.Height <= 0)
				return;

			StringFormat right = new StringFormat();
			right.Alignment = StringAlignment.Far;
			right.LineAlignment = StringAlignment.Center;
			using (Pen grid = new Pen(Color.LightGray))
			{
				grid.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
				for (int p = 0; p <= 100; p += 25)
				{
					int y = plot.Bottom - plot.Height * p / 100;
					g.DrawLine(grid, plot.Left, y, plot.Right, y);
					g.DrawString(p + "%", Font, Brushes.Black, new RectangleF(r.Left, y - lineHeight / 2, scaleWidth - 2, lineHeight), right);
				}
			}
			g.DrawLine(Pens.Black, plot.Left, plot.Top, plot.Left, plot.Bottom);
			g.DrawLine(Pens.Black, plot.Left, plot.Bottom, plot.Right, plot.Bottom);

			StringFormat center = new StringFormat();
			center.Alignment = StringAlignment.Center;
			int slot = plot.Width / 3;
			int barWidth = Math.Max(4, slot * 3 / 5);
			for (int i = 0; i < 3; i++)
			{
				int x = plot.Left + slot * i + (slot - barWidth) / 2;
				double sum = 0;
				foreach (Charting.DataSeries s in series)
				{
					double v = s.GetValue(i).Y;
					if (v <= 0)
						continue;
					int top = plot.Bottom - (int)(plot.Height * Math.Min(100, sum + v) / 100);
					int bottom = plot.Bottom - (int)(plot.Height * Math.Min(100, sum) / 100);
					if (bottom > top)
					{
						using (Brush b = new SolidBrush(s.Color))
							g.FillRectangle(b, x, top, barWidth, bottom - top);
						g.DrawRectangle(Pens.Gray, x, top, barWidth - 1, bottom - top - 1);
					}
					sum += v;
				}
				g.DrawString(axis.OnGetLabel(i), Font, Brushes.Black,
					new RectangleF(plot.Left + slot * i, plot.Bottom + 2, slot, lineHeight), center);
			}
		}
	}
}
