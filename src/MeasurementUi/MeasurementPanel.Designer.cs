using System;
using System.Drawing;
using System.Windows.Forms;

namespace MeasurementUi
{
	public
	partial class MeasurementPanel
	{
		void InitializeComponent()
		{
			this.listPanel = new Panel();
			this.measurementList = new MeasurementList();
			this.detailPanel = new Panel();
			this.detailSplitter = new Splitter();
			this.chartHost = new MeasurementChartHost();
			this.buttonPanel = new Panel();
			this.applyButton = new Button();
			this.closeButton = new Button();
			this.listPanel.SuspendLayout();
			this.detailPanel.SuspendLayout();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// listPanel
			//
			this.listPanel.Controls.Add(this.measurementList);
			this.listPanel.Dock = DockStyle.Fill;
			this.listPanel.Name = "listPanel";
			this.listPanel.TabIndex = 0;
			//
			// measurementList
			//
			this.measurementList.Dock = DockStyle.Fill;
			this.measurementList.Name = "measurementList";
			this.measurementList.TabIndex = 0;
			this.measurementList.SelectedIndexChanged += new EventHandler(this.OnListSelectedIndexChanged);
			//
			// detailSplitter
			//
			this.detailSplitter.Dock = DockStyle.Bottom;
			this.detailSplitter.Height = 4;
			this.detailSplitter.Name = "detailSplitter";
			this.detailSplitter.TabStop = false;
			//
			// detailPanel
			//
			this.detailPanel.Controls.AddRange(new Control[] {this.chartHost, this.buttonPanel});
			this.detailPanel.Dock = DockStyle.Bottom;
			this.detailPanel.Height = 200;
			this.detailPanel.Name = "detailPanel";
			this.detailPanel.TabIndex = 1;
			//
			// chartHost
			//
			this.chartHost.Dock = DockStyle.Fill;
			this.chartHost.Name = "chartHost";
			this.chartHost.TabIndex = 0;
			//
			// buttonPanel
			//
			this.buttonPanel.Controls.AddRange(new Control[] {this.applyButton, this.closeButton});
			this.buttonPanel.Dock = DockStyle.Bottom;
			this.buttonPanel.Height = 32;
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.TabIndex = 1;
			this.buttonPanel.Resize += new EventHandler(this.OnButtonPanelResize);
			//
			// applyButton
			//
			// Nothing handles Apply, so it is not shown.
			this.applyButton.Name = "applyButton";
			this.applyButton.Size = new Size(75, 23);
			this.applyButton.TabIndex = 0;
			this.applyButton.Text = "Apply";
			this.applyButton.Visible = false;
			//
			// closeButton
			//
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new Size(75, 23);
			this.closeButton.TabIndex = 1;
			this.closeButton.Text = "Close";
			this.closeButton.Click += new EventHandler(this.OnCloseClick);
			//
			// MeasurementPanel
			//
			this.Controls.AddRange(new Control[] {this.listPanel, this.detailSplitter, this.detailPanel});
			this.Name = "MeasurementPanel";
			this.Size = new Size(480, 432);
			this.buttonPanel.ResumeLayout(false);
			this.detailPanel.ResumeLayout(false);
			this.listPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		public
		MeasurementChartHost GetChartHost()
		{
			return chartHost;
		}

		/// <summary>
		/// Shows the measurements of the shown day.
		/// </summary>
		public
		void LoadItems()
		{
			measurementList.LoadItems();
		}

		/// <summary>
		/// The chart follows the selected kind.
		/// </summary>
		void OnListSelectedIndexChanged(object sender, EventArgs e)
		{
			RefreshChart();
		}

		/// <summary>
		/// The close button keeps to the right edge.
		/// </summary>
		void OnButtonPanelResize(object sender, EventArgs e)
		{
			closeButton.Location = new Point(buttonPanel.Width - closeButton.Width - 6, 4);
			applyButton.Location = new Point(closeButton.Left - applyButton.Width - 6, 4);
		}
	}
}
