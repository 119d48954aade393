/*
 * ChartView shows a list of chart plugins beside a chart panel and an options panel. Picking a
 * plugin makes it current, swaps its options control into the options panel and reloads its data,
 * while actions toggle the two panels or reload the chart. The sidebar width and the visibility of
 * both panels are written to the app config. Each series class rebuilds its plot in LoadData and
 * passes itself to CommonHelpers.ProcessEntries as a listener. Its Sum folds each day entry into
 * running totals, and LevelBreak turns those totals into one point or gap per series and then
 * clears them.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ChartControls;
using App.Model;
using Charting;
using Core;

namespace ChartControls {
	public partial class ChartView : UserControl, IActionHandler {
		#region OnChart

		/// <summary>
		/// The splitter is shown and hidden together with the sidebar, so the two stay in step.
		/// </summary>
		public bool SidebarVisible {
			get {
				return m_menuPanel.Visible;
			}
			set {
				m_menuPanel.Visible = value;
				m_splitter.Visible = value;
			}
		}

		private void OnMenuPanelWidthChanged(object sender, EventArgs args) {
			AppHost.Config.SetInt( Setting.ChartSidebarWidth, m_menuPanel.Width );
		}

		private void OnMenuPanelVisibleChanged(object sender, EventArgs args) {
			AppHost.Config.SetBool( Setting.ChartSidebarVisible, m_menuPanel.Visible );
		}

		/// <summary>
		/// The setter also records the choice in m_show_options, which RefreshOptionsControl uses
		/// to restore the panel's visibility after it was hidden for a plugin with no options
		/// control.
		/// </summary>
		public bool OptionsVisible {
			get {
				return m_optionsPanel.Visible;
			}
			set {
				m_optionsPanel.Visible = value;
				m_show_options = value;
			}
		}

		private void OnOptionsPanelVisibleChanged(object sender, EventArgs args) {
			AppHost.Config.SetBool( Setting.ChartOptionsVisible, m_optionsPanel.Visible );
		}

		/// <summary>
		/// Until a plugin has been picked there is no selection, and the tooltip is empty.
		/// </summary>
		public string GetTooltip(ChartArea chart, IDataSet ds, int index) {
			if (m_selection != null)
				return m_selection.GetTooltip(ds, index);
			return "";
		}

		private void OnRefresh(object sender, EventArgs args) {
			m_selection.LoadData();
			m_chartPanel.Invalidate();
		}

		private void OnToggleSidebar(object sender, EventArgs e) {
			SidebarVisible = !SidebarVisible;
		}

		private void OnToggleOptions(object sender, EventArgs e) {
			OptionsVisible = !OptionsVisible;
		}

		/// <summary>
		/// AddNote and EditNote toggle the sidebar and the options panel, which matches what
		/// IsActionChecked reports for them. ShowTips reloads the current plugin and repaints, as
		/// OnRefresh does, and Close is passed on to the chart panel. Any other id does nothing.
		/// </summary>
		public void DoAction(object sender, ActionId id, object tag) {
			switch( id ) {
				case ActionId.Close:			m_chartPanel.DoAction( this, ActionId.Close, null ); break;
				case ActionId.AddNote:		SidebarVisible = !SidebarVisible; break;
				case ActionId.EditNote:		OptionsVisible = !OptionsVisible; break;
				case ActionId.ShowTips:
					m_selection.LoadData();
					m_chartPanel.Invalidate();
				break;
			}
		}

		public bool IsActionEnabled(object sender, ActionId id, object tag) {
			return true;
		}

		public bool IsActionChecked(object sender, ActionId id, object tag) {
			switch( id ) {
				case ActionId.AddNote:		return SidebarVisible;
				case ActionId.EditNote:		return OptionsVisible;
			}
			return false;
		}
		#endregion

		#region UI Elements
		private Panel m_menuPanel;
		private Splitter m_splitter;
		private Panel m_optionsPanel;
		private ListBox m_selectionList;
		/// <summary>
		/// The plugin picked in m_selectionList, null until the first selection.
		/// </summary>
		ViewPlugin m_selection;
		private Control m_options;
		private Panel m_scrollPanel;
		private Panel m_mainPanel;
		#endregion

		#region Setup
		private System.ComponentModel.Container components;

		public ChartView() {
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			components = null;

			InitializeComponent();
			MyInitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Holds whether the options panel should be shown, kept apart from its actual visibility,
		/// which a null options control overrides.
		/// </summary>
		bool m_show_options = false;
		private DateRangePanel m_dateRange;

		private void OnChangeSelection(object sender, EventArgs e) {
			m_selection = (ViewPlugin)m_selectionList.SelectedItem;
			RefreshOptionsControl();
		}

		/// <summary>
		/// Data is reloaded on every call, but the options panel changes only when the plugin's
		/// control differs from the one shown, so reselecting the same plugin keeps it in place. A
		/// null control hides the panel. A new control fills it, and the panel height becomes
		/// header + control + top and bottom padding, e.g. 20 + 120 + 4 + 4 = 152. Layout is
		/// suspended while the control is added, so the panel is laid out once. m_selection must be
		/// set before this is called.
		/// </summary>
		public void RefreshOptionsControl() {
			m_selectionList.Focus();
			Control control = m_selection.GetOptionsControl();
			m_selection.LoadData();
			if (m_options != control) {
				if (m_options != null)
					m_optionsPanel.Controls.Remove(m_options);
				m_options = control;
				if (m_options == null)
					m_optionsPanel.Visible = false;

				else {
					m_optionsPanel.SuspendLayout();
					m_options.Dock = DockStyle.Fill;
					m_optionsPanel.Controls.Add(m_options);
					m_options.BringToFront();
					m_optionsPanel.Visible = m_show_options;
					m_optionsPanel.Height = m_headerPanel.Height + m_options.Height + m_optionsPanel.DockPadding.Top + m_optionsPanel.DockPadding.Bottom;

					m_optionsPanel.ResumeLayout();
				}
			}
			m_selectionList.Focus();
			m_chartPanel.Invalidate();
		}
		#endregion
		#region Accessors

		/********************************
		* Accessors
		********************************/

		public ChartArea CurrentChart {
			get {
				return m_chartPanel.Chart;
			}
		}
		public DateRangePanel Settings {
			get {
				return m_dateRange;
			}
		}

		/// <summary>
		/// Only repaints; the plugin's data is not reloaded.
		/// </summary>
		public void RedrawChart() {
			m_chartPanel.Invalidate();
		}
		#endregion

	}
}

