/*
 * Builds an HTML table of average nutrient values per day, week or month over a date range, with
 * one column per checked item in a NutrientFilter. BuildReport sizes the totals and counts arrays,
 * then passes itself as listener to CommonHelpers.ProcessEntries. Sum adds a day's values into
 * those arrays, and LevelBreak turns them into one row of averages and clears them. The collected
 * rows are then written out, each labelled by its index from the adjusted start date. The three
 * state fields are replaced on every BuildReport.
 */
using System;
using System.Collections;
using System.Text;
using Core;
using ChartDateControls;
using App.Model;

namespace Reports
{
	public partial class NutrientSummaryReport : ReportBase, IReportListener
	{
		private NutrientFilter filter;
		/// <summary>
		/// Running sum for each selected column in the current period; the index follows the order
		/// of SelectedNutrients.
		/// </summary>
		private float[] totals;
		/// <summary>
		/// Number of days that had a value for each column, used as the divisor for its average.
		/// </summary>
		private int[] counts;
		/// <summary>
		/// One object array per period, filled by LevelBreak and read back by BuildReport in order.
		/// </summary>
		private ArrayList rows;
		public NutrientSummaryReport(string name, ReportContainer view)
			: base(name, view)
		{}

		//************ Setter- and getter methods
		private NutrientFilter Filter
		{get {
			if(this.filter == null)
			{
				this.filter = new NutrientFilter();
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
			if (AppHost.CurrentDocument != null)
			{
				UserProfile user = AppHost.CurrentDocument.GetCurrentUser();
				string output = this.BuildReport(user, this.Filter.FromDate,
					this.Filter.ToDate, this.Filter.Period, this.Filter.SelectedNutrients);
				this.reportView.Browser.NavigateToHtml(output);
			}
		}

		public string BuildReport(UserProfile user, DateTime fromDate, DateTime toDate,
			AveragingPeriod type, IList nutrients)
		{
			StringBuilder output = new StringBuilder();
			string f_format = "{0:f" + AppHost.Config.GetInt(Setting.ReportDecimalPlaces) + "}";

			this.LoadTemplate("SummaryReport.html");
			string mkup = this.FormatStyle();
			if(this.Filter.SelectedNutrients.Count == 0)
				output.Append(this.template["NOREPORT"]);
			else
			{
				// May move fromDate and toDate. The header and every row label use the adjusted
				// values.
				CommonHelpers.AdjustDateRange(ref fromDate, ref toDate, type);
				output.Append(string.Format(this.template["HEADER"],
					"Summary Report for " + user.Name + " " +
					string.Format("{0:d}", fromDate) + " to " + string.Format("{0:d}", toDate) +
					" " + ((NamedItem)type).Name));
				// Allocated before ProcessEntries runs, because Sum and LevelBreak index into
				// these arrays.
				this.totals = new float[this.Filter.SelectedNutrients.Count];
				this.counts = new int[this.Filter.SelectedNutrients.Count];
				output.Append(this.template["TABLESTART"]);
				output.Append(this.template["HEADERSTART"]);
				foreach (ReportItem nCol in this.Filter.SelectedNutrients)
				{
					output.Append(string.Format(this.template["HEADERCOL"],
						nCol.Label + "<br>(" + nCol.Unit.Name + ")"));
				}
				output.Append(this.template["HEADEREND"]);
				this.rows = new ArrayList();
				int iResult = CommonHelpers.ProcessEntries(user, fromDate, toDate, type, this);
				for(int i = 0; i < this.rows.Count; i++)
				{
					object[] arr = (object[])this.rows[i];
					output.Append(string.Format(this.template["DETAILSTART"],
						this.FormatRowLabel(i, fromDate, toDate, type)));
					int iCount = 0;
					foreach (ReportItem nCol in this.Filter.SelectedNutrients)
					{
						// A null cell, which LevelBreak stores when a period has no average,
						// prints as a blank.
						if(arr[iCount] == null)
							output.Append(string.Format(
								this.template["DETAILCOL"], "&nbsp;"));
						else
						{
							double d = (double)arr[iCount];
							output.Append(string.Format(
								this.template["DETAILCOL"],
								string.Format(f_format, d)));
						}
						iCount++;
					}
					output.Append(this.template["DETAILEND"]);
				}
				output.Append(this.template["TABLEEND"]);
			}
			return string.Format(AppHost.ReportTemplate["REPORT"], "DietOrganizer", mkup, output.ToString());
		}

		public void Sum(DateTime date, DayEntry entry)
		{
			int iCount = 0;
			foreach (ReportItem nCol in this.Filter.SelectedNutrients)
			{
				// Only a day that has a value for the item counts towards its average; the
				// items are nutrients (ReportItem.GetAll).
				float v = entry.Totals.TotalValues[(Nutrient)nCol.Value];
				if (v != NutrientValues.Missing)
				{
					totals[iCount] += v;
					counts[iCount]++;
				}
				iCount++;
			}
		}

		public void LevelBreak(DateTime date, bool isNull)
		{
			int iCount = 0;
			object[] arr = new object[this.Filter.SelectedNutrients.Count];
			foreach (ReportItem nCol in this.Filter.SelectedNutrients)
			{
				// Example: a total of 300 over a count of 3 stores 100.0. A zero count or a zero
				// total leaves the cell null, which prints blank.
				if (isNull)
					arr[iCount] = null;
				else if (counts[iCount] == 0 || totals[iCount] == 0)
					arr[iCount] = null;
				else
					arr[iCount] = (double)(totals[iCount] / counts[iCount]);
				iCount++;
			}
			rows.Add(arr);

			// clear out the totals and counts
			int i;
			// Resets the arrays so the next period's averages start from zero.
			for(i = 0; i < totals.Length; i++)
			{
				totals[i] = 0;
				counts[i] = 0;
			}
		}

		public string FormatRowLabel(int index, DateTime fromDate,
			DateTime toDate, AveragingPeriod type)
		{
			string r = "";
			DateTime tDate = DateTime.Now;
			// For index 2, Daily labels fromDate plus 2 days, Weekly labels fromDate plus 14 days,
			// and Monthly gives the name of the month two months on. Any other period gives an
			// empty label.
			if(type == AveragingPeriod.Daily)
			{
				tDate = fromDate.AddDays(index);
				r = string.Format("{0:d}", tDate);
			}
			else if(type == AveragingPeriod.Weekly)
			{
				tDate = fromDate.AddDays(index * 7);
				r = string.Format("Week starting {0:d}", tDate);
			}
			else if(type == AveragingPeriod.Monthly)
			{
				tDate = fromDate.AddMonths(index);
				r = string.Format("{0:MMMM}", tDate);
			}

			return r;
		}
	}
}
