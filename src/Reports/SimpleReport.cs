/*
 * Builds the general diet report. For each day in range, it can list the food lines, a day total
 * row and notes, followed by an average-per-day row, with the parts and nutrient columns chosen on
 * a ReportOptionsPanel. The panel is created lazily, and its Changed event reruns LoadData, which
 * builds the HTML and sends it to the report view's browser. AppendValues writes the nutrient
 * cells of every row, so all rows share one column order.
 */
using System;
using System.Collections;
using System.Text;
using Core;
using ChartDateControls;
using App.Model;

namespace Reports
{
	public class SimpleReport : ReportBase
	{
		private ReportOptionsPanel optionsPanel;
		public SimpleReport(string name, ReportContainer view) : base(name, view)
		{}

		//************ Setter- and getter methods

		private ReportOptionsPanel OptionsPanel
		{get {
				// The panel is created and subscribed once, on first use.
				if(this.optionsPanel == null)
				{
					this.optionsPanel = new ReportOptionsPanel();
					this.optionsPanel.Changed += new EventHandler(this.OnOptionsChanged);
				}
				return this.optionsPanel;
			}
		}
		#region Event handling
		public void OnOptionsChanged(object sender, EventArgs args)
		{
			this.LoadData();
		}
		#endregion

		//************ Class methods
		public override System.Windows.Forms.Control GetOptionsControl()
		{
			return this.OptionsPanel;
		}

		public override void LoadData()
		{
			if (AppHost.CurrentDocument != null)
			{
				UserProfile user = AppHost.CurrentDocument.GetCurrentUser();
				string output = this.BuildReport(user, this.OptionsPanel.FromDate, this.OptionsPanel.ToDate);
				this.reportView.Browser.NavigateToHtml(output);
			}
		}

		/// <summary>
		/// Lists the days in the range with their food lines, day totals, notes and the average
		/// day, each part shown as the options panel asks.
		/// </summary>
		public string BuildReport(UserProfile user, DateTime fromDate, DateTime toDate)
		{
			StringBuilder output = new StringBuilder();
			int places = AppHost.Config.GetInt(Setting.ReportDecimalPlaces);

			this.LoadTemplate("template.html");
			string mkup = this.FormatStyle();

			// The nutrient columns are the configured columns after Date, Name and Qty.
			ArrayList nutrients = new ArrayList();
			// With nutrient columns turned off, the list stays empty, so each row has only its
			// date, name and amount cells.
			if (this.OptionsPanel.ShowNutrients)
			{
				ColumnList columns = AppHost.Config.GetColumns(Setting.ReportColumns);
				for (int i = 3; i < columns.Count; i++)
					nutrients.Add(Nutrient.FindById(columns.GetId(i)));
			}
			ArrayList days = new ArrayList();
			foreach (DayEntry day in user.Entries)
			{
				// Only the date parts are compared, so both ends of the range are inclusive.
				if (day.Date.Date >= fromDate.Date && day.Date.Date <= toDate.Date)
					days.Add(day);
			}

			if (this.OptionsPanel.ShowHeader)
				output.Append(string.Format(this.template["HEADER"],
					"Diet Report for " + user.Name + " " +
					string.Format("{0:d}", fromDate) + " to " + string.Format("{0:d}", toDate)));
			// The header can still appear above the empty-range message.
			if (days.Count == 0)
				output.Append(this.template["NOREPORT"]);
			else
			{
				output.Append(this.template["TABLESTART"]);
				output.Append(this.template["HEADERSTART"]);
				foreach (Nutrient nCol in nutrients)
				{
					string caption = nCol.Name;
					if (this.OptionsPanel.ShowUnits)
						caption += "<br>(" + nCol.Unit.Name + ")";
					output.Append(string.Format(this.template["HEADERCOL"], caption));
				}
				output.Append(this.template["HEADEREND"]);

				NutrientValues sum = new NutrientValues();
				int foodDays = 0;
				foreach (DayEntry day in days)
				{
					// The date is written on the first row of each day only.
					string date = string.Format("{0:d}", day.Date);
					if (this.OptionsPanel.ShowDetails)
					{
						foreach (FoodLine line in day.FoodLines)
						{
							string amount = line.Quantity.ToString();
							if (this.OptionsPanel.ShowUnits)
								amount += " " + line.Unit.Name;
							output.Append(string.Format(this.template["DETAILSTART"], date,
								this.FormatText(line.Food.Name), amount));
							this.AppendValues(output, line.Nutrients, nutrients, places);
							// After a day's first food line, the date cell is blanked. If details
							// are off, the total row carries the date instead.
							date = "&nbsp;";
						}
					}
					if (this.OptionsPanel.ShowTotals)
					{
						output.Append(string.Format(this.template["DETAILSTART"], date, "Total", "&nbsp;"));
						this.AppendValues(output, day.Totals.TotalValues, nutrients, places);
					}
					// The notes row spans the three fixed columns plus one per nutrient; with four
					// nutrients, that is 7 cells.
					if (this.OptionsPanel.ShowNotes && day.Notes.Trim() != "")
						output.Append(string.Format(this.template["NOTES"], 3 + nutrients.Count, day.Notes));
					// Every day's totals go into sum, but only days with at least one food line
					// count towards the divisor.
					sum.Add(day.Totals.TotalValues);
					if (day.FoodLines.Count > 0)
						foodDays++;
				}
				if (this.OptionsPanel.ShowAverages)
				{
					// The average day is taken over the days that have food, as in the Nutrient Summary.
					NutrientValues average = new NutrientValues();
					foreach (Nutrient nCol in nutrients)
					{
						// Example: two food days summing to 3000 for a nutrient give 1500. A
						// nutrient that is missing from the sum stays missing and prints blank.
						if (sum[nCol] != NutrientValues.Missing)
							average[nCol] = sum[nCol] / foodDays;
					}
					output.Append(string.Format(this.template["DETAILSTART"], "&nbsp;", "Average per day", "&nbsp;"));
					this.AppendValues(output, average, nutrients, places);
				}
				output.Append(this.template["TABLEEND"]);
			}
			return string.Format(AppHost.ReportTemplate["REPORT"], "DietOrganizer", mkup, output.ToString());
		}

		// Writes one cell per nutrient column, then ends the row.
		private void AppendValues(StringBuilder output, NutrientValues values, IList nutrients, int places)
		{
			foreach (Nutrient nCol in nutrients)
			{
				float v = values[nCol];
				// Missing values are not rounded, so FormatValue and FormatValueUnit still
				// recognise them and print a blank. With 2 places, 1.2345 becomes 1.23.
				if (v != NutrientValues.Missing)
					v = (float)Math.Round(v, places);
				string cell;
				if (this.OptionsPanel.ShowUnits)
					cell = this.FormatValueUnit(v, nCol.Unit);
				else
					cell = this.FormatValue(v);
				output.Append(string.Format(this.template["DETAILCOL"], cell));
			}
			output.Append(this.template["DETAILEND"]);
		}
	}
}