namespace Charting.Series {
	/// <summary>
	/// Plots, per period, the average daily calories from fat, carbohydrate, protein and alcohol,
	/// one series per source.
	/// </summary>
	public class SumSeries : ViewPlugin, IReportListener {
		protected DataSeries[] bars;
		DateTime m_beg_date, m_end_date;
		AveragingPeriod m_period;
		#region Filters
		NutrientValues	m_total_amt;
		/// <summary>
		/// Days in the period with at least one food line; this is the divisor of the daily
		/// average.
		/// </summary>
		int				m_count;
		// The bars split the calories by their source: kcal per gram of fat, carbohydrate,
		// protein and alcohol, as in EnergySplit.
		Nutrient[]		m_sources;
		float[]			m_energy = new float[] { 9f, 4f, 4f, 7f };

		public SumSeries(string name, ChartView view) : base(name, view) {
		}

		public void Sum(DateTime date, DayEntry entry) {
			m_total_amt.Add(entry.Totals.TotalValues);
			if (entry.FoodLines.Count > 0)
				m_count++;
		}
		#endregion

		/// <summary>
		/// Adds one point per source for the finished period, the calories it gave per day with
		/// food, or a gap for a period with no entries. The totals are then cleared.
		/// </summary>
		public void LevelBreak(DateTime date, bool isNull) {
			// Example: a week with 140 g fat over 5 days with food gives 140 * 9 / 5 = 252 kcal.
			// Math.Max keeps the divisor at 1 when no day had food. m_sources and m_energy must
			// keep the same order.
			for( int i = 0; i < bars.Length; i++ ) {
				if ( isNull )
					bars[i].AddGap();
				else
					bars[i].AddPoint(m_total_amt.Get(m_sources[i]) * m_energy[i] / Math.Max(m_count, 1));
			}
			m_total_amt.Reset();
			m_count = 0;
		}

