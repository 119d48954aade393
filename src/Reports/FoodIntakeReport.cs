using System;
using System.Collections;
using ChartDateControls;
using App.Model;

namespace Reports
{
	public partial class FoodIntakeReport : ReportBase, IComparer
	{
		private DateFoodFilter filter;
		private Nutrient sortNutrient;
		public FoodIntakeReport(string name, ReportContainer view)
			: base(name, view)
		{}
		//************ Setter- and getter methods
		private DateFoodFilter Filter
		{get {
			// Created lazily so the filter and its Changed subscription exist only once per
			// report.
			if (this.filter == null)
			{
				this.filter = new DateFoodFilter();
				this.filter.Changed += new EventHandler(this.OnFilterChanged);
			}
			return this.filter;
		}}
		#region Event handling
		public void OnFilterChanged(object sender, EventArgs args)
		{
			this.LoadData();
		}
		#endregion

		//************ Class methods
		public override System.Windows.Forms.Control GetOptionsControl()
		{
			System.Windows.Forms.Control ret = this.Filter;
			return ret;
		}

		public override void LoadData()
		{
			// Without an open document there is no current user, so the view is left unchanged.
			if (AppHost.GetDocument() != null)
			{
				UserProfile user = AppHost.GetDocument().GetCurrentUser();
				string output = this.BuildReport(user, this.Filter.FromDate,
					this.Filter.ToDate, this.Filter.SelectedNutrient);
				this.reportView.GetView().ShowHtml(output);
			}
		}
	}

	/// <summary>
	/// Pairs a food with its nutrient values for one intake row.
	/// </summary>
	internal class FoodEntry
	{
		public Food FoodItem;
		public NutrientValues Nutrients;
		public FoodEntry(Food food, NutrientValues nutrientValues)
		{
			this.FoodItem = food;
			this.Nutrients = nutrientValues;
		}
	}
}
