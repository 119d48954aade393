/*
 * Lays out a food list, a DetailPane with search and day tabs, and a nutrition chart in one user
 * control, separated by two splitters. FinishSetup sizes the detail splitter from the chart and
 * panel headers and hands the list host's binder to the detail pane. It then registers the panel
 * in AppHost.Views, restores sizes and visibility from the config and only then attaches the
 * handlers that save later changes. PreviousView toggles the list pane and LastView toggles the
 * detail area, and the checked state mirrors the same visibility. RefreshAll reloads the day tab
 * and redraws the chart.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace FoodUi
{
	public
	partial class FoodPanel: UserControl, Core.IActionHandler, Controls.IStatusBarProvider
	{
		Panel listPanel;
		DetailPane detailPane;
		FoodListHost listHost;
		Panel contentPanel;
		Splitter listSplitter;
		Splitter detailSplitter;
		Panel detailPanel;
		NutritionChart chart;

		// Required designer variable.
		private System.ComponentModel.Container components = null;

		public
		FoodPanel()
		{
			this.InitializeComponent();
			FinishSetup();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		// Tie up some loose ends
		void FinishSetup()
		{
			// With a chart header 20 pixels high and a header panel of 30, the detail area cannot
			// shrink below 50 and starts at 50.
			detailSplitter.MinSize = chart.GetHeaderHeight()+headerPanel.Height;
			detailSplitter.SplitPosition = detailSplitter.MinSize;
			// DetailPane gives this binder to both its search panel and its day panel, so both
			// tabs act on the list host's grid.
			detailPane.DataSource = listHost.Binder;

			// Unlike ExercisePanel, this panel subscribes to no measurement event.
			App.Model.AppHost.Views.Add(this);

			listHost.BackColor = SystemColors.Window;
			listPanel.Width = App.Model.AppHost.Config.GetInt(App.Model.Setting.FoodListWidth);
			ListPaneVisible = App.Model.AppHost.Config.GetBool(App.Model.Setting.FoodListVisible);
			// -1 in FoodDetailHeight means no height has been saved, so the designer height is kept.
			if (App.Model.AppHost.Config.GetInt(App.Model.Setting.FoodDetailHeight) != -1) detailPanel.Height = App.Model.AppHost.Config.GetInt(App.Model.Setting.FoodDetailHeight);
			DetailPaneVisible = App.Model.AppHost.Config.GetBool(App.Model.Setting.FoodDetailVisible);
			
			// These handlers are attached after the saved values have been applied, so restoring
			// them does not write them back.
			listPanel.SizeChanged += new EventHandler(OnListPanelSizeChanged);
			listPanel.VisibleChanged += new EventHandler(OnListPanelVisibleChanged);
			detailPanel.SizeChanged += new EventHandler(OnDetailPanelSizeChanged);
			detailPanel.VisibleChanged +=new EventHandler(OnDetailPanelVisibleChanged);
		}

		// Control property accessors
		void OnListPaneClosed(object sender, EventArgs e)
		{
			ListPaneVisible = false;
		}
		void OnDetailPaneClosed(object sender, EventArgs e)
		{
			DetailPaneVisible = false;
		}
		public bool ListPaneVisible
		{
			get 
			{
				return listPanel.Visible;
			}
			set
			{
				// The splitter follows the pane, so no splitter is left next to a hidden list.
				listPanel.Visible = value;
				listSplitter.Visible = value;
			}
		}

		public bool DetailPaneVisible
		{
			get 
			{
				return detailPanel.Visible;
			}
			set
			{
				detailPanel.Visible = value;
				detailSplitter.Visible = value;
			}
		}

		public FoodListBinder Binder
		{
			get 
			{
				return listHost.Binder;
			}
		}
		
		public
		void DoAction(object sender, Core.ActionId id, object tag)
		{
			// PreviousView flips the list pane and LastView flips the detail area; any other id
			// does nothing.
			switch (id)
			{
				case Core.ActionId.PreviousView:
					ListPaneVisible = !ListPaneVisible;
					break;
				case Core.ActionId.LastView:
					DetailPaneVisible = !DetailPaneVisible;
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
			// Reports the visibility that DoAction toggles for the same id; other ids are
			// unchecked.
			switch (id)
			{
				case Core.ActionId.PreviousView:
					return ListPaneVisible;
				case Core.ActionId.LastView:
					return DetailPaneVisible;
			}
			return false;
		}
		
		public
		void RefreshAll()
		{
			// The Day tab is reloaded through DetailPane.ReloadActions before the chart is
			// updated.
			detailPane.ReloadActions();
			chart.UpdateChart();
		}
		
		void OnListPanelSizeChanged(object sender, EventArgs args)
		{
			// Each handler saves the new value to the config as soon as the control changes.
			App.Model.AppHost.Config.SetInt(App.Model.Setting.FoodListWidth, listPanel.Width);
		}
		void OnListPanelVisibleChanged(object sender, EventArgs args)
		{
			App.Model.AppHost.Config.SetBool(App.Model.Setting.FoodListVisible, listPanel.Visible);
		}
		void OnDetailPanelSizeChanged(object sender, EventArgs args)
		{
			App.Model.AppHost.Config.SetInt(App.Model.Setting.FoodDetailHeight, detailPanel.Height);
		}
		void OnDetailPanelVisibleChanged(object sender, EventArgs args)
		{
			App.Model.AppHost.Config.SetBool(App.Model.Setting.FoodDetailVisible, detailPanel.Visible);
		}
	}
}