		public override void LoadData() {
			base.LoadData();
			m_beg_date = view.Settings.StartDate;
			m_end_date = view.Settings.EndDate;
			m_period = view.Settings.SelectedPeriod;
			CommonHelpers.AdjustDateRange(ref m_beg_date, ref m_end_date, m_period);

			PlotGroup plot = CreatePlot("kcal", new AxisLabelFormatter(GetLabel), view.Settings.SelectedType.Renderer);
			// The order of this array decides which energy factor and which colour each series
			// gets.
			m_sources = new Nutrient[] { Nutrient.TotalFat, Nutrient.Carbohydrate, Nutrient.Protein, Nutrient.Alcohol };
			bars = new DataSeries[m_sources.Length];
			for( int i = 0; i < bars.Length; i++ ) {
				bars[i] = new DataSeries(m_sources[i].Name, SeriesColors[i]);
				plot.AddDataSet(bars[i]);
			}
			// The totals start empty on every load, so an earlier load leaves nothing behind.
			m_total_amt = new NutrientValues();

			if (CurrentUser != null)
				CommonHelpers.ProcessEntries(CurrentUser, m_beg_date, m_end_date, m_period, this);
			// Every series gets one point or gap per period, so the first series' count equals the
			// number of periods.
			FinishChart(bars[0].PointCount);
		}

		public override string GetTooltip(IDataSet ds, int index) {
			return FormatTooltip(ds, index, m_beg_date, m_period);
		}

		private string GetLabel(IAxis axis, double value) {
			return GetDate((int)value, m_beg_date, m_period);
		}
	}

	/// <summary>
	/// Plots each meal's share of the period's calories, in percent, one series per meal.
	/// </summary>
	public class PercentageSeries : ViewPlugin, IReportListener {
		protected DataSeries[] bars;
		float[]				m_amount;
		float				m_total;

		DateTime m_beg_date, m_end_date;
		AveragingPeriod m_period;

		public PercentageSeries(string name, ChartView view) : base(name, view) {
		}

		/// <summary>
		/// Adds the calories of each meal of the day to its amount and to the period total.
		/// </summary>
		public void Sum(DateTime date, DayEntry entry) {
			foreach( Meal n in AppHost.CurrentDocument.Meals) {
				float v = entry.Totals.GetMealTotals(n).Get(Nutrient.Calories);
				// Slots are addressed by meal index, so m_amount and bars must be longer than the
				// largest index, as LoadData makes them.
				m_amount[n.Index] += v;
				m_total += v;
			}
		}

		public void LevelBreak(DateTime date, bool isNull) {
			foreach( Meal n in AppHost.CurrentDocument.Meals) {
				if (isNull)
					bars[n.Index].AddGap();
				else {
					// A period with no calories gets a gap instead of a division by zero. Example:
					// meals of 500, 700 and 800 kcal give 25, 35 and 40 percent.
					if (m_total == 0)
						bars[n.Index].AddGap();
					else
						bars[n.Index].AddPoint(m_amount[n.Index] * 100f / m_total);
				}
				m_amount[n.Index] = 0;
			}

			// Break
			m_total = 0;
		}

		/// <summary>
		/// One series per meal, kept at the meal's index.
		/// </summary>
		public override void LoadData() {
			base.LoadData();
			m_beg_date = view.Settings.StartDate;
			m_end_date = view.Settings.EndDate;
			m_period = view.Settings.SelectedPeriod;
			CommonHelpers.AdjustDateRange(ref m_beg_date, ref m_end_date, m_period);

			PlotGroup plot = CreatePlot("%", new AxisLabelFormatter(GetLabel), view.Settings.SelectedType.Renderer);
			Document doc = AppHost.CurrentDocument;
			if (CurrentUser == null) {
				// With no user, no series are built and the chart is finished with no points.
				FinishChart(0);
				return;
			}
			int size = 0;
			// The arrays are sized by the largest index rather than by the number of meals, so
			// indexes with holes still fit. Unused slots stay null.
			foreach( Meal n in doc.Meals)
				size = Math.Max(size, n.Index + 1);
			bars = new DataSeries[size];
			m_amount = new float[size];
			m_total = 0;
			int i = 0;
			foreach( Meal n in doc.Meals) {
				// Colours follow list order and wrap round when there are more meals than colours.
				bars[n.Index] = new DataSeries(n.Name, SeriesColors[i++ % SeriesColors.Length]);
				plot.AddDataSet(bars[n.Index]);
			}

			CommonHelpers.ProcessEntries(CurrentUser, m_beg_date, m_end_date, m_period, this);
			// With no meals the plot has no series, and the point count is 0.
			FinishChart(plot.SeriesCount > 0 ? plot.GetDataSet(0).PointCount : 0);
		}

