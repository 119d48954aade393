/*
 * Keeps a validated date range in sync with two date pickers and derives the first day of its week
 * and of its month for grid views. SetRange orders the two ends, writes the pickers while the
 * change handlers are muted, then computes both grid starts. The change handlers feed user edits
 * back through SetRange. Three AppHost notifications re-apply the current range through
 * SelectPeriod.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Globalization;

using App.Model;

namespace Widgets
{
	public partial class DateRangePicker : UserControl
	{
		protected CultureInfo Culture;
		protected DateTimeFormatInfo DateFormat;
		private DateTime currFromDate; // Start date of selected period.
		private DateTime currFirstWeekGridDate; // First day of the week containing the start date.
		private DateTime currFirstMonthGridDate; // First day of the month containing the start date.
		private DateTime currToDate; // End date of selected period.
      private bool ignoreDateChanges;
      private DateRange currRange;
		private System.ComponentModel.Container components = null;

		public DateRangePicker()
		{
			components = null;
			InitializeComponent();

         // Set culture and register for refresh notifications.
         Culture = CultureInfo.CurrentCulture;
         DateFormat = Culture.DateTimeFormat;

         AppHost.Cleared += new App.Model.RefreshHandler(RefreshSelection);
         AppHost.ViewHiding += new App.Model.RefreshHandler(RefreshSelection);
         AppHost.Reloaded += new App.Model.RefreshHandler(RefreshSelection);

		}

		protected override void Dispose( bool disposing )
		{
			if( disposing ) {
				if( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void RefreshSelection()
		{
			SelectPeriod(currRange);
		}


		public void SetRange(DateTime fromDate, DateTime toDate)
		{
         // While this flag is set, OnFromDateChanged and OnToDateChanged return at once, so
         // writing the pickers below does not re-enter the range logic.
         ignoreDateChanges = true;  // While we update the controls...
			// Only the date parts are compared; reversed input is swapped, so the start never
			// falls after the end.
			if (fromDate.Date <= toDate.Date) {
				currFromDate = fromDate;
				currToDate = toDate;
			}
			else {
				currFromDate = toDate;
				currToDate = fromDate;
			}

			dateTimePickerCurrFrom.Value = currFromDate;
			dateTimePickerCurrTo.Value = currToDate;

			currFirstWeekGridDate = currFromDate;
			// Steps back one day at a time to the culture's first weekday, at most six steps. For
			// example, a Wednesday start with Monday as first weekday moves back two days.
			while (currFirstWeekGridDate.DayOfWeek != DateFormat.FirstDayOfWeek) {
				currFirstWeekGridDate = currFirstWeekGridDate.AddDays(-1);
			}

         // Day 17 moves back 16 days to day 1; the time of day is kept.
         currFirstMonthGridDate = currFromDate.AddDays(-(currFromDate.Day - 1));
         ignoreDateChanges = false;
		}

		private void OnFromDateChanged(object sender, System.EventArgs e)
		{
			if (!ignoreDateChanges) {
				if (dateTimePickerCurrFrom.Value.Date > dateTimePickerCurrTo.Value.Date) {
					dateTimePickerCurrTo.Value = dateTimePickerCurrFrom.Value;
				}

				// In single-date mode both ends follow the start date.
				if (currRange == DateRange.SelectDate) {
					SetRange(dateTimePickerCurrFrom.Value, dateTimePickerCurrFrom.Value);
				}
				else {
					SetRange(dateTimePickerCurrFrom.Value, dateTimePickerCurrTo.Value);
				}

			}
		}

		private void OnToDateChanged(object sender, System.EventArgs e)
		{
			if (!ignoreDateChanges) {
				// A to-date before the start drags the start back with it.
				if (dateTimePickerCurrFrom.Value.Date > dateTimePickerCurrTo.Value.Date) {
					dateTimePickerCurrFrom.Value = dateTimePickerCurrTo.Value;
				}

				SetRange(dateTimePickerCurrFrom.Value, dateTimePickerCurrTo.Value);

			}
		}

		// --- Properties

		public DateTime SelectionStart
		{
         get { return currFromDate; }
		}

		public DateTime FirstVisibleDay
		{
         get { return currFirstWeekGridDate; }
		}

		public DateTime MonthStart
		{
         get { return currFirstMonthGridDate; }
		}

      public DateTime SelectionEnd
		{
         get { return currToDate; }
		}
	}
}
