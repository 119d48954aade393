using System;
using System.Collections;
using System.Windows.Forms;
using ChartControls;
using App.Model;
using Charting;
using Core;

namespace ChartControls {
	public partial class ChartView : UserControl, IActionHandler {
		#region OnChart

		public bool SidebarVisible {
			get {
				return m_menuPanel.Visible;
			}
			set {
				m_menuPanel.Visible = value;
				m_splitter.Visible = value;
			}
		}

		/// <summary>
		/// Remembers the sidebar width so it can be restored next time.
		/// </summary>
		private void OnMenuPanelWidthChanged(object sender, EventArgs args) {
			AppHost.GetSettings().WriteInt( Setting.Setting50, m_menuPanel.Width );
		}

		private void OnMenuPanelVisibleChanged(object sender, EventArgs args) {
			AppHost.GetSettings().WriteBool( Setting.Setting51, m_menuPanel.Visible );
		}

		public bool OptionsVisible {
			get {
				return m_optionsPanel.Visible;
			}
			// m_show_options keeps the user's choice so RefreshOptionsControl can apply it when
			// the plugin changes.
			set {
				m_optionsPanel.Visible = value;
				m_show_options = value;
			}
		}

		private void OnOptionsPanelVisibleChanged(object sender, EventArgs args) {
			AppHost.GetSettings().WriteBool( Setting.Setting52, m_optionsPanel.Visible );
		}

		/// <summary>
		/// Gives an empty string when no chart kind is selected.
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
		/// AddNote toggles the sidebar and EditNote toggles the options panel; IsActionChecked
		/// reports the same two states. ShowTips reloads the current series and redraws.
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

		bool m_show_options = false;
		private DateRangePanel m_dateRange;

		/// <summary>
		/// The list items are ViewPlugin instances, so the selected item itself becomes the active
		/// series.
		/// </summary>
		private void OnChangeSelection(object sender, EventArgs e) {
			m_selection = (ViewPlugin)m_selectionList.SelectedItem;
			RefreshOptionsControl();
		}

		/// <summary>
		/// Swaps the selected plugin's options control into the options panel. LoadData runs before
		/// the swap, so the chart is refilled even when the control stays the same. The panel is
		/// shown only if the user last left options on (m_show_options); a plugin with no control
		/// hides it.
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
					// Layout stays suspended while the control is docked and added, so the panel
					// is not laid out again for each change.
					m_optionsPanel.SuspendLayout();
					m_options.Dock = DockStyle.Fill;
					m_optionsPanel.Controls.Add(m_options);
					m_options.BringToFront();
					m_optionsPanel.Visible = m_show_options;
					// Sizes the panel to fit the header, the options control and the top and
					// bottom dock padding, so the control is not clipped.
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
				return m_chartPanel.GetChart();
			}
		}
		public DateRangePanel Settings {
			get {
				return m_dateRange;
			}
		}
		#endregion

	}
}

namespace Charting.Series {
	public class SumSeries : ViewPlugin, IReportListener {
		protected DataSeries[] bars;
		DateTime m_beg_date, m_end_date;
		#region Filters
		NutrientValues	m_total_amt;

		public void Sum(DateTime date, DayEntry entry) {
			m_total_amt.Add(entry.GetFoodItem().GetCalorie());
		}
		#endregion
	}

	public class PercentageSeries : ViewPlugin, IReportListener {
		protected DataSeries[] bars;
		float[]				m_amount;
		float				m_total;

		DateTime m_beg_date, m_end_date;

		/// <summary>
		/// Ends one period. Each meal's share is its amount times 100 over the period total; for
		/// example 300 of 1200 gives 25. A zero total adds a gap instead of dividing by zero.
		/// Amounts and the total are then cleared for the next period.
		/// </summary>
		public void LevelBreak(DateTime date, bool isNull) {
			foreach( Meal n in AppHost.GetDatabase().GetMeals()) {
				if (isNull)
					bars[n.GetIndex()].AddGap();
				else {
					if (m_total == 0)
						bars[n.GetIndex()].AddGap();
					else
						bars[n.GetIndex()].AddPoint(m_amount[n.GetIndex()] * 100f / m_total);
				}
				m_amount[n.GetIndex()] = 0;
			}

			// Break
			m_total = 0;
		}
	}


	public class AverageSeries : ViewPlugin, IReportListener {
		#region Filters
		DataSeries[]		m_filters;	
		float[]				m_amount;
		DateTime m_beg_date, m_end_date;
		int[]				m_count;
		#endregion

		/// <summary>
		/// Adds one point per filter for the finished period, the mean amount per counted entry. It
		/// adds a gap when the period is null, nothing was counted, or the amount is zero. The
		/// totals are then cleared.
		/// </summary>
		public void LevelBreak(DateTime date, bool isNull) {
			// Break
			for( int i = 0; i < 3; i++ ) {
				if ( isNull )
					m_filters[i].AddGap();
				else {
					if ( m_count[i] == 0 || m_amount[i] == 0 )
						m_filters[i].AddGap();
					else
						m_filters[i].AddPoint(m_amount[i] / m_count[i]);
				}

				m_amount[i] = 0;
				m_count[i] = 0;
			}
		}
	}

	public class GroupedSeries : ViewPlugin, IReportListener {
		SeriesOptionsPanel		m_options;
		DataSeries[]			m_filters;
		System.Collections.Hashtable	m_nutrients;
		System.Collections.ArrayList m_names;

		/// <summary>
		/// The options panel is built once, on first use; any change in its selection reloads the
		/// data.
		/// </summary>
		SeriesOptionsPanel Options {
			get {
				if (m_options == null) {
					m_options = new SeriesOptionsPanel();
					m_options.SelectionChanged += new EventHandler(Axis);
				}
				return m_options;
			}
		}
		float[] m_amount;
		int[] m_count;

		DateTime m_beg_date, m_end_date;

		public void Axis(object sender, EventArgs args) {
			LoadData();
		}

		public override Control GetOptionsControl() {
			return Options;
		}

		/// <summary>
		/// Point index follows the order of the checked series, so m_filters, m_amount and m_count
		/// must be laid out in that same order. All totals are cleared, including ones for
		/// unchecked series.
		/// </summary>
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

			for( int i = 0; i < m_amount.Length; i++ ) {
				m_amount[i] = 0;
				m_count[i] = 0;
			}
		}

		private string GetLabel(IAxis axis, double value) {
			return GetDate((int)value, m_beg_date, m_options.InitializeLayout);
		}
	}

	public class DateSeries : ViewPlugin {
		AxisOptionsPanel		m_options;
		DataSeries		m_amt;
		DataSeries		m_total;
		DateTime m_beg_date;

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

		/// <summary>
		/// Scales v from unit u to the unit chosen in the options; for example 2 in a unit with
		/// factor 4 shown in a unit with factor 1 gives 8.
		/// </summary>
		private float CalcCalorie(float v, MeasurementUnit u) {
			return v * u.GetFactor()/Options.InitializeComponent.GetFactor();
		}
		/// <summary>
		/// The axis value counts days from m_beg_date, shown in the short date format.
		/// </summary>
		private string GetLabel(IAxis axis, double value) {
			int g = (int)value;
			DateTime dt = m_beg_date.AddDays(g);
			string str = String.Format("{0:d}", dt);
			return str;
		}
	}
}
