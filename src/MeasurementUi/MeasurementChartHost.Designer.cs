using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace MeasurementUi
{
	public
	partial class MeasurementChartHost
	{
		/// <summary>
		/// The date of the first measurement charted; the x axis counts days from it.
		/// </summary>
		DateTime firstDate;
		ArrayList hitInfoList = new ArrayList();

		void InitializeComponent()
		{
			this.SuspendLayout();
			this.BackColor = SystemColors.Window;
			this.Name = "MeasurementChartHost";
			this.Size = new Size(480, 200);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
			this.SizeChanged += new EventHandler(this.OnRefresh);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// One series of the selected kind, drawn as points joined by lines, against a date axis
		/// counting days and a value axis fitted to the data.
		/// </summary>
		void FinishSetup()
		{
			xAxis = new Charting.LabeledAxis(Charting.ScaleKind.Date);
			xAxis.AutoScale = false;
			xAxis.FormatLabel += new Charting.AxisLabelFormatter(FormatLabel);

			yAxis = new Charting.LabeledAxis(Charting.ScaleKind.Linear);
			yAxis.ShowGrid = true;
			yAxis.Length = 1;

			series = new Charting.DataSeries("", Color.Blue);
			Charting.PlotGroup plot = new Charting.PlotGroup(yAxis, new Charting.PointRenderer());
			plot.AddDataSet(series);

			chartArea = new Charting.ChartArea();
			chartArea.PlotArea = new RectangleF(0, 0, 100, 100);
			chartArea.TitleFont = Font;
			chartArea.Axis = xAxis;
			chartArea.AddPlot(plot);

			App.Model.AppHost.UserUpdated += new App.Model.UserRemovedHandler(OnUserChanged);
			App.Model.AppHost.MeasurementChanged += new App.Model.MeasurementChangedHandler(OnMeasurementChanged);
		}

		public
		void SetOwner(MeasurementPanel owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Charts the selected kind over all of the current user's days. Values are shown in the
		/// unit of the latest measurement; values in units of the same kind are converted to it.
		/// </summary>
		public
		void UpdateChart()
		{
			MeasurementItem item = (owner == null) ? null : owner.SelectedItem;
			measurement = (item == null) ? null : item.Kind;
			App.Model.Document document = App.Model.AppHost.CurrentDocument;
			App.Model.UserProfile user = (document == null) ? null : document.GetCurrentUser();

			series.ClearPoints();
			firstDate = App.Model.AppHost.SharedJournal.SelectedDate.Date;
			chartArea.Title = null;
			yAxis.Title = null;
			int days = 0;
			if (measurement != null && user != null)
			{
				chartArea.Title = measurement.Name;
				series.Name = chartArea.Title;

				App.Model.MeasurementUnit unit = null;
				bool first = true;
				foreach (App.Model.DayEntry entry in user.Entries)
				{
					App.Model.Measurement m = entry.Measurements[measurement];
					if (m == null)
						continue;
					if (first)
						firstDate = entry.Date.Date;
					first = false;
					unit = m.Unit;
				}
				if (unit != null)
					yAxis.Title = unit.Name;

				foreach (App.Model.DayEntry entry in user.Entries)
				{
					App.Model.Measurement m = entry.Measurements[measurement];
					if (m == null)
						continue;
					days = (entry.Date.Date - firstDate).Days;
					series.AddPoint(days, ConvertValue(m, unit));
				}
			}

			xAxis.Minimum = -0.5;
			xAxis.Maximum = days + 0.5;
			xAxis.SampleLabel = FormatLabel(xAxis, 0) + "  ";
			chartArea.LayoutRanges();
			yAxis.SampleLabel = yAxis.OnGetLabel(Math.Round(yAxis.Maximum)) + " ";
			Invalidate();
		}

		/// <summary>
		/// A value in the given unit, when its own unit converts to it (the factors are to the
		/// same base); otherwise as recorded.
		/// </summary>
		static
		double ConvertValue(App.Model.Measurement m, App.Model.MeasurementUnit unit)
		{
			if (m.Unit == null || unit == null || m.Unit == unit || m.Unit.Kind != unit.Kind)
				return m.Value;
			return m.Value * m.Unit.Factor / unit.Factor;
		}

		string FormatLabel(Charting.IAxis axis, double value)
		{
			DateTime date = firstDate.AddDays((int)Math.Round(value));
			return String.Format("{0:d}", date);
		}

		/// <summary>
		/// A hidden view keeps no chart data; the next load charts again.
		/// </summary>
		public
		void OnHide()
		{
			series.ClearPoints();
			hitInfoList.Clear();
		}

		void OnMeasurementChanged(App.Model.UserProfile user, App.Model.DayEntry entry, App.Model.MeasurementKind kind)
		{
			if (kind == measurement)
				OnUserChanged(user);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// The margin is kept at the sides; the chart keeps the full height.
			Rectangle rect = ClientRectangle;
			rect.Inflate(-ChartMargin, 0);
			if (rect.Width <= 0 || rect.Height <= 0)
				return;
			hitInfoList.Clear();
			chartArea.Draw(e.Graphics, rect, hitInfoList);
		}
	}
}
