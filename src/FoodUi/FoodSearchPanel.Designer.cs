using System;
using System.Drawing;
using System.Windows.Forms;

namespace FoodUi
{
	public partial class FoodSearchPanel
	{
		/// <summary>
		/// Search box on top, the result list below it, then the check box and the add button.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.searchLabel = new Label();
			this.searchBox = new TextBox();
			this.resultLabel = new Label();
			this.controller = new FoodController();
			this.expandCheckBox = new CheckBox();
			this.addButton = new Button();
			this.toolTip = new ToolTip(this.components);
			this.SuspendLayout();

			this.searchLabel.Location = new Point(4, 6);
			this.searchLabel.Size = new Size(50, 20);
			this.searchLabel.Text = "&Search:";
			this.searchLabel.TextAlign = ContentAlignment.MiddleLeft;
			this.searchLabel.Name = "searchLabel";

			this.searchBox.Location = new Point(56, 6);
			this.searchBox.Size = new Size(186, 20);
			this.searchBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.searchBox.TabIndex = 0;
			this.searchBox.Name = "searchBox";
			this.searchBox.TextChanged += new EventHandler(this.OnSearchTextChanged);
			this.searchBox.TextChanged += new EventHandler(this.OnSearchCaption);
			this.searchBox.KeyDown += new KeyEventHandler(this.OnSearchKeyDown);

			this.resultLabel.Location = new Point(4, 30);
			this.resultLabel.Size = new Size(238, 18);
			this.resultLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.resultLabel.Text = "Favorites:";
			this.resultLabel.Name = "resultLabel";

			this.controller.Location = new Point(4, 50);
			this.controller.Size = new Size(238, 212);
			this.controller.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.controller.TabIndex = 1;
			this.controller.Name = "controller";

			this.expandCheckBox.Location = new Point(4, 270);
			this.expandCheckBox.Size = new Size(150, 20);
			this.expandCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.expandCheckBox.Text = "Show all &foods";
			this.expandCheckBox.TabIndex = 2;
			this.expandCheckBox.Name = "expandCheckBox";
			this.expandCheckBox.CheckedChanged += new EventHandler(this.OnExpandCheckedChanged);
			this.expandCheckBox.CheckedChanged += new EventHandler(this.OnShowAllChanged);

			this.addButton.Location = new Point(167, 268);
			this.addButton.Size = new Size(75, 24);
			this.addButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.addButton.Text = "&Add";
			this.addButton.TabIndex = 3;
			this.addButton.Name = "addButton";
			this.addButton.Click += new EventHandler(this.OnAddFood);

			this.toolTip.SetToolTip(this.searchBox, "One letter searches the favorites, more letters all foods");
			this.toolTip.SetToolTip(this.expandCheckBox, "List all foods, not only the favorites");
			this.toolTip.SetToolTip(this.addButton, "Add the selected foods to the day");

			this.Controls.AddRange(new Control[] {this.searchLabel, this.searchBox, this.resultLabel,
				this.controller, this.expandCheckBox, this.addButton});
			this.Name = "FoodSearchPanel";
			this.Size = new Size(246, 296);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The list follows catalogue changes and new documents, and starts on the favorites.
		/// </summary>
		void FinishSetup()
		{
			controller.ResultsReplaced += new EventHandler(OnListCleared);
			controller.ResultsReplaced += new EventHandler(OnResultsShown);
			controller.ItemActivated += new EventHandler(OnListActivated);
			App.Model.AppHost.FoodUpdated += new App.Model.FoodRemovedHandler(OnFoodChanged);
			App.Model.AppHost.FoodRemoved += new App.Model.FoodSelectedHandler(OnFoodChanged);
			App.Model.AppHost.FoodAdded += new App.Model.FoodChangedHandler(OnFoodChanged);
			App.Model.AppHost.Reloaded += new App.Model.RefreshHandler(OnDocumentChanged);
			OnSearchTextChanged(this, EventArgs.Empty);
		}

		void OnDocumentChanged()
		{
			OnSearchTextChanged(this, EventArgs.Empty);
			OnSearchCaption(this, EventArgs.Empty);
		}

		/// <summary>
		/// While all foods are listed, the caption says so instead of naming the favorites.
		/// </summary>
		void OnSearchCaption(object sender, EventArgs e)
		{
			if (controller.ShowAll)
				resultLabel.Text = resultLabel.Text.Replace("Favorites", "All foods");
		}

		/// <summary>
		/// The add button only works with something in the list.
		/// </summary>
		void OnResultsShown(object sender, EventArgs e)
		{
			addButton.Enabled = controller.GetStatusBarObject() != null;
		}

		void OnShowAllChanged(object sender, EventArgs e)
		{
			controller.ShowAll = expandCheckBox.Checked;
			OnSearchTextChanged(this, EventArgs.Empty);
			OnSearchCaption(this, EventArgs.Empty);
		}

		/// <summary>
		/// Enter adds the current result; Down moves into the result list.
		/// </summary>
		void OnSearchKeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Return:
					OnAddFood(this, EventArgs.Empty);
					e.Handled = true;
					break;
				case Keys.Down:
					controller.Controls[0].Controls[0].Focus();
					e.Handled = true;
					break;
			}
		}

		/// <summary>
		/// Adds the selected results to the shown day, asking the quantity and unit of each food.
		/// </summary>
		void OnAddFood(object sender, EventArgs e)
		{
			if (binder == null)
				return;
			System.Collections.ArrayList items = controller.GetSelectedItems();
			if (items.Count > 0)
				binder.AddItems(items);
		}

		public object GetStatusBarObject()
		{
			return controller.GetStatusBarObject();
		}
	}
}
