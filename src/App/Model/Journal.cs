using System;
using Core;

namespace App.Model
{
	// =======================================================================
	// The program-wide selected day that the views show.
	// =======================================================================
	public class Journal
	{
		private DateTime selectedDate;

		public Journal()
		{
			selectedDate = DateTime.Today;
		}

		// Setting another day raises AppHost.Refreshed.
		public DateTime SelectedDate
		{
			get { return selectedDate; }
			set
			{
				if (CommonHelpers.CompareDates( selectedDate, value ) != 0)
				{
					selectedDate = value.Date;
					AppHost.OnRefreshed();
				}
			}
		}
	}
}
