/*
 * Builds an HTML report of how much of one chosen nutrient each food supplied over a date range. A
 * lazily created DateFoodFilter supplies the range and the nutrient, and its Changed event reruns
 * LoadData, which builds the page and shows it in the report view's browser. BuildReport merges
 * every food line in range into one row per food, sorts the rows with this class's Compare, and
 * then writes them through the loaded template's sections.
 */
using System;
using System.Collections;
using System.Text;
using Core;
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
			// The control is created on first use and subscribed once, so repeated calls return
			// the same control with a single handler.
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
			return this.Filter;
		}

		public override void LoadData()
		{
			// With no open document, nothing is built and the browser keeps its current page.
			if (AppHost.CurrentDocument != null)
			{
				UserProfile user = AppHost.CurrentDocument.GetCurrentUser();
				string output = this.BuildReport(user, this.Filter.FromDate,
					this.Filter.ToDate, this.Filter.SelectedNutrient);
				this.reportView.Browser.NavigateToHtml(output);
			}
		}

		public string BuildReport(UserProfile user, DateTime fromDate, DateTime toDate,
			Nutrient nutrient)
		{
			StringBuilder output = new StringBuilder();
			// Example: 2 decimal places gives "{0:f2}", which prints 3.14159 as 3.14.
			string f_format = "{0:f" + AppHost.Config.GetInt(Setting.ReportDecimalPlaces) + "}";

			this.LoadTemplate("FoodIntakeReport.html");
			string mkup = this.FormatStyle();

			// One row per food eaten in the range, its line values summed over every day.
			Hashtable byFood = new Hashtable();
			ArrayList rows = new ArrayList();
			foreach (DayEntry day in user.Entries)
			{
				// Only the date parts are compared, so both ends are inclusive whatever the time
				// of day.
				if (day.Date.Date < fromDate.Date || day.Date.Date > toDate.Date)
					continue;
				foreach (FoodLine line in day.FoodLines)
				{
					if (line.Food == null || line.Food == Food.Empty)
						continue;
					// The hashtable finds an existing row for a food, while rows keeps the order
					// in which foods were first seen; both hold the same FoodEntry objects.
					FoodEntry row = (FoodEntry)byFood[line.Food];
					if (row == null)
					{
						row = new FoodEntry(line.Food, new NutrientValues());
						byFood[line.Food] = row;
						rows.Add(row);
					}
					// Adds this line's values onto the food's running total.
					row.Nutrients.Add(line.Nutrients);
				}
			}

			if (nutrient == null || rows.Count == 0)
				output.Append(this.template["NOREPORT"]);
			else
			{
				output.Append(string.Format(this.template["HEADER"],
					"Food Intake Report for " + user.Name + " " +
					string.Format("{0:d}", fromDate) + " to " + string.Format("{0:d}", toDate)));
				// Rows are ordered by this report's Compare on the chosen nutrient.
				this.sortNutrient = nutrient;
				rows.Sort(this);
				output.Append(this.template["TABLESTART"]);
				output.Append(this.template["HEADERSTART"]);
				output.Append(string.Format(this.template["HEADERCOL"],
					nutrient.Name + "<br>(" + nutrient.Unit.Name + ")"));
				output.Append(this.template["HEADEREND"]);
				foreach (FoodEntry row in rows)
				{
					output.Append(string.Format(this.template["DETAILSTART"], row.FoodItem.Name));
					// A food with no value for the nutrient gets a blank cell rather than a
					// number.
					if (row.Nutrients[nutrient] == NutrientValues.Missing)
						output.Append(string.Format(this.template["DETAILCOL"], "&nbsp;"));
					else
						output.Append(string.Format(this.template["DETAILCOL"],
							string.Format(f_format, row.Nutrients[nutrient])));
					output.Append(this.template["DETAILEND"]);
				}
				output.Append(this.template["TABLEEND"]);
			}
			return string.Format(AppHost.ReportTemplate["REPORT"], "DietOrganizer", mkup, output.ToString());
		}

		/// <summary>
		/// Orders intake rows by the sort nutrient, largest first; a missing value sorts last.
		/// </summary>
		public int Compare(object x, object y)
		{
			float a = ((FoodEntry)x).Nutrients[this.sortNutrient];
			float b = ((FoodEntry)y).Nutrients[this.sortNutrient];
			// Comparing b to a reverses the usual order, so values come out descending.
			return b.CompareTo(a);
		}
	}

	/// <summary>
	/// Pairs a food with the nutrient values summed over all of its lines in the range.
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
