using System;
using System.Windows.Forms;

namespace ChartDateControls
{
	public partial class NutrientFilter
	{
		private Widgets.DateRangePicker dateControl;

		#region Window initialization
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.dateLabel = new System.Windows.Forms.Label();
			this.dateRangeCombo = new System.Windows.Forms.ComboBox();
			this.dateControl = new Widgets.DateRangePicker();
			this.periodLabel = new System.Windows.Forms.Label();
			this.periodCombo = new System.Windows.Forms.ComboBox();
			this.nutrientsLabel = new System.Windows.Forms.Label();
			this.nutrientList = new System.Windows.Forms.CheckedListBox();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.upButton = new System.Windows.Forms.Button();
			this.downButton = new System.Windows.Forms.Button();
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
			// periodLabel
			//
			this.periodLabel.AutoSize = true;
			this.periodLabel.Location = new System.Drawing.Point(232, 9);
			this.periodLabel.Name = "lblPeriod_";
			this.periodLabel.TabIndex = 24;
			this.periodLabel.Text = "By:";
			//
			// periodCombo
			//
			this.periodCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.periodCombo.Location = new System.Drawing.Point(260, 5);
			this.periodCombo.Name = "cmbPeriod_";
			this.periodCombo.Size = new System.Drawing.Size(120, 21);
			this.periodCombo.TabIndex = 25;
			//
			// nutrientsLabel
			//
			this.nutrientsLabel.AutoSize = true;
			this.nutrientsLabel.Location = new System.Drawing.Point(388, 9);
			this.nutrientsLabel.Name = "lblNutrients_";
			this.nutrientsLabel.TabIndex = 26;
			this.nutrientsLabel.Text = "Columns:";
			//
			// nutrientList
			//
			this.nutrientList.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.nutrientList.CheckOnClick = true;
			this.nutrientList.IntegralHeight = false;
			this.nutrientList.Location = new System.Drawing.Point(444, 5);
			this.nutrientList.Name = "cmbData_";
			this.nutrientList.Size = new System.Drawing.Size(124, 94);
			this.nutrientList.TabIndex = 27;
			//
			// imageList
			//
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.TransparentColor = System.Drawing.Color.Silver;
			//
			// upButton
			//
			this.upButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.upButton.Location = new System.Drawing.Point(577, 5);
			this.upButton.Name = "btnUp_";
			this.upButton.Size = new System.Drawing.Size(48, 24);
			this.upButton.TabIndex = 31;
			this.upButton.Text = "Up";
			this.upButton.Click += new System.EventHandler(this.OnUpClick);
			//
			// downButton
			//
			this.downButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.downButton.Location = new System.Drawing.Point(577, 34);
			this.downButton.Name = "btnDown_";
			this.downButton.Size = new System.Drawing.Size(48, 24);
			this.downButton.TabIndex = 32;
			this.downButton.Text = "Down";
			this.downButton.Click += new System.EventHandler(this.OnDownClick);
			//
			// infoLabel
			//
			this.infoLabel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.infoLabel.Location = new System.Drawing.Point(8, 84);
			this.infoLabel.Name = "lblInfo_";
			this.infoLabel.Size = new System.Drawing.Size(336, 16);
			this.infoLabel.TabIndex = 28;
			this.infoLabel.Text = "Checked columns, one row per period.";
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
			// NutrientFilter
			//
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.infoLabel,
				this.downButton,
				this.upButton,
				this.nutrientList,
				this.nutrientsLabel,
				this.periodCombo,
				this.periodLabel,
				this.dateControl,
				this.dateRangeCombo,
				this.dateLabel,
				this.refreshButton});
			this.Name = "NutrientFilter";
			this.Size = new System.Drawing.Size(664, 105);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
