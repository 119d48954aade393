/*
 * Lays out an exercise list, a detail pane and a day log in one user control, with one splitter
 * beside the list and one above the detail area. FinishSetup does the setup in order: it links the
 * detail pane to the list's line view, registers the panel in AppHost.Views and restores the pane
 * width, height and visibility from the config. Only after that does it attach the handlers that
 * write each later size or visibility change back. The FirstView and LastView actions toggle the
 * list and the detail area, and IsActionChecked reports the same visibility. Weight changes and
 * RefreshAll both go through UpdateWeight.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace App.Views2
{
	public
	partial class ExercisePanel: UserControl, Core.IActionHandler, Controls.IStatusBarProvider
	{
		Panel listPanel;
		ExerciseDetailPane detailPane;
		ExerciseListHost listHost;
		Panel contentPanel;
		Splitter listSplitter;
		Splitter detailSplitter;
		Panel detailPanel;
		Label titleLabel;
		DayLogControl dayLog;
		
		
		/// <summary>
		/// Dispose disposes this container only when it is not null.
		/// </summary>
		System.ComponentModel.Container components = null;
		
		public
		ExercisePanel()
		{
			this.InitializeComponent();
			FinishSetup();
		}
		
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
			// The splitter cannot shrink the detail area below the day log's chart header plus the
			// pane's header. The split starts at exactly that minimum.
			detailSplitter.MinSize = dayLog.GetHeaderHeight()+headerPanel.Height;
			detailSplitter.SplitPosition = detailSplitter.MinSize;
			// The detail pane and the list host share one ExerciseLineView, so both work on the
			// same lines.
			detailPane.LineView = listHost.LineView;

			App.Model.AppHost.Views.Add(this);
			App.Model.AppHost.MeasurementChanged += new App.Model.MeasurementChangedHandler(OnMeasurementChanged);

			listHost.BackColor = SystemColors.Window;
			// The saved width is applied without the -1 check that the detail height gets below.
			listPanel.Width = App.Model.AppHost.Config.GetInt(App.Model.Setting.ExerciseListWidth);
			ListPaneVisible = App.Model.AppHost.Config.GetBool(App.Model.Setting.ExerciseListVisible);
			// -1 in ExerciseDetailHeight means no height has been saved, so the designer height is kept.
			if (App.Model.AppHost.Config.GetInt(App.Model.Setting.ExerciseDetailHeight) != -1) detailPanel.Height = App.Model.AppHost.Config.GetInt(App.Model.Setting.ExerciseDetailHeight);
			DetailPaneVisible = App.Model.AppHost.Config.GetBool(App.Model.Setting.ExerciseDetailVisible);
			
			// These handlers are attached only after the saved values have been applied, so
			// restoring them does not write them straight back to the config.
			listPanel.SizeChanged += new EventHandler(OnListPanelSizeChanged);
			listPanel.VisibleChanged += new EventHandler(OnListPanelVisibleChanged);
			detailPanel.SizeChanged += new EventHandler(OnDetailPanelSizeChanged);
			detailPanel.VisibleChanged +=new EventHandler(OnDetailPanelVisibleChanged);
		}
		
		
		void OnMeasurementChanged(App.Model.UserProfile user, App.Model.DayEntry entry, App.Model.MeasurementKind measurement)
		{
			// Only weight changes lead to an update; every other measurement kind is ignored.
			if (measurement == App.Model.MeasurementKind.Weight)
				UpdateWeight();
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
        // Showing or hiding the list also shows or hides its splitter, so no splitter is left
        // beside an empty area.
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


		public ExerciseLineView LineView
		{
			get 
			{
				return listHost.LineView;
			}
		}
    #region Core.IActionHandler Members

    public void DoAction(object sender, Core.ActionId id, object tag)
    {
      // Each call flips one pane: FirstView flips the list and LastView flips the detail area. Any
      // other id does nothing.
      switch (id)
      {
        case Core.ActionId.FirstView:
      ListPaneVisible = !ListPaneVisible;
          break;
        case Core.ActionId.LastView:
		    DetailPaneVisible = !DetailPaneVisible;
          break;

      }
    }

    public bool IsActionEnabled(object sender, Core.ActionId id, object tag)
    {
      // Every id is reported as enabled, including ids that DoAction does not handle.
      return true;
    }

    public bool IsActionChecked(object sender, Core.ActionId id, object tag)
    {
      // Returns the visibility of the pane that DoAction toggles for the same id, so a check mark
      // matches the pane; other ids are unchecked.
      switch (id)
      {
        case Core.ActionId.FirstView:
          return ListPaneVisible;
        case Core.ActionId.LastView:
	      	return DetailPaneVisible;
      }
      return false;
    }

    #endregion
			
		public	
		void RefreshAll()
		{
			// The weight is updated first, then the detail pane is reset, then the day log reloads
			// its data.
			UpdateWeight();
			detailPane.Reset();
			dayLog.RefreshData();
		}
		
		void OnListPanelSizeChanged(object sender, EventArgs args)
		{
			// Each of these handlers saves the new value as soon as the control changes, so the
			// config holds the last size and visibility.
			App.Model.AppHost.Config.SetInt(App.Model.Setting.ExerciseListWidth, listPanel.Width);
		}
		void OnListPanelVisibleChanged(object sender, EventArgs args)
		{
			App.Model.AppHost.Config.SetBool(App.Model.Setting.ExerciseListVisible, listPanel.Visible);
		}
		void OnDetailPanelSizeChanged(object sender, EventArgs args)
		{
			App.Model.AppHost.Config.SetInt(App.Model.Setting.ExerciseDetailHeight, detailPanel.Height);
		}
		void OnDetailPanelVisibleChanged(object sender, EventArgs args)
		{
			App.Model.AppHost.Config.SetBool(App.Model.Setting.ExerciseDetailVisible, detailPanel.Visible);
		}
	}
}
