using System;
using System.Windows.Forms;

using App.Model;

namespace Widgets
{
	public partial class DateRangePicker
	{
		private TrackingDatePicker dateTimePickerCurrFrom;
		private TrackingDatePicker dateTimePickerCurrTo;

		private void InitializeComponent()
		{
			this.dateTimePickerCurrFrom = new TrackingDatePicker();
			this.dateTimePickerCurrTo = new TrackingDatePicker();
			this.SuspendLayout();
			//
			// dateTimePickerCurrFrom
			//
			this.dateTimePickerCurrFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePickerCurrFrom.Location = new System.Drawing.Point(0, 0);
			this.dateTimePickerCurrFrom.Name = "dateTimePickerCurrFrom";
			this.dateTimePickerCurrFrom.Size = new System.Drawing.Size(104, 20);
			this.dateTimePickerCurrFrom.TabIndex = 0;
			this.dateTimePickerCurrFrom.DateCommitted += new System.EventHandler(this.OnFromDateChanged);
			//
			// dateTimePickerCurrTo
			//
			this.dateTimePickerCurrTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePickerCurrTo.Location = new System.Drawing.Point(112, 0);
			this.dateTimePickerCurrTo.Name = "dateTimePickerCurrTo";
			this.dateTimePickerCurrTo.Size = new System.Drawing.Size(104, 20);
			this.dateTimePickerCurrTo.TabIndex = 1;
			this.dateTimePickerCurrTo.DateCommitted += new System.EventHandler(this.OnToDateChanged);
			//
			// DateRangePicker
			//
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.dateTimePickerCurrTo,
				this.dateTimePickerCurrFrom});
			this.Name = "DateRangePicker";
			this.Size = new System.Drawing.Size(216, 22);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Sets the range a preset stands for, from today's date or the program-wide date, and
		/// lets the user edit the pickers only for the Select Date (start picker) and Select Range
		/// (both) presets, which take the dates the pickers hold.
		/// </summary>
		public void SelectPeriod(DateRange range)
		{
			currRange = range;
			DateTime now = DateTime.Now;
			DateTime start = now;
			DateTime end = now;

			if (range == DateRange.CurrentDate) {
				start = AppHost.SharedJournal.SelectedDate;
				end = start;
			}
			else if (range == DateRange.Yesterday) {
				start = now.AddDays(-1);
				end = start;
			}
			else if (range == DateRange.ThisWeek) {
				while (now.DayOfWeek != DateFormat.FirstDayOfWeek) {
					now = now.AddDays(-1);
				}
				start = now;
				end = now.AddDays(6);
			}
			else if (range == DateRange.ThisMonth) {
				start = now.AddDays(1 - now.Day);
				end = start.AddMonths(1).AddDays(-1);
			}
			else if (range == DateRange.Last7Days) {
				start = now.AddDays(-6);
			}
			else if (range == DateRange.Last30Days) {
				start = now.AddDays(-29);
			}
			else if (range == DateRange.Last60Days) {
				start = now.AddDays(-59);
			}
			else if (range == DateRange.AllRecorded) {
				// From the first day the current user has an entry for; today when there is none.
				Document doc = AppHost.CurrentDocument;
				if (doc != null && doc.GetCurrentUser() != null && doc.GetCurrentUser().Entries.Count > 0) {
					start = doc.GetCurrentUser().Entries.GetAt(0).Date;
				}
			}
			else if (range == DateRange.SelectDate) {
				start = dateTimePickerCurrFrom.Value;
				end = start;
			}
			else if (range == DateRange.SelectRange) {
				start = dateTimePickerCurrFrom.Value;
				end = dateTimePickerCurrTo.Value;
			}

			dateTimePickerCurrFrom.Enabled = (range == DateRange.SelectDate || range == DateRange.SelectRange);
			dateTimePickerCurrTo.Enabled = (range == DateRange.SelectRange);

			SetRange(start, end);
		}
	}
}