		public override string GetTooltip(IDataSet ds, int index) {
			return FormatTooltip(ds, index, m_beg_date, m_period);
		}

		private string GetLabel(IAxis axis, double value) {
			return GetDate((int)value, m_beg_date, m_period);
		}
	}


	/// <summary>
	/// Plots the average percentage of energy from fat, carbohydrate and protein per period.
	/// </summary>
	public class AverageSeries : ViewPlugin, IReportListener {
		#region Filters
		DataSeries[]		m_filters;	
		float[]				m_amount;
		DateTime m_beg_date, m_end_date;
		int[]				m_count;
		AveragingPeriod m_period;
		#endregion

		public AverageSeries(string name, ChartView view) : base(name, view) {
		}

		/// <summary>
		/// Counts a day with known energy: its shares of energy from fat, carbohydrate and protein
		/// are added to the three amounts.
		/// </summary>
		public void Sum(DateTime date, DayEntry entry) {
			EnergySplit split = entry.Totals.TotalValues.EnergySplit;
			float[] values = new float[] { split.FatPercent, split.CarbohydratePercent, split.ProteinPercent };
			// A day whose four shares add up to zero is skipped, so a day without energy does not
			// pull the averages down. Alcohol takes part in this test but gets no series. Example:
			// 30 and 40 percent fat on two counted days average to 35.
			if ( split.FatPercent + split.CarbohydratePercent + split.ProteinPercent + split.AlcoholPercent > 0 ) {
				for( int i = 0; i < 3; i++ ) {
					m_amount[i] += values[i];
					m_count[i]++;
				}
			}
		}

		public void LevelBreak(DateTime date, bool isNull) {
			// Break
			for( int i = 0; i < 3; i++ ) {
				if ( isNull )
					m_filters[i].AddGap();
				else {
					// A period with no counted days, or with a zero total, gets a gap.
					if ( m_count[i] == 0 || m_amount[i] == 0 )
						m_filters[i].AddGap();
					else
						m_filters[i].AddPoint(m_amount[i] / m_count[i]);
				}

				m_amount[i] = 0;
				m_count[i] = 0;
			}
		}

		public override void LoadData() {
			base.LoadData();
			m_beg_date = view.Settings.StartDate;
			m_end_date = view.Settings.EndDate;
			m_period = view.Settings.SelectedPeriod;
			CommonHelpers.AdjustDateRange(ref m_beg_date, ref m_end_date, m_period);

			PlotGroup plot = CreatePlot("% kcal", new AxisLabelFormatter(GetLabel), view.Settings.SelectedType.Renderer);
			Nutrient[] sources = new Nutrient[] { Nutrient.TotalFat, Nutrient.Carbohydrate, Nutrient.Protein };
			m_filters = new DataSeries[3];
			m_amount = new float[3];
			m_count = new int[3];
			for( int i = 0; i < 3; i++ ) {
				m_filters[i] = new DataSeries(sources[i].Name, SeriesColors[i]);
				plot.AddDataSet(m_filters[i]);
			}

			if (CurrentUser != null)
				CommonHelpers.ProcessEntries(CurrentUser, m_beg_date, m_end_date, m_period, this);
			FinishChart(m_filters[0].PointCount);
		}

		public override string GetTooltip(IDataSet ds, int index) {
			return FormatTooltip(ds, index, m_beg_date, m_period);
		}

		private string GetLabel(IAxis axis, double value) {
			return GetDate((int)value, m_beg_date, m_period);
		}
	}

	/// <summary>
	/// Plots the items checked in its own options panel, each averaged per period over the days
	/// that have a value.
	/// </summary>
	public class GroupedSeries : ViewPlugin, IReportListener {
		SeriesOptionsPanel		m_options;
		DataSeries[]			m_filters;
		System.Collections.Hashtable	m_nutrients;
		System.Collections.ArrayList m_names;

