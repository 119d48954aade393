/*
 * Builds an HTML table of the document's favourite foods. Each food gets one row with its name,
 * quantity and unit, plus one cell per nutrient checked in a UserFoodsPicker, in the picker's
 * order. The picker is created lazily, and its Changed event reruns LoadData, which shows the page
 * in the report view's browser. There is no date range; every food in the document is checked.
 */
using System;
using System.Collections;
using System.Text;
using Core;
using ChartDateControls;
using App.Model;

namespace Reports
{
	public class UserFoodsReport : ReportBase
	{
		private UserFoodsPicker picker;
		public UserFoodsReport(string name, ReportContainer view) : base(name, view)
		{}

		//************ Setter- and getter methods

		private UserFoodsPicker Picker
		{get {
			// The picker is created and subscribed once, on first use.
			if(this.picker == null)
			{
				this.picker = new UserFoodsPicker();
				this.picker.Changed += new EventHandler(this.OnPickerChanged);
			}
			return this.picker;
		}}
		#region Event handling
		public void OnPickerChanged(object sender, EventArgs args)
		{
			this.LoadData();
		}
		#endregion

		//************ Class methods
		public override System.Windows.Forms.Control GetOptionsControl()
		{
			return this.Picker;
		}

		public override void LoadData()
		{
			if (AppHost.CurrentDocument != null)
			{
				UserProfile user = AppHost.CurrentDocument.GetCurrentUser();
				string output = this.BuildReport(user, this.Picker.SelectedNutrients);
				this.reportView.Browser.NavigateToHtml(output);
			}
		}

		public string BuildReport(UserProfile user, IList nutrients)
		{
			StringBuilder output = new StringBuilder();
			string f_format = "{0:f" + AppHost.Config.GetInt(Setting.ReportDecimalPlaces) + "}";

			this.LoadTemplate("UserFoodsReport.html");
			string mkup = this.FormatStyle();
			// With no nutrients checked, only the no-report section is written.
			if(this.Picker.SelectedNutrients.Count == 0)
				output.Append(this.template["NOREPORT"]);
			else
			{
				output.Append(string.Format(this.template["HEADER"],
					"User Added Foods Report"));
				output.Append(this.template["TABLESTART"]);
				output.Append(this.template["HEADERSTART"]);
				foreach (Nutrient nCol in this.Picker.SelectedNutrients)
				{
					output.Append(string.Format(this.template["HEADERCOL"],
						nCol.Name + "<br>(" + nCol.Unit.Name + ")"));
				}
				output.Append(this.template["HEADEREND"]);
				foreach (Food food in AppHost.CurrentDocument.GetFoods())
				{
					// Only foods flagged IsFavorite get a row.
					if(food.IsFavorite)
					{
						output.Append(string.Format(this.template["DETAILSTART"], food.Name,
							food.Quantity + " " + food.Unit.Name));
						NutrientValues nutValues = food.Nutrients;
						int iCount = 0;
						foreach (Nutrient nCol in this.Picker.SelectedNutrients)
						{
							// A missing value for that nutrient prints as a blank
							// cell.
							if (nutValues[nCol] == NutrientValues.Missing)
								output.Append(string.Format(
									this.template["DETAILCOL"], "&nbsp;"));
							else
							{
								// Formatted with f_format; with 2 places, 12.5 prints as 12.50.
								output.Append(string.Format(
									this.template["DETAILCOL"],
									string.Format(f_format, nutValues[nCol])));
							}
							iCount++;
						}
						output.Append(this.template["DETAILEND"]);
					}
				}
				output.Append(this.template["TABLEEND"]);
			}
			return string.Format(AppHost.ReportTemplate["REPORT"], "DietOrganizer", mkup, output.ToString());
		}
	}
}
