/*
 * Runs the Day tab of a DetailPane. Submit reads the selected date, disables the submit button and
 * asks the controller to show that day for the current document's user. OnEntryChanged submits
 * again when a changed entry falls on the selected date. The expand check box is kept in step with
 * the search panel's through the owning DetailPane's IsExpanded. AddFood, Copy and SelectAll
 * arrive through the action handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FoodUi
{
	public
	partial class ActionPanel: UserControl, Core.IActionHandler, Controls.IStatusBarProvider
	{
		DetailPane owner;
		FoodController controller;
		
		FoodListBinder binder;
			
		Button submitButton;
		ToolTip toolTip;
		Controls.DateSelector dateSelector;
		CheckBox expandCheckBox;
		
		IContainer components;
		
		public
		ActionPanel(DetailPane parent)
		{
			owner = parent;
			this.InitializeComponent();
			FinishSetup();
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null)
					components.Dispose();
			
			base.Dispose(disposing);
		}
		
		public
		void Submit()
		{
			submitButton.Enabled = false;
			DateTime d = dateSelector.SelectedDate;
			App.Model.UserProfile u = App.Model.AppHost.CurrentDocument.GetCurrentUser();
			controller.ShowDay(u, d);
		}
		
		public 
		FoodListBinder Source
		{
			get
			{
				return binder;
			}
			
			set
			{
				binder = value;
			}
		}
		
		void OnEntryChanged(App.Model.UserProfile user, App.Model.DayEntry entry)
		{
			// CompareDates returns 0 when the changed entry is on the selected date; changes on
			// other days do not submit again.
			if (Core.CommonHelpers.CompareDates(entry.Date, dateSelector.SelectedDate) == 0)
				Submit();
		}
		
		void OnSubmitClick(object sender, EventArgs args)
		{
			Submit();
		}
		
		void OnKeyDown(object sender, KeyEventArgs e)
		{
	// Only Return is handled; other keys do nothing here.
	switch (e.KeyCode)
	{
	case Keys.Return:
	  OnActionClick(this, EventArgs.Empty);
	  break;
	}
		}
		
		void OnApply(object sender, EventArgs e)
		{
	OnActionClick(this, EventArgs.Empty);
		}
	
		public
		void SetChecked(bool value)
		{
			// Setting Checked raises CheckedChanged, which sets owner.IsExpanded, which calls
			// SetChecked here again with the same value. A CheckBox raises CheckedChanged only
			// when its value changes, so the loop stops there.
			expandCheckBox.Checked = value;
		}
		
		void OnExpandCheckedChanged(object sender, EventArgs e)
		{
			owner.IsExpanded = expandCheckBox.Checked;
		}

        #region Core.IActionHandler Members

		public
		void DoAction(object sender, Core.ActionId id, object tag)
		{
			switch (id)
			{
				// AddFood runs the same path as the action button.
				case Core.ActionId.AddFood:
					OnActionClick(this, EventArgs.Empty);
					break;
				case Core.ActionId.Copy:
					controller.Copy();
					break;
				case Core.ActionId.SelectAll:
					controller.SelectAll();
					break;
			}
		}

		public
		bool IsActionEnabled(object sender, Core.ActionId id, object tag)
		{
			// Every action is reported as enabled, and none as checked.
			return true;
		}

		public
		bool IsActionChecked(object sender, Core.ActionId id, object tag)
		{
			return false;
		}
		
		public 
		object GetStatusBarObject()
		{
			// DetailPane returns this object while the Day tab is selected.
			return controller.GetStatusBarObject();
		}
        #endregion
	}
}
