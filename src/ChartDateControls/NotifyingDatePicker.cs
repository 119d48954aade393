/*
 * A date picker that raises UserValueChanged once per completed change. While its calendar is
 * dropped down, value changes are not reported, and on close-up the event fires only if the day
 * differs from the day at drop-down.
 */
using System;

namespace ChartDateControls {
using System;
using System.ComponentModel;
using System.Windows.Forms;

[DesignTimeVisible(false)]
public class NotifyingDatePicker
: DateTimePicker {

	[Category ( "Action" )]
	[Description ( "Fired when the user completes a date change in any manner." )]
	public event EventHandler
	UserValueChanged;

	private bool
	droppedDown;

	private DateTime
	valueBeforeDrop;

	public NotifyingDatePicker() {
		DropDown  += new EventHandler ( OnDropDown );
		CloseUp   += new EventHandler ( OnCloseUp  );
		ValueChanged += new EventHandler( OnValueChanged );
	}

	/// <summary>
	/// Outside the dropdown every change is reported, including values set in code.
	/// </summary>
	private void OnValueChanged( object sender, System.EventArgs e ) {
		if ( ! droppedDown ) {
			if ( UserValueChanged != null ) {
				UserValueChanged( this, EventArgs.Empty );
			}
		}
	}

	private void OnDropDown( object sender, System.EventArgs e ) {
		droppedDown = true;
		valueBeforeDrop = Value;
	}

	private void OnCloseUp( object sender, System.EventArgs e ) {
		droppedDown = false;
		if ( Value.Date != valueBeforeDrop.Date ) {
			if ( UserValueChanged != null ) {
				UserValueChanged( this, EventArgs.Empty );
			}
		}
	}
}
}
