using System;
using System.Windows.Forms;

namespace Reports
{
	public partial class ReportOptionsPanel
	{
		private Widgets.DateRangePicker dateControl;

		#region Window initialization
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.dateLabel = new System.Windows.Forms.Label();
			this.dateRangeCombo = new System.Windows.Forms.ComboBox();
			this.dateControl = new Widgets.DateRangePicker();
			this.optionsLabel = new System.Windows.Forms.Label();
			this.headerCheck = new System.Windows.Forms.CheckBox();
			this.detailsCheck = new System.Windows.Forms.CheckBox();
			this.totalsCheck = new System.Windows.Forms.CheckBox();
			this.averagesCheck = new System.Windows.Forms.CheckBox();
			this.nutrientsCheck = new System.Windows.Forms.CheckBox();
			this.unitsCheck = new System.Windows.Forms.CheckBox();
			this.notesCheck = new System.Windows.Forms.CheckBox();
			this.infoLabel = new System.Windows.Forms.Label();
			this.refreshButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// imageList
			//
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.TransparentColor = System.Drawing.Color.Silver;
			//
			// dateLabel
			//
			this.dateLabel.AutoSize = true;
			this.dateLabel.Location = new System.Drawing.Point(8, 9);
			this.dateLabel.Name = "lblDate_";
			this.dateLabel.TabIndex = 20;
			this.dateLabel.Text = "Dates:";
			//
			// dateRangeCombo
			//
			this.dateRangeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.dateRangeCombo.Location = new System.Drawing.Point(64, 5);
			this.dateRangeCombo.Name = "cmbDate_";
			this.dateRangeCombo.Size = new System.Drawing.Size(160, 21);
			this.dateRangeCombo.TabIndex = 21;
			this.dateRangeCombo.SelectedIndexChanged += new System.EventHandler(this.OnDateRangeChanged);
			//
			// dateControl
			//
			this.dateControl.Location = new System.Drawing.Point(8, 32);
			this.dateControl.Name = "dateControl";
			this.dateControl.TabIndex = 22;
			//
			// optionsLabel
			//
			this.optionsLabel.AutoSize = true;
			this.optionsLabel.Location = new System.Drawing.Point(296, 9);
			this.optionsLabel.Name = "lblOptions_";
			this.optionsLabel.TabIndex = 24;
			this.optionsLabel.Text = "Show:";
			//
			// headerCheck
			//
			this.headerCheck.Checked = true;
			this.headerCheck.Location = new System.Drawing.Point(344, 5);
			this.headerCheck.Name = "chkHeader_";
			this.headerCheck.Size = new System.Drawing.Size(88, 20);
			this.headerCheck.TabIndex = 25;
			this.headerCheck.Text = "Header";
			//
			// detailsCheck
			//
			this.detailsCheck.Checked = true;
			this.detailsCheck.Location = new System.Drawing.Point(344, 27);
			this.detailsCheck.Name = "chkDetails_";
			this.detailsCheck.Size = new System.Drawing.Size(88, 20);
			this.detailsCheck.TabIndex = 26;
			this.detailsCheck.Text = "Details";
			//
			// totalsCheck
			//
			this.totalsCheck.Checked = true;
			this.totalsCheck.Location = new System.Drawing.Point(344, 49);
			this.totalsCheck.Name = "chkTotals_";
			this.totalsCheck.Size = new System.Drawing.Size(88, 20);
			this.totalsCheck.TabIndex = 27;
			this.totalsCheck.Text = "Totals";
			//
			// averagesCheck
			//
			this.averagesCheck.Location = new System.Drawing.Point(344, 71);
			this.averagesCheck.Name = "chkAverages_";
			this.averagesCheck.Size = new System.Drawing.Size(88, 20);
			this.averagesCheck.TabIndex = 28;
			this.averagesCheck.Text = "Averages";
			//
			// nutrientsCheck
			//
			this.nutrientsCheck.Checked = true;
			this.nutrientsCheck.Location = new System.Drawing.Point(440, 5);
			this.nutrientsCheck.Name = "chkNutrients_";
			this.nutrientsCheck.Size = new System.Drawing.Size(88, 20);
			this.nutrientsCheck.TabIndex = 29;
			this.nutrientsCheck.Text = "Nutrients";
			//
			// unitsCheck
			//
			this.unitsCheck.Checked = true;
			this.unitsCheck.Location = new System.Drawing.Point(440, 27);
			this.unitsCheck.Name = "chkUnits_";
			this.unitsCheck.Size = new System.Drawing.Size(88, 20);
			this.unitsCheck.TabIndex = 30;
			this.unitsCheck.Text = "Units";
			//
			// notesCheck
			//
			this.notesCheck.Location = new System.Drawing.Point(440, 49);
			this.notesCheck.Name = "chkNotes_";
			this.notesCheck.Size = new System.Drawing.Size(88, 20);
			this.notesCheck.TabIndex = 31;
			this.notesCheck.Text = "Notes";
			//
			// infoLabel
			//
			this.infoLabel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.infoLabel.Location = new System.Drawing.Point(8, 84);
			this.infoLabel.Name = "lblInfo_";
			this.infoLabel.Size = new System.Drawing.Size(280, 16);
			this.infoLabel.TabIndex = 32;
			this.infoLabel.Text = "Press Refresh to update the report.";
			//
			// refreshButton
			//
			this.refreshButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.refreshButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.refreshButton.Location = new System.Drawing.Point(577, 73);
			this.refreshButton.Name = "btnRefresh_";
			this.refreshButton.Size = new System.Drawing.Size(80, 24);
			this.refreshButton.TabIndex = 23;
			this.refreshButton.Text = "Refresh (F5)";
			this.refreshButton.Click += new System.EventHandler(this.OnRefreshClick);
			//
			// ReportOptionsPanel
			//
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.infoLabel,
				this.notesCheck,
				this.unitsCheck,
				this.nutrientsCheck,
				this.averagesCheck,
				this.totalsCheck,
				this.detailsCheck,
				this.headerCheck,
				this.optionsLabel,
				this.dateControl,
				this.dateRangeCombo,
				this.dateLabel,
				this.refreshButton});
			this.Name = "ReportOptionsPanel";
			this.Size = new System.Drawing.Size(664, 105);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