		/// <summary>
		/// The panel is created on first use, and SelectionChanged is hooked only then. Every
		/// change made in the panel therefore reloads this plugin.
		/// </summary>
		SeriesOptionsPanel Options {
			get {
				if (m_options == null) {
					m_options = new SeriesOptionsPanel();
					m_options.SelectionChanged += new EventHandler(ChangeNotifier);
				}
				return m_options;
			}
		}
		float[] m_amount;
		int[] m_count;

		DateTime m_beg_date, m_end_date;

		public GroupedSeries(string name, ChartView view) : base(name, view) {
		}

		/// <summary>
		/// Adds the day's value of each checked item that has one, and counts the day for it.
		/// </summary>
		public void Sum(DateTime date, DayEntry entry) {
			// An item's position in CheckedSeries is its index into m_amount, m_count and
			// m_filters. The checked list must match the one LoadData sized these arrays from.
			int index = 0;
			foreach(ReportItem n in Options.CheckedSeries) {
				float v = GetItemValue(n, entry);
				if ( v != ReportItem.NoValue ) {
					m_amount[index] += v;
					m_count[index]++;
				}
				index++;
			}
		}

		/// <summary>
		/// The day's value of one item in the item's unit, or NoValue when the day has none.
		/// </summary>
		private float GetItemValue(ReportItem item, DayEntry entry) {
			NutrientValues dayValues = entry.Totals.TotalValues;
			if ( item.Kind == ReportKind.Nutrient )
				return dayValues[(Nutrient)item.Value] == NutrientValues.Missing ? ReportItem.NoValue : dayValues[(Nutrient)item.Value];
			if ( item.Kind == ReportKind.Measurement ) {
				Measurement m = entry.Measurements[(MeasurementKind)item.Value];
				if ( m == null )
					return ReportItem.NoValue;
				// Converts through the two units' factors. Example: 10 in a unit of factor 2, read
				// in a unit of factor 4, gives 10 * 2 / 4 = 5.
				return m.Value * m.Unit.Factor / item.Unit.Factor;
			}
			if ( item.Kind == ReportKind.FatPercent )
				return dayValues.EnergySplit.FatPercent;
			if ( item.Kind == ReportKind.CarbohydratePercent )
				return dayValues.EnergySplit.CarbohydratePercent;
			if ( item.Kind == ReportKind.ProteinPercent )
				return dayValues.EnergySplit.ProteinPercent;
			if ( item.Kind == ReportKind.AlcoholPercent )
				return dayValues.EnergySplit.AlcoholPercent;
			return ReportItem.NoValue;
		}

		/// <summary>
		/// One series per checked item, in the order of the list.
		/// </summary>
		public override void LoadData() {
			base.LoadData();
			// Dates and averaging come from this plugin's own options panel, not from
			// view.Settings. Only the renderer is taken from the view.
			m_beg_date = Options.StartDate;
			m_end_date = Options.EndDate;
			AveragingPeriod period = Options.Averaging;
			CommonHelpers.AdjustDateRange(ref m_beg_date, ref m_end_date, period);

			PlotGroup plot = CreatePlot(null, new AxisLabelFormatter(GetLabel), view.Settings.SelectedType.Renderer);
			int count = Options.CheckedSeries.Count;
			m_filters = new DataSeries[count];
			m_amount = new float[count];
			m_count = new int[count];
			int index = 0;
			foreach(ReportItem n in Options.CheckedSeries) {
				m_filters[index] = new DataSeries(n.ToString(), SeriesColors[index % SeriesColors.Length]);
				plot.AddDataSet(m_filters[index]);
				index++;
			}

			// With nothing checked, no entries are processed.
			if (CurrentUser != null && count > 0)
				CommonHelpers.ProcessEntries(CurrentUser, m_beg_date, m_end_date, period, this);
			FinishChart(count > 0 ? m_filters[0].PointCount : 0);
		}

		public override string GetTooltip(IDataSet ds, int index) {
			return FormatTooltip(ds, index, m_beg_date, Options.Averaging);
		}

		public void ChangeNotifier(object sender, EventArgs args) {
			LoadData();
		}

