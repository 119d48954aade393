using System;
using System.Windows.Forms;

namespace ChartDateControls
{
	public partial class DateFoodFilter
	{
		private Widgets.DateRangePicker dateControl;

		#region Window initialization
		private void InitializeComponent()
		{
			this.dateLabel = new System.Windows.Forms.Label();
			this.dateRangeCombo = new System.Windows.Forms.ComboBox();
			this.dateControl = new Widgets.DateRangePicker();
			this.nutrientLabel = new System.Windows.Forms.Label();
			this.nutrientList = new System.Windows.Forms.ListBox();
			this.infoLabel = new System.Windows.Forms.Label();
			this.refreshButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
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
			// nutrientLabel
			//
			this.nutrientLabel.AutoSize = true;
			this.nutrientLabel.Location = new System.Drawing.Point(296, 9);
			this.nutrientLabel.Name = "lblNutrient_";
			this.nutrientLabel.TabIndex = 24;
			this.nutrientLabel.Text = "Sort by:";
			//
			// nutrientList
			//
			this.nutrientList.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.nutrientList.IntegralHeight = false;
			this.nutrientList.Location = new System.Drawing.Point(352, 5);
			this.nutrientList.Name = "lstNutrient_";
			this.nutrientList.Size = new System.Drawing.Size(216, 94);
			this.nutrientList.TabIndex = 25;
			//
			// infoLabel
			//
			this.infoLabel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.infoLabel.Location = new System.Drawing.Point(8, 84);
			this.infoLabel.Name = "lblInfo_";
			this.infoLabel.Size = new System.Drawing.Size(336, 16);
			this.infoLabel.TabIndex = 26;
			this.infoLabel.Text = "Foods eaten in these dates, most first.";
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
			// DateFoodFilter
			//
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.infoLabel,
				this.nutrientList,
				this.nutrientLabel,
				this.dateControl,
				this.dateRangeCombo,
				this.dateLabel,
				this.refreshButton});
			this.Name = "DateFoodFilter";
			this.Size = new System.Drawing.Size(664, 105);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
