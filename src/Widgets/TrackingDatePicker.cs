/*
 * Date picker that raises DateCommitted only for settled changes. Value changes while the calendar
 * is open are ignored, and closing the calendar fires once if the date differs from when it
 * opened.
 */
using System;
using System.Windows.Forms;




namespace Widgets
{
	public class TrackingDatePicker : DateTimePicker
	{
		private EventHandler dateCommitted;

		private bool dropDownOpen;
		private DateTime dropDownValue;

		public event System.EventHandler DateCommitted
		{
			add
			{
				this.dateCommitted += value;
			}
			remove
			{
				this.dateCommitted -= value;
			}
		}

		public TrackingDatePicker()
		{
			DropDown += new EventHandler(HandleDropDown);
			CloseUp += new EventHandler(HandleCloseUp);
			ValueChanged += new EventHandler(HandleValueChanged);
		}

		private void HandleValueChanged(object sender, System.EventArgs e)
		{
			if (!dropDownOpen && dateCommitted != null) {
				dateCommitted(this, EventArgs.Empty);
			}
		}

		private void HandleDropDown(object sender, System.EventArgs e)
		{
			dropDownOpen = true;
			dropDownValue = Value;
		}

		private void HandleCloseUp(object sender, System.EventArgs e)
		{
			dropDownOpen = false;
			// Example: opened on the 5th and closed on the 9th gives one event; closed on the 5th
			// gives none, even if the time changed.
			if (Value.Date != dropDownValue.Date && dateCommitted != null) {
				dateCommitted(this, EventArgs.Empty);
			}
		}
	}
}
