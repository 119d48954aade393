using System;
using System.Windows.Forms;
using App.Model;

namespace ChartControls
{
	public partial class DateRangePanel
	{
		private Widgets.DateRangePicker dateFilter;

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.cbOptionDate = new System.Windows.Forms.ComboBox();
			this.dateFilter = new Widgets.DateRangePicker();
			this.label2 = new System.Windows.Forms.Label();
			this.cbAveraging = new System.Windows.Forms.ComboBox();
			this.lblChartType = new System.Windows.Forms.Label();
			this.cbChartType = new System.Windows.Forms.ComboBox();
			this.btnOptionDate = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(4, 7);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "Dates:";
			//
			// cbOptionDate
			//
			this.cbOptionDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbOptionDate.Location = new System.Drawing.Point(56, 4);
			this.cbOptionDate.Name = "cbOptionDate";
			this.cbOptionDate.Size = new System.Drawing.Size(164, 21);
			this.cbOptionDate.TabIndex = 1;
			this.cbOptionDate.SelectedIndexChanged += new System.EventHandler(this.cbOptionDate_SelectedIndexChanged);
			this.cbOptionDate.SelectedIndexChanged += new System.EventHandler(this.OnHasChanged);
			//
			// dateFilter
			//
			this.dateFilter.Location = new System.Drawing.Point(4, 30);
			this.dateFilter.Name = "dateFilter";
			this.dateFilter.TabIndex = 2;
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(4, 59);
			this.label2.Name = "label2";
			this.label2.TabIndex = 3;
			this.label2.Text = "By:";
			//
			// cbAveraging
			//
			this.cbAveraging.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbAveraging.Location = new System.Drawing.Point(56, 56);
			this.cbAveraging.Name = "cbAveraging";
			this.cbAveraging.Size = new System.Drawing.Size(164, 21);
			this.cbAveraging.TabIndex = 4;
			this.cbAveraging.SelectedIndexChanged += new System.EventHandler(this.OnHasChanged);
			//
			// lblChartType
			//
			this.lblChartType.AutoSize = true;
			this.lblChartType.Location = new System.Drawing.Point(4, 85);
			this.lblChartType.Name = "lblChartType";
			this.lblChartType.TabIndex = 5;
			this.lblChartType.Text = "Chart:";
			//
			// cbChartType
			//
			this.cbChartType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbChartType.Location = new System.Drawing.Point(56, 82);
			this.cbChartType.Name = "cbChartType";
			this.cbChartType.Size = new System.Drawing.Size(164, 21);
			this.cbChartType.TabIndex = 6;
			this.cbChartType.SelectedIndexChanged += new System.EventHandler(this.OnHasChanged);
			//
			// btnOptionDate
			//
			this.btnOptionDate.Location = new System.Drawing.Point(144, 108);
			this.btnOptionDate.Name = "btnOptionDate";
			this.btnOptionDate.Size = new System.Drawing.Size(76, 24);
			this.btnOptionDate.TabIndex = 7;
			this.btnOptionDate.Text = "Apply";
			this.btnOptionDate.Click += new System.EventHandler(this.OnHasChanged);
			//
			// DateRangePanel
			//
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.btnOptionDate,
				this.cbChartType,
				this.lblChartType,
				this.cbAveraging,
				this.label2,
				this.dateFilter,
				this.cbOptionDate,
				this.label1});
			this.Name = "DateRangePanel";
			this.Size = new System.Drawing.Size(224, 136);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Fills the lists: the date presets (last 30 days chosen), the periods (daily chosen) and
		/// the chart types.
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

			cbAveraging.Items.Add(AveragingPeriod.Daily);
			cbAveraging.Items.Add(AveragingPeriod.Weekly);
			cbAveraging.Items.Add(AveragingPeriod.Monthly);
			cbAveraging.SelectedIndex = 0;

			SetAvailableTypes(new ChartType[] { ChartType.BarChart, ChartType.StackedBarChart, ChartType.LineChart });
		}
	}
}
