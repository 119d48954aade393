/*
 * The Log tab's control, which lists the current user's exercises for a picked day in a view.
 * Enter, the Add button, activating the view or the AddExercise action all run Accept, which hands
 * the selected exercises to the line grid. The constructor stores the owning pane before the
 * designer setup and the view wiring run. The view relists when the date changes, when lines of
 * the picked day change or when the document is reloaded.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using App.Model;

namespace App.Views2
{
	public partial class ExerciseEntryControl : UserControl, Core.IActionHandler, Controls.IStatusBarProvider
	{	
		private ExerciseDetailPane parentPanel;
		private AdView adView;
		/// <summary>
		/// Null until the pane's LineView setter runs; Accept does nothing while it is null.
		/// </summary>
		private ExerciseLineView lineView;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.ToolTip toolTip;
		private Controls.DateSelector datePicker;
		private System.Windows.Forms.CheckBox favoritesCheckBox;

		private System.ComponentModel.IContainer components;

		public ExerciseEntryControl(ExerciseDetailPane parent)
		{
			parentPanel = parent;

			InitializeComponent();
			InitializeView();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		public ExerciseLineView LineView
		{
			get {return lineView;}
			set {lineView = value;}
		}

		private void OnEntryChanged(App.Model.UserProfile user, App.Model.DayEntry entry)
		{
			// The event carries an entry of any day; only one whose date compares equal to the
			// picked date relists the view.
			if (Core.CommonHelpers.CompareDates(entry.Date, datePicker.SelectedDate) == 0)
			{
				ResetView();
			}
		}

		private void OnRefresh(object sender, EventArgs args)
		{
			ResetView();
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode) 
			{
				// Only Enter is handled; other keys pass through untouched.
				case Keys.Enter : 
				{
					this.Accept(this, EventArgs.Empty);
					break;
				}
			}
		}

		private void OnOkClick(object sender, EventArgs e)
		{
			this.Accept(this, EventArgs.Empty);
		}
		
		public void SetChecked(bool value)
		{
			favoritesCheckBox.Checked = value;
		}

		private void OnFavoritesChanged(object sender, EventArgs e)
		{
			// The pane sets both children's checkboxes, so the search tab follows this one.
			parentPanel.FavoritesOnly = favoritesCheckBox.Checked;
		}

		#region Core.IActionHandler Members

		public void DoAction(object sender, Core.ActionId id, object tag)
		{
			// Any id other than these three is ignored, even though IsActionEnabled reports every
			// id as enabled.
			switch (id)
			{			
				case Core.ActionId.AddExercise:
				{
					this.Accept(this, EventArgs.Empty);
					break;
				}
				case Core.ActionId.Copy:
				{
					adView.Copy();
					break;
				}
				case Core.ActionId.SelectAll:
				{
					adView.SelectAll();
					break;
				}
			}
		}

		public bool IsActionEnabled(object sender, Core.ActionId id, object tag)
		{
			return true;
		}

		public bool IsActionChecked(object sender, Core.ActionId id, object tag)
		{
			return false;
		}

		#endregion

		#region Controls.IStatusBarProvider Members

		public object GetStatusBarObject()
		{
			return adView.GetStatusBarObject();
		}

		#endregion
	}
}
