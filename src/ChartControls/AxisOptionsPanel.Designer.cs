using System;
using System.Windows.Forms;
using App.Model;

namespace ChartControls
{
	public partial class AxisOptionsPanel
	{
		private Widgets.DateRangePicker dateFilter;

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.cbOptionDate = new System.Windows.Forms.ComboBox();
			this.dateFilter = new Widgets.DateRangePicker();
			this.btnOptionDate = new System.Windows.Forms.Button();
			this.lblUnits = new System.Windows.Forms.Label();
			this.cbUnits = new System.Windows.Forms.ComboBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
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
			this.lblUnits.Text = "Unit:";
			//
			// cbUnits
			//
			this.cbUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbUnits.Location = new System.Drawing.Point(272, 5);
			this.cbUnits.Name = "cbUnits";
			this.cbUnits.Size = new System.Drawing.Size(72, 21);
			this.cbUnits.TabIndex = 5;
			this.cbUnits.SelectedIndexChanged += new System.EventHandler(this.OnHasChanged);
			//
			// checkBox1
			//
			this.checkBox1.Location = new System.Drawing.Point(352, 5);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(160, 21);
			this.checkBox1.TabIndex = 6;
			this.checkBox1.Text = "Show planned weight";
			this.checkBox1.CheckedChanged += new System.EventHandler(this.OnHasChanged);
			//
			// label2
			//
			this.label2.Location = new System.Drawing.Point(8, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(336, 16);
			this.label2.TabIndex = 7;
			this.label2.Text = "Weight measured each day. Apply to redraw.";
			//
			// AxisOptionsPanel
			//
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.label2,
				this.checkBox1,
				this.cbUnits,
				this.lblUnits,
				this.btnOptionDate,
				this.dateFilter,
				this.cbOptionDate,
				this.label1});
			this.Name = "AxisOptionsPanel";
			this.Size = new System.Drawing.Size(520, 84);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Fills the lists: the date presets (last 30 days chosen) and the names of the units a
		/// weight is shown in (the first chosen).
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

			cbUnits.Items.Add(MeasurementUnit.Kilogram.Name);
			cbUnits.Items.Add(MeasurementUnit.Pound.Name);
			cbUnits.SelectedIndex = 0;
		}
	}
}
