/*
 * Draws a chart of four series for fat, carbohydrate, protein and alcohol next to a gauge, with
 * the split between the two set by a splitter. FormatLabel names the points 0, 1 and 2 as Goal,
 * Today and Food. OnSelectionChanged reads the status bar object, takes its Food directly or from
 * a FoodLine, and writes that food's energy split into point 2 of each series. OnMainPanelResize
 * sizes the gauge side whenever the main panel is resized.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FoodUi
{
	public
	partial class NutritionChart: UserControl
	{
		Controls.Gauge gauge;
		Controls.ChartHeader header;
		Panel chartPanel;
		Charting.DataSeries fatSeries;
		Charting.DataSeries carbohydrateSeries;
		Charting.DataSeries proteinSeries;
		Charting.DataSeries alcoholSeries;
		
		App.Model.Food currentFood;
		Panel mainPanel;
		Splitter splitter;

		// Required designer variable.
		private System.ComponentModel.Container components = null;

		public NutritionChart()
		{
			this.InitializeComponent();
			FinishSetup();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		public
		void OnUserChanged(App.Model.UserProfile user)
		{
			// Redraws only for the current document's user.
			if (user == App.Model.AppHost.CurrentDocument.GetCurrentUser())
				UpdateChart();
		}

		void OnSelectionChanged(object sender, EventArgs args)
		{
			App.Model.Food f = null;
			
			// Any object that is neither a Food nor a FoodLine counts as no food.
			object o = App.Model.AppHost.GetStatusBar();
			if (o is App.Model.Food)
				f = (App.Model.Food) o;
			else if (o is App.Model.FoodLine)
				f = ((App.Model.FoodLine) o).Food;
			// Only a change of food redraws. Point 2 of each series gets the food's percentages,
			// or 0 in all four when there is no food.
			if (f != currentFood)
			{
				if (f == null)
				{
					fatSeries.SetPointValue(2, 0);
					carbohydrateSeries.SetPointValue(2, 0);
					proteinSeries.SetPointValue(2, 0);
					alcoholSeries.SetPointValue(2, 0);
				}
				else
				{
					App.Model.EnergySplit i = f.Nutrients.EnergySplit;
					
					fatSeries.SetPointValue(2, i.FatPercent);
					carbohydrateSeries.SetPointValue(2, i.CarbohydratePercent);
					proteinSeries.SetPointValue(2, i.ProteinPercent);
					alcoholSeries.SetPointValue(2, i.AlcoholPercent);
				}
				chartPanel.Invalidate();
				currentFood = f;
			}
		}
		
		string FormatLabel(Charting.IAxis axis, double value)
		{
			// The value is cut to an int, so 1.7 becomes 1 and gives "Today"; anything outside 0
			// to 2 gets an empty label.
			int i = (int) value;
			switch (i)
			{
			case 0:
				return "Goal";
			case 1:
				return "Today";
			case 2:
				return "Food";
			default:
				return "";
			}
		}

		public
		int GetHeaderHeight()
		{
			return header.GetHeaderBounds().Height;
		}
		
		
		void OnMainPanelResize(object sender, EventArgs e)
		{
			// The gauge gets its preferred width but leaves at least 150 pixels; for example, a
			// width of 400 with a preferred 300 gives 250, and a width of 160 gives 10, raised to
			// the floor of 25.
			int p = gauge.PreferredWidth;
			if (mainPanel.Width-p<150)
				p = mainPanel.Width-150;
			splitter.SplitPosition = Math.Max(25, p);
		}
	}
}
