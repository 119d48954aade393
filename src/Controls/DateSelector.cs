using System;
using System.Windows.Forms;

namespace Controls
{
	/// <summary>
	/// Date picker of a panel that lists another day's lines. It starts on the program-wide
	/// selected date and follows it; a date the user picks here only chooses the day to list.
	/// </summary>
	public class DateSelector : DateTimePicker
	{
		public DateSelector()
		{
			this.Format = DateTimePickerFormat.Short;
			this.Value = App.Model.AppHost.SharedJournal.SelectedDate;
			App.Model.AppHost.Refreshed += new App.Model.RefreshHandler(this.OnRefreshed);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				App.Model.AppHost.Refreshed -= new App.Model.RefreshHandler(this.OnRefreshed);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The date shown, without its time of day.
		/// </summary>
		public DateTime SelectedDate
		{
			get
			{
				return this.Value.Date;
			}
			set
			{
				this.Value = value.Date;
			}
		}

		private void OnRefreshed()
		{
			DateTime date = App.Model.AppHost.SharedJournal.SelectedDate.Date;
			if (date != this.SelectedDate)
				this.SelectedDate = date;
		}
	}
}
