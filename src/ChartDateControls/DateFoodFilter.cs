/*
 * A user control where the user picks a date range and one nutrient for the food intake report.
 * Choosing a range in the combo only moves the date control's selection. The Changed event fires
 * only when the refresh button is clicked, and listeners then read FromDate, ToDate and
 * SelectedNutrient. Both lists are filled once in the constructor, after the designer layout
 * exists.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using App.Model;

namespace ChartDateControls
{
	public partial class DateFoodFilter : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Backing delegate for Changed. It stays null until a handler is added, which is why
		/// OnRefreshClick checks it before invoking.
		/// </summary>
		private EventHandler changed;
		private System.Windows.Forms.Label dateLabel;
		private System.Windows.Forms.ComboBox dateRangeCombo;
		private System.Windows.Forms.Button refreshButton;
		private System.Windows.Forms.Label nutrientLabel;
		private System.Windows.Forms.Label infoLabel;
		private System.Windows.Forms.ListBox nutrientList;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		public event EventHandler Changed
		{
			add{ this.changed += value; }
			remove{ this.changed -= value; }
		}

		public DateFoodFilter()
		{
			this.components = null;

			this.InitializeComponent();
			// Must run after InitializeComponent, because it fills the combo and list boxes that
			// method creates.
			this.InitializeLists();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && this.components != null )
			{
				this.components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Window initialization
		private void InitializeLists()
		{
			this.dateRangeCombo.Items.Add(DateRange.CurrentDate);
			this.dateRangeCombo.Items.Add(DateRange.Today);
			this.dateRangeCombo.Items.Add(DateRange.Yesterday);
			this.dateRangeCombo.Items.Add(DateRange.SelectDate);
			this.dateRangeCombo.Items.Add(DateRange.ThisWeek);
			this.dateRangeCombo.Items.Add(DateRange.ThisMonth);
			this.dateRangeCombo.Items.Add(DateRange.Last7Days);
			this.dateRangeCombo.Items.Add(DateRange.Last30Days);
			this.dateRangeCombo.Items.Add(DateRange.Last60Days);
			this.dateRangeCombo.Items.Add(DateRange.AllRecorded);
			this.dateRangeCombo.Items.Add(DateRange.SelectRange);
			// The default covers every recorded day, so the first refresh spans the whole history.
			this.dateRangeCombo.SelectedItem = DateRange.AllRecorded;

			global::System.Collections.ArrayList nutrients = new global::System.Collections.ArrayList();
			foreach(Nutrient nutrient in Nutrient.Registry)
			{
				nutrients.Add(nutrient);
			}
			// The items are Nutrient objects, so SelectedNutrient can cast the selection straight
			// back. Setting index 0 below needs at least one registered nutrient.
			this.nutrientList.Items.AddRange(nutrients.ToArray());
			this.nutrientList.SelectedIndex = 0;
		}
		#endregion

		#region Events
		private void OnDateRangeChanged(object sender, System.EventArgs e)
		{
			// The combo holds only the DateRange values added at start, so this cast holds.
			this.dateControl.SelectPeriod((DateRange)this.dateRangeCombo.SelectedItem);
		}
		private void OnRefreshClick(object sender, EventArgs e)
		{
			if (this.changed != null) this.changed(this, EventArgs.Empty);
		}
		#endregion

		public DateTime FromDate{get {return this.dateControl.SelectionStart;}}
		public DateTime ToDate{get {return this.dateControl.SelectionEnd;}}
		public Nutrient SelectedNutrient{get {return (Nutrient)this.nutrientList.SelectedItem;}}
	}
}
