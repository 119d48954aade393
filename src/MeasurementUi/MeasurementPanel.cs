/*
 * Shows a list of measurements above a chart panel, with a splitter between them. FinishSetup
 * links the chart host back to this panel, restores the chart panel's height and visibility from
 * the config, and then attaches the handlers that save later changes. The LastView action and the
 * close button hide or toggle the chart panel and its splitter. RefreshChart forwards to the chart
 * host.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MeasurementUi
{
	public
	partial class MeasurementPanel: UserControl, Core.IActionHandler
	{
		Panel listPanel;
		MeasurementList measurementList;
		Panel detailPanel;
		Splitter detailSplitter;
		MeasurementChartHost chartHost;
		Panel buttonPanel;
		Button applyButton;
		Button closeButton;
		
		IContainer components;

		public
		MeasurementPanel()
		{
			components = null;
			
			this.InitializeComponent();
			FinishSetup();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null)
					components.Dispose();
					
			base.Dispose(disposing);
		}

		void FinishSetup()
		{
			measurementList.BackColor = SystemColors.Window;
			// The chart host returns this panel as its Owner.
			chartHost.SetOwner(this);
			
			// The saved height is applied as stored, without the -1 check used for the food and
			// exercise detail heights.
			detailPanel.Height = App.Model.AppHost.Config.GetInt(App.Model.Setting.MeasurementDetailHeight);
			DetailPanelVisible = App.Model.AppHost.Config.GetBool(App.Model.Setting.MeasurementDetailVisible);
			// These handlers are attached after the restore, so restoring the values does not
			// write them back.
			detailPanel.SizeChanged += new EventHandler(OnDetailPanelSizeChanged);
			detailPanel.VisibleChanged += new EventHandler(OnDetailPanelVisibleChanged);
		}
		
		public
		MeasurementItem SelectedItem
		{
			get
			{
				return measurementList.SelectedItem;
			}
		}
		
		public
		bool DetailPanelVisible
		{
			get
			{
				return detailPanel.Visible;
			}
			set
			{
				// The splitter is shown and hidden together with the chart panel.
				detailPanel.Visible = value;
				detailSplitter.Visible = value;
			}
		}

    #region Core.IActionHandler Members

		public
		void DoAction(object sender, Core.ActionId id, object tag)
		{
			switch (id)
			{
				// LastView is the only action handled; it flips the chart panel.
				case Core.ActionId.LastView:
					DetailPanelVisible = !DetailPanelVisible;
					break;
			}
		}

		public
		bool IsActionEnabled(object sender, Core.ActionId id, object tag)
		{
			return true;
		}

		public
		bool IsActionChecked(object sender, Core.ActionId id, object tag)
		{
			switch (id)
			{
				case Core.ActionId.LastView:
					return DetailPanelVisible;
			}
			return false;
		}
		
		public
		void RefreshChart()
		{
			chartHost.UpdateChart();
		}

		void OnCloseClick(object sender, EventArgs e)
		{
			// Hiding the panel here also saves the hidden state through
			// OnDetailPanelVisibleChanged.
			DetailPanelVisible = false;
		}

		void OnDetailPanelSizeChanged(object sender, EventArgs args)
		{
			App.Model.AppHost.Config.SetInt(App.Model.Setting.MeasurementDetailHeight, detailPanel.Height);
		}
		void OnDetailPanelVisibleChanged(object sender, EventArgs args)
		{
			App.Model.AppHost.Config.SetBool(App.Model.Setting.MeasurementDetailVisible, detailPanel.Visible);
		}
    #endregion
	}
}
