using System;
using System.Windows.Forms;

namespace Controls
{
	/// <summary>
	/// Date picker of a view that shows one day. It starts on the program-wide selected date and
	/// follows it; a date the user picks here becomes the program-wide selected date.
	/// </summary>
	public class DateSelector : DateTimePicker
	{
		/// <summary>
		/// Set while the value is being brought in line with the program-wide date, so that change
		/// is not sent back.
		/// </summary>
		private bool following;

		public DateSelector()
		{
			this.Format = DateTimePickerFormat.Short;
			this.following = true;
			this.Value = App.Model.AppHost.SharedJournal.SelectedDate;
			this.following = false;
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
			{
				this.following = true;
				try
				{
					this.SelectedDate = date;
				}
				finally
				{
					this.following = false;
				}
			}
		}

		protected override void OnValueChanged(EventArgs e)
		{
			base.OnValueChanged(e);
			if (!this.following && App.Model.AppHost.SharedJournal.SelectedDate.Date != this.SelectedDate)
			{
				App.Model.AppHost.SharedJournal.SelectedDate = this.SelectedDate;
			}
		}
	}
}
