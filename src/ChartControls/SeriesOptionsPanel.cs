/*
 * A user control for picking which series to chart, over a date range and with an averaging
 * choice. The series are the entries of a checked list box. The two buttons pass that list box to
 * CommonHelpers methods that move a checked item up or down. As in the other option panels,
 * choosing a preset period moves the date filter's selection, and OnHasChanged raises
 * SelectionChanged with the panel as sender.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using App.Model;
using Core;

namespace ChartControls
{
	public partial class SeriesOptionsPanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cbOptionDate;
		private System.Windows.Forms.Button btnOptionDate;
		private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckedListBox lbEats;
		private System.Windows.Forms.Label lblUnits;
		private System.Windows.Forms.ComboBox cbUnits;
		private System.Windows.Forms.Label label8;
        private ImageList imageList;
        private Button btnUncheck;
        private Button btnCheck;
		private System.ComponentModel.IContainer components;

		public event System.EventHandler SelectionChanged;

		public SeriesOptionsPanel()
		{
            this.InitializeComponent();
			this.InitializeLayout();
		}

		protected override void Dispose(bool disposing)
		{
			if ( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		private void cbOptionDate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			dateFilter.SelectPeriod((DateRange)cbOptionDate.SelectedItem);
		}

		private void OnHasChanged(object sender, System.EventArgs e)
		{
			if (SelectionChanged != null)
				SelectionChanged(this, EventArgs.Empty);
		}

		private void btnCheck_Click(object sender, EventArgs e)
		{
            CommonHelpers.MoveCheckedItemUp(lbEats);
		}

		private void btnUncheck_Click(object sender, EventArgs e)
		{
            CommonHelpers.MoveCheckedItemDown(lbEats);
		}

		public DateTime StartDate
		{
			get { return dateFilter.SelectionStart; }
		}

		public DateTime EndDate
		{
			get {return dateFilter.SelectionEnd;}
		}

		public IList CheckedSeries
		{
			// CheckedItems is the list box's live collection, not a copy, so its contents follow
			// later checking and unchecking.
			get { return lbEats.CheckedItems; }
		}

		public AveragingPeriod Averaging
		{
			// The averaging choice is read from cbUnits, whose items must therefore be
			// AveragingPeriod values.
			get { return (AveragingPeriod)cbUnits.SelectedItem; }
		}
	}
}
