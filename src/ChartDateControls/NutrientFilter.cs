/*
 * A user control for the nutrient summary report: a date range, an averaging period, and a
 * checked, reorderable list of report items. An item starts checked when its nutrient appears
 * among the configured report columns after the first three, so the summary opens with the same
 * nutrients as the other reports. The up and down buttons reorder checked items through
 * CommonHelpers, and that order becomes the column order read through SelectedNutrients. Changed
 * fires only on refresh.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Core;
using App.Model;

namespace ChartDateControls
{
	public partial class NutrientFilter : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Backing delegate for Changed. It stays null until a handler is added.
		/// </summary>
		private EventHandler changed;
		private System.Windows.Forms.Label dateLabel;
		private System.Windows.Forms.ComboBox dateRangeCombo;
		private System.Windows.Forms.Button refreshButton;
		private System.Windows.Forms.Label nutrientsLabel;
		private System.Windows.Forms.CheckedListBox nutrientList;
		private System.Windows.Forms.Label periodLabel;
		private System.Windows.Forms.ComboBox periodCombo;
		private System.Windows.Forms.Label infoLabel;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.Button upButton;
		private System.Windows.Forms.Button downButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public event EventHandler Changed
		{
			add{ this.changed += value; }
			remove{ this.changed -= value; }
		}

		public NutrientFilter()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			this.InitializeOptions();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Window initialization
		private void InitializeOptions()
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
			// Starts on all recorded days, the same default as the food intake filter.
			this.dateRangeCombo.SelectedItem = DateRange.AllRecorded;

			this.periodCombo.Items.Add(AveragingPeriod.Daily);
			this.periodCombo.Items.Add(AveragingPeriod.Weekly);
			this.periodCombo.Items.Add(AveragingPeriod.Monthly);
			// Index 0 is Daily, the first period added.
			this.periodCombo.SelectedIndex = 0;

			// The list is filled from ReportItem.GetAll, and its index order must match items for
			// SetItemChecked below.
			global::System.Collections.ArrayList items = ReportItem.GetAll();
			this.nutrientList.Items.AddRange(items.ToArray());
			global::System.Collections.ArrayList columnNutrients = new global::System.Collections.ArrayList();
			ColumnList columns = AppHost.Config.GetColumns(Setting.ReportColumns);
			// Starts at 3 to skip the leading non-nutrient columns. With five configured columns,
			// only indexes 3 and 4 are looked up.
			for (int i = 3; i < columns.Count; i++)
			{
				Nutrient nutrient = (Nutrient)Nutrient.Registry.FindById(columns.GetId(i));
				columnNutrients.Add(nutrient);
			}
			int index = 0;
			foreach (ReportItem item in items)
			{
				// Contains compares each item's Value with the collected nutrients using Equals,
				// so an item is checked when its nutrient is one of the report columns.
				if(columnNutrients.Contains(item.Value))
				{
					this.nutrientList.SetItemChecked(index,true);
				}
				index++;
			}
		}
		#endregion

		#region Events
		private void OnDateRangeChanged(object sender, System.EventArgs e)
		{
			this.dateControl.SelectPeriod((DateRange)this.dateRangeCombo.SelectedItem);
		}
		private void OnRefreshClick(object sender, EventArgs e)
		{
			if(this.changed != null) this.changed(this, EventArgs.Empty);
		}
		private void OnUpClick(object sender, EventArgs e)
		{
			// Reorders the items in the list itself, so a later read of SelectedNutrients returns
			// them in the new order.
			CommonHelpers.MoveCheckedItemUp(this.nutrientList);
		}

		private void OnDownClick(object sender, EventArgs e)
		{
			CommonHelpers.MoveCheckedItemDown(this.nutrientList);
		}
		#endregion

		public DateTime FromDate{get {return this.dateControl.SelectionStart;}}
		public DateTime ToDate{get {return this.dateControl.SelectionEnd;}}
		/// <summary>
		/// Returns the list box's live checked collection, not a copy, so its count and order
		/// follow later checks and moves.
		/// </summary>
		public System.Collections.IList SelectedNutrients{get {return this.nutrientList.CheckedItems;}}
		/// <summary>
		/// The combo holds only AveragingPeriod values and index 0 is selected at start, so this
		/// cast holds.
		/// </summary>
		public AveragingPeriod Period{get {return (AveragingPeriod)this.periodCombo.SelectedItem;}}
	}
}
