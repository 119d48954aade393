using System;
using System.Windows.Forms;
using App.Model;

namespace ChartControls
{
	public partial class SeriesOptionsPanel
	{
		private Widgets.DateRangePicker dateFilter;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.cbOptionDate = new System.Windows.Forms.ComboBox();
			this.dateFilter = new Widgets.DateRangePicker();
			this.btnOptionDate = new System.Windows.Forms.Button();
			this.lblUnits = new System.Windows.Forms.Label();
			this.cbUnits = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.lbEats = new System.Windows.Forms.CheckedListBox();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.btnCheck = new System.Windows.Forms.Button();
			this.btnUncheck = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 9);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "Dates:";
			//
			// cbOptionDate
			//
			this.cbOptionDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbOptionDate.Location = new System.Drawing.Point(64, 5);
			this.cbOptionDate.Name = "cbOptionDate";
			this.cbOptionDate.Size = new System.Drawing.Size(160, 21);
			this.cbOptionDate.TabIndex = 1;
			this.cbOptionDate.SelectedIndexChanged += new System.EventHandler(this.cbOptionDate_SelectedIndexChanged);
			this.cbOptionDate.SelectedIndexChanged += new System.EventHandler(this.OnHasChanged);
			//
			// dateFilter
			//
			this.dateFilter.Location = new System.Drawing.Point(8, 32);
			this.dateFilter.Name = "dateFilter";
			this.dateFilter.TabIndex = 2;
			//
			// btnOptionDate
			//
			this.btnOptionDate.Location = new System.Drawing.Point(232, 31);
			this.btnOptionDate.Name = "btnOptionDate";
			this.btnOptionDate.Size = new System.Drawing.Size(112, 24);
			this.btnOptionDate.TabIndex = 3;
			this.btnOptionDate.Text = "Apply";
			this.btnOptionDate.Click += new System.EventHandler(this.OnHasChanged);
			//
			// lblUnits
			//
			this.lblUnits.AutoSize = true;
			this.lblUnits.Location = new System.Drawing.Point(232, 9);
			this.lblUnits.Name = "lblUnits";
			this.lblUnits.TabIndex = 4;
			this.lblUnits.Text = "By:";
			//
			// cbUnits
			//
			this.cbUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbUnits.Location = new System.Drawing.Point(260, 5);
			this.cbUnits.Name = "cbUnits";
			this.cbUnits.Size = new System.Drawing.Size(84, 21);
			this.cbUnits.TabIndex = 5;
			this.cbUnits.SelectedIndexChanged += new System.EventHandler(this.OnHasChanged);
			//
			// label8
			//
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(352, 9);
			this.label8.Name = "label8";
			this.label8.TabIndex = 6;
			this.label8.Text = "Series:";
			//
			// lbEats
			//
			this.lbEats.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.lbEats.CheckOnClick = true;
			this.lbEats.IntegralHeight = false;
			this.lbEats.Location = new System.Drawing.Point(408, 5);
			this.lbEats.Name = "lbEats";
			this.lbEats.Size = new System.Drawing.Size(200, 94);
			this.lbEats.TabIndex = 7;
			//
			// imageList
			//
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.TransparentColor = System.Drawing.Color.Silver;
			//
			// btnCheck
			//
			this.btnCheck.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnCheck.Location = new System.Drawing.Point(616, 5);
			this.btnCheck.Name = "btnCheck";
			this.btnCheck.Size = new System.Drawing.Size(48, 24);
			this.btnCheck.TabIndex = 8;
			this.btnCheck.Text = "Up";
			this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
			//
			// btnUncheck
			//
			this.btnUncheck.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnUncheck.Location = new System.Drawing.Point(616, 34);
			this.btnUncheck.Name = "btnUncheck";
			this.btnUncheck.Size = new System.Drawing.Size(48, 24);
			this.btnUncheck.TabIndex = 9;
			this.btnUncheck.Text = "Down";
			this.btnUncheck.Click += new System.EventHandler(this.btnUncheck_Click);
			//
			// label2
			//
			this.label2.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.label2.Location = new System.Drawing.Point(8, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(336, 32);
			this.label2.TabIndex = 10;
			this.label2.Text = "Checked series, averaged per period. Apply to redraw.";
			//
			// SeriesOptionsPanel
			//
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.label2,
				this.btnUncheck,
				this.btnCheck,
				this.lbEats,
				this.label8,
				this.cbUnits,
				this.lblUnits,
				this.btnOptionDate,
				this.dateFilter,
				this.cbOptionDate,
				this.label1});
			this.Name = "SeriesOptionsPanel";
			this.Size = new System.Drawing.Size(672, 104);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Fills the lists: the date presets (last 30 days chosen), the periods (daily chosen) and
		/// every report item, the first one checked.
		/// </summary>
		private void InitializeLayout()
		{
			cbOptionDate.Items.Add(DateRange.CurrentDate);
			cbOptionDate.Items.Add(DateRange.Today);
			cbOptionDate.Items.Add(DateRange.Yesterday);
			cbOptionDate.Items.Add(DateRange.SelectDate);
			cbOptionDate.Items.Add(DateRange.ThisWeek);
			cbOptionDate.Items.Add(DateRange.ThisMonth);
			cbOptionDate.Items.Add(DateRange.Last7Days);
			cbOptionDate.Items.Add(DateRange.Last30Days);
			cbOptionDate.Items.Add(DateRange.Last60Days);
			cbOptionDate.Items.Add(DateRange.AllRecorded);
			cbOptionDate.Items.Add(DateRange.SelectRange);
			cbOptionDate.SelectedItem = DateRange.Last30Days;

			cbUnits.Items.Add(AveragingPeriod.Daily);
			cbUnits.Items.Add(AveragingPeriod.Weekly);
			cbUnits.Items.Add(AveragingPeriod.Monthly);
			cbUnits.SelectedIndex = 0;

			lbEats.Items.AddRange(ReportItem.GetAll().ToArray());
			if (lbEats.Items.Count > 0)
				lbEats.SetItemChecked(0, true);
		}
	}
}