		public override Control GetOptionsControl() {
			return Options;
		}

		public void LevelBreak(DateTime date, bool isNull) {
			int index = 0;
			foreach(ReportItem n in Options.CheckedSeries) {
				if ( isNull )
					m_filters[index].AddGap();
				else {
					if ( m_count[index] == 0 || m_amount[index] == 0)
						m_filters[index].AddGap();
					else
						m_filters[index].AddPoint(m_amount[index]/m_count[index]);
				}
				index++;
			}

			// The arrays are cleared after all the points are added, ready for the next period.
			for( int i = 0; i < m_amount.Length; i++ ) {
				m_amount[i] = 0;
				m_count[i] = 0;
			}
		}

		private string GetLabel(IAxis axis, double value) {
			return GetDate((int)value, m_beg_date, m_options.Averaging);
		}
	}

	/// <summary>
	/// Plots weight day by day, optionally with the weight the user's plan projects.
	/// </summary>
	public class DateSeries : ViewPlugin {
		AxisOptionsPanel		m_options;
		DataSeries		m_amt;
		DataSeries		m_goal;
		DateTime m_beg_date;

		public DateSeries(string name, ChartView view) : base(name, view) {
		}

		AxisOptionsPanel Options {
			get {
				if (m_options == null) {
					m_options = new AxisOptionsPanel();
					m_options.SelectionChanged += new EventHandler(ChangeNotifier);
				}
				return m_options;
			}
		}
		public void ChangeNotifier(object sender, EventArgs args) {
			LoadData();
		}

		public override Control GetOptionsControl() {
			return Options;
		}

		private float ToOptionsUnit(float v, MeasurementUnit u) {
			return v * u.Factor/Options.Unit.Factor;
		}

		/// <summary>
		/// Day by day over the chosen range: m_amt holds the weight measured that day, m_goal
		/// the weight the user's plan projects for it (when the option is checked), both in the
		/// unit chosen in the options.
		/// </summary>
		public override void LoadData() {
			base.LoadData();
			// The time of day is dropped so the loop steps whole days. Point i is the date
			// m_beg_date + i days, which GetLabel relies on.
			m_beg_date = Options.StartDate.Date;
			DateTime end = Options.EndDate.Date;
			MeasurementUnit unit = Options.Unit;

			PlotGroup plot = CreatePlot(unit.Name, new AxisLabelFormatter(GetLabel), view.Settings.SelectedType.Renderer);
			m_amt = new DataSeries(MeasurementKind.Weight.Name, SeriesColors[0]);
			// Weight is not measured every day: the line runs on over the days between.
			m_amt.ConnectGaps = true;
			plot.AddDataSet(m_amt);
			m_goal = null;
			if (Options.IsChecked) {
				m_goal = new DataSeries("Goal", SeriesColors[1]);
				plot.AddDataSet(m_goal);
			}

			UserProfile user = CurrentUser;
			if (user != null) {
				// The end date is included. Each day adds exactly one point or gap to each series,
				// which keeps the two series aligned by index.
				for (DateTime day = m_beg_date; day <= end; day = day.AddDays(1)) {
					DayEntry entry = user.Entries[day];
					Measurement m = (entry == null) ? null : entry.Measurements[MeasurementKind.Weight];
					if (m == null)
						m_amt.AddGap();
					else
						m_amt.AddPoint(ToOptionsUnit(m.Value, m.Unit));
					if (m_goal != null) {
						// The goal is asked for in the chosen unit, so it is not converted again.
						// A result of 0 is shown as a gap.
						double goal = user.WeightOnDate(day, unit);
						if (goal == 0)
							m_goal.AddGap();
						else
							m_goal.AddPoint(goal);
					}
				}
			}
			SeedValueAxis(plot);
			FinishChart(m_amt.PointCount);
		}

		public override string GetTooltip(IDataSet ds, int index) {
			// The index is a day offset, so GetLabel turns it into that day's date.
			return ds.Name + ", " + GetLabel(null, index) + ": " + ds.GetValue(index).ToText();
		}
		private string GetLabel(IAxis axis, double value) {
			DateTime dt = m_beg_date.AddDays((int)value);
			return String.Format("{0:d}", dt);
		}
	}
}
