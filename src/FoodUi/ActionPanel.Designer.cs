using System;
using System.Drawing;
using System.Windows.Forms;

namespace FoodUi
{
	public partial class ActionPanel
	{
		/// <summary>
		/// Date selector and show button on top, the day's lines below, the check box at the
		/// bottom.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.dateSelector = new Controls.DateSelector();
			this.submitButton = new Button();
			this.controller = new FoodController();
			this.expandCheckBox = new CheckBox();
			this.toolTip = new ToolTip(this.components);
			this.SuspendLayout();

			this.dateSelector.Location = new Point(4, 6);
			this.dateSelector.Size = new Size(160, 20);
			this.dateSelector.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.dateSelector.TabIndex = 0;
			this.dateSelector.Name = "dateSelector";
			this.dateSelector.ValueChanged += new EventHandler(this.OnDateChanged);

			this.submitButton.Location = new Point(167, 4);
			this.submitButton.Size = new Size(75, 24);
			this.submitButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.submitButton.Text = "&Show";
			this.submitButton.TabIndex = 1;
			this.submitButton.Name = "submitButton";
			this.submitButton.Click += new EventHandler(this.OnSubmitClick);

			this.controller.Location = new Point(4, 34);
			this.controller.Size = new Size(238, 228);
			this.controller.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.controller.TabIndex = 2;
			this.controller.Name = "controller";
			this.controller.ItemActivated += new EventHandler(this.OnApply);

			this.expandCheckBox.Location = new Point(4, 270);
			this.expandCheckBox.Size = new Size(150, 20);
			this.expandCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.expandCheckBox.Text = "Show all &foods";
			this.expandCheckBox.TabIndex = 3;
			this.expandCheckBox.Name = "expandCheckBox";
			this.expandCheckBox.CheckedChanged += new EventHandler(this.OnExpandCheckedChanged);

			this.toolTip.SetToolTip(this.dateSelector, "The day whose foods are listed");
			this.toolTip.SetToolTip(this.submitButton, "List the foods of the day");

			this.KeyDown += new KeyEventHandler(this.OnKeyDown);
			this.Controls.AddRange(new Control[] {this.dateSelector, this.submitButton, this.controller, this.expandCheckBox});
			this.Name = "ActionPanel";
			this.Size = new Size(246, 296);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Changes to the food lines of the shown day list them again.
		/// </summary>
		void FinishSetup()
		{
			App.Model.AppHost.FoodLinesChanged += new App.Model.EntryClearedHandler(OnEntryChanged);
		}

		/// <summary>
		/// A new date can be shown.
		/// </summary>
		void OnDateChanged(object sender, EventArgs e)
		{
			submitButton.Enabled = true;
		}

		/// <summary>
		/// Adds copies of the selected lines to the day the list host shows.
		/// </summary>
		void OnActionClick(object sender, EventArgs e)
		{
			if (binder == null)
				return;
			System.Collections.ArrayList items = controller.GetSelectedItems();
			if (items.Count > 0)
				binder.AddItems(items);
		}

		/// <summary>
		/// Shows the selected day again; with no document there is nothing to show.
		/// </summary>
		public void Reload()
		{
			if (App.Model.AppHost.CurrentDocument != null)
				Submit();
			else
				controller.ShowDay(null, dateSelector.SelectedDate);
		}
	}
}
