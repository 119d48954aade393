using System;
using System.Drawing;
using System.Windows.Forms;

namespace FoodUi
{
	public partial class FoodPanel
	{
		Widgets.ClosableBar listHeader;
		Widgets.ClosableBar headerPanel;

		/// <summary>
		/// The list pane on the left holds the search and day panels; the rest holds the day's
		/// lines above the detail panel with the nutrition chart. Both panes have a closable header.
		/// </summary>
		private void InitializeComponent()
		{
			this.listPanel = new Panel();
			this.listHeader = new Widgets.ClosableBar();
			this.detailPane = new DetailPane();
			this.listSplitter = new Splitter();
			this.contentPanel = new Panel();
			this.listHost = new FoodListHost();
			this.detailSplitter = new Splitter();
			this.detailPanel = new Panel();
			this.headerPanel = new Widgets.ClosableBar();
			this.chart = new NutritionChart();
			this.listPanel.SuspendLayout();
			this.contentPanel.SuspendLayout();
			this.detailPanel.SuspendLayout();
			this.SuspendLayout();

			this.listHeader.Dock = DockStyle.Top;
			this.listHeader.Text = "Add Foods";
			this.listHeader.Name = "listHeader";
			this.listHeader.CloseClick += new EventHandler(this.OnListPaneClosed);

			this.detailPane.Dock = DockStyle.Fill;
			this.detailPane.Name = "detailPane";

			this.listPanel.Controls.Add(this.detailPane);
			this.listPanel.Controls.Add(this.listHeader);
			this.listPanel.Dock = DockStyle.Left;
			this.listPanel.Width = 260;
			this.listPanel.Name = "listPanel";

			this.listSplitter.Dock = DockStyle.Left;
			this.listSplitter.Width = 4;
			this.listSplitter.MinSize = 120;
			this.listSplitter.Name = "listSplitter";

			this.listHost.Dock = DockStyle.Fill;
			this.listHost.Name = "listHost";

			this.headerPanel.Dock = DockStyle.Top;
			this.headerPanel.Text = "Nutrition";
			this.headerPanel.Name = "headerPanel";
			this.headerPanel.CloseClick += new EventHandler(this.OnDetailPaneClosed);

			this.chart.Dock = DockStyle.Fill;
			this.chart.Name = "chart";

			this.detailPanel.Controls.Add(this.chart);
			this.detailPanel.Controls.Add(this.headerPanel);
			this.detailPanel.Dock = DockStyle.Bottom;
			this.detailPanel.Height = 200;
			this.detailPanel.Name = "detailPanel";

			this.detailSplitter.Dock = DockStyle.Bottom;
			this.detailSplitter.Height = 4;
			this.detailSplitter.Name = "detailSplitter";

			this.contentPanel.Controls.Add(this.listHost);
			this.contentPanel.Controls.Add(this.detailSplitter);
			this.contentPanel.Controls.Add(this.detailPanel);
			this.contentPanel.Dock = DockStyle.Fill;
			this.contentPanel.Name = "contentPanel";

			this.Controls.Add(this.contentPanel);
			this.Controls.Add(this.listSplitter);
			this.Controls.Add(this.listPanel);
			this.Name = "FoodPanel";
			this.Size = new Size(640, 480);
			this.detailPanel.ResumeLayout(false);
			this.contentPanel.ResumeLayout(false);
			this.listPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		public FoodListHost GetListHost()
		{
			return listHost;
		}

		/// <summary>
		/// The food or line picked in the search or day panel while that panel has the focus.
		/// </summary>
		public object GetStatusBarObject()
		{
			if (Visible && detailPane.ContainsFocus)
				return detailPane.GetStatusBarObject();
			return null;
		}
	}
}
