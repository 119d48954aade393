using System;
using System.Windows.Forms;
using App.Model;
using Charting.Series;

namespace ChartControls {
	public partial class ChartView {
		private Widgets.ChartControl m_chartPanel;
		private Widgets.ClosableBar m_headerPanel;

		private void InitializeComponent() {
			this.m_menuPanel = new System.Windows.Forms.Panel();
			this.m_selectionList = new System.Windows.Forms.ListBox();
			this.m_dateRange = new ChartControls.DateRangePanel();
			this.m_splitter = new System.Windows.Forms.Splitter();
			this.m_mainPanel = new System.Windows.Forms.Panel();
			this.m_optionsPanel = new System.Windows.Forms.Panel();
			this.m_headerPanel = new Widgets.ClosableBar();
			this.m_scrollPanel = new System.Windows.Forms.Panel();
			this.m_chartPanel = new Widgets.ChartControl();
			this.m_menuPanel.SuspendLayout();
			this.m_mainPanel.SuspendLayout();
			this.m_optionsPanel.SuspendLayout();
			this.m_scrollPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// m_selectionList
			//
			this.m_selectionList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_selectionList.IntegralHeight = false;
			this.m_selectionList.Name = "m_selectionList";
			this.m_selectionList.TabIndex = 0;
			//
			// m_dateRange
			//
			this.m_dateRange.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_dateRange.Name = "m_dateRange";
			this.m_dateRange.TabIndex = 1;
			//
			// m_menuPanel
			//
			this.m_menuPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.m_selectionList,
				this.m_dateRange});
			this.m_menuPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_menuPanel.DockPadding.All = 2;
			this.m_menuPanel.Name = "m_menuPanel";
			this.m_menuPanel.Size = new System.Drawing.Size(232, 400);
			this.m_menuPanel.TabIndex = 0;
			//
			// m_splitter
			//
			this.m_splitter.Location = new System.Drawing.Point(232, 0);
			this.m_splitter.Name = "m_splitter";
			this.m_splitter.Size = new System.Drawing.Size(3, 400);
			this.m_splitter.TabIndex = 1;
			this.m_splitter.TabStop = false;
			//
			// m_headerPanel
			//
			this.m_headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_headerPanel.Name = "m_headerPanel";
			this.m_headerPanel.Text = "Options";
			this.m_headerPanel.TabIndex = 0;
			//
			// m_optionsPanel
			//
			this.m_optionsPanel.Controls.Add(this.m_headerPanel);
			this.m_optionsPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_optionsPanel.DockPadding.All = 2;
			this.m_optionsPanel.Name = "m_optionsPanel";
			this.m_optionsPanel.Size = new System.Drawing.Size(400, 130);
			this.m_optionsPanel.TabIndex = 0;
			this.m_optionsPanel.Visible = false;
			//
			// m_chartPanel
			//
			this.m_chartPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_chartPanel.Name = "m_chartPanel";
			this.m_chartPanel.TabIndex = 0;
			//
			// m_scrollPanel
			//
			this.m_scrollPanel.AutoScroll = true;
			this.m_scrollPanel.Controls.Add(this.m_chartPanel);
			this.m_scrollPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_scrollPanel.Name = "m_scrollPanel";
			this.m_scrollPanel.TabIndex = 1;
			//
			// m_mainPanel
			//
			this.m_mainPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.m_scrollPanel,
				this.m_optionsPanel});
			this.m_mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_mainPanel.Name = "m_mainPanel";
			this.m_mainPanel.TabIndex = 2;
			//
			// ChartView
			//
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.m_mainPanel,
				this.m_splitter,
				this.m_menuPanel});
			this.Name = "ChartView";
			this.Size = new System.Drawing.Size(640, 400);
			this.m_menuPanel.ResumeLayout(false);
			this.m_mainPanel.ResumeLayout(false);
			this.m_optionsPanel.ResumeLayout(false);
			this.m_scrollPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Fills the plugin list, restores the saved layout, and only then attaches the handlers,
		/// so restoring does not write the settings back; selecting the first plugin last loads
		/// its chart.
		/// </summary>
		private void MyInitializeComponent() {
			m_chartPanel.TooltipFormatter = new Widgets.LabelFormatter(GetTooltip);
			m_chartPanel.ShowTooltips = true;

			m_selectionList.Items.Add(new SumSeries("Calories by Source", this));
			m_selectionList.Items.Add(new PercentageSeries("Calories by Meal", this));
			m_selectionList.Items.Add(new AverageSeries("Energy Split", this));
			m_selectionList.Items.Add(new GroupedSeries("Nutrients", this));
			m_selectionList.Items.Add(new DateSeries("Weight", this));
			m_selectionList.Items.Add(new SeriesSnapshot("Body Measurements", this));

			if (AppHost.Config.GetInt(Setting.ChartSidebarWidth) > 0)
				m_menuPanel.Width = AppHost.Config.GetInt(Setting.ChartSidebarWidth);
			SidebarVisible = AppHost.Config.GetBool(Setting.ChartSidebarVisible);
			// Only the user's choice is restored; RefreshOptionsControl shows the panel for a plugin
			// that has options.
			m_show_options = AppHost.Config.GetBool(Setting.ChartOptionsVisible);

			m_selectionList.SelectedIndexChanged += new EventHandler(OnChangeSelection);
			m_menuPanel.SizeChanged += new EventHandler(OnMenuPanelWidthChanged);
			m_menuPanel.VisibleChanged += new EventHandler(OnMenuPanelVisibleChanged);
			m_optionsPanel.VisibleChanged += new EventHandler(OnOptionsPanelVisibleChanged);
			m_dateRange.SelectionChanged += new EventHandler(OnRefresh);
			m_headerPanel.CloseClick += new EventHandler(OnToggleOptions);

			m_selectionList.SelectedIndex = 0;
		}
	}
}
