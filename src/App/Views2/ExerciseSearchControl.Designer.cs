using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace App.Views2
{
	public partial class ExerciseSearchControl
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.searchLabel = new System.Windows.Forms.Label();
			this.searchTextBox = new System.Windows.Forms.TextBox();
			this.resultLabel = new System.Windows.Forms.Label();
			this.adView = new AdView();
			this.addButton = new System.Windows.Forms.Button();
			this.favoritesCheckBox = new System.Windows.Forms.CheckBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();

			this.searchLabel.Location = new Point(4, 8);
			this.searchLabel.Size = new Size(48, 16);
			this.searchLabel.Text = "&Search:";

			this.searchTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.searchTextBox.Location = new Point(54, 5);
			this.searchTextBox.Size = new Size(182, 20);
			this.searchTextBox.TextChanged += new EventHandler(this.OnSearchChanged);
			this.toolTip.SetToolTip(this.searchTextBox, "Type part of an exercise name");

			this.resultLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.resultLabel.Location = new Point(4, 32);
			this.resultLabel.Size = new Size(232, 16);
			this.resultLabel.Text = "Favorites:";

			this.adView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.adView.Location = new Point(4, 50);
			this.adView.Size = new Size(232, 166);
			this.adView.ResultsReplaced += new EventHandler(this.OnRefresh);
			this.adView.Activated += new EventHandler(this.OnAddClick);

			this.favoritesCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.favoritesCheckBox.Location = new Point(4, 224);
			this.favoritesCheckBox.Size = new Size(140, 20);
			this.favoritesCheckBox.Text = "&Favorites only";
			this.favoritesCheckBox.CheckedChanged += new EventHandler(this.OnFavoritesChanged);
			this.favoritesCheckBox.CheckedChanged += new EventHandler(this.OnFavoritesOnlyChanged);
			this.toolTip.SetToolTip(this.favoritesCheckBox, "Search only the exercises already in use");

			this.addButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.addButton.Location = new Point(161, 222);
			this.addButton.Size = new Size(75, 23);
			this.addButton.Text = "&Add...";
			this.addButton.Click += new EventHandler(this.OnAddClick);
			this.toolTip.SetToolTip(this.addButton, "Add the selected exercises to the day");

			this.Controls.Add(this.searchLabel);
			this.Controls.Add(this.searchTextBox);
			this.Controls.Add(this.resultLabel);
			this.Controls.Add(this.adView);
			this.Controls.Add(this.favoritesCheckBox);
			this.Controls.Add(this.addButton);
			this.Name = "ExerciseSearchControl";
			this.Size = new Size(240, 250);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Catalogue changes and a new document rerun the search; the favourites are shown first.
		/// </summary>
		private void InitializeView()
		{
			App.Model.AppHost.ExerciseAdded += new App.Model.ExerciseAddedHandler(OnExerciseSelected);
			App.Model.AppHost.ExerciseRemoved += new App.Model.ExerciseRemovedHandler(OnExerciseSelected);
			App.Model.AppHost.ExerciseUpdated += new App.Model.ExerciseSelectedHandler(OnExerciseSelected);
			App.Model.AppHost.Reloaded += new App.Model.RefreshHandler(OnDocumentChanged);
			this.OnSearchChanged(this, EventArgs.Empty);
		}

		void OnDocumentChanged()
		{
			this.OnSearchChanged(this, EventArgs.Empty);
		}

		void OnFavoritesOnlyChanged(object sender, EventArgs e)
		{
			adView.FavoritesOnly = favoritesCheckBox.Checked;
			this.OnSearchChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Adds each selected exercise to the line grid's day, asking its minutes first.
		/// </summary>
		public void Accept(object sender, EventArgs e)
		{
			if (lineView != null)
				lineView.AddExercises(adView.GetSelectedExercises());
		}

		public object GetStatusBarObject()
		{
			return adView.GetStatusBarObject();
		}
	}
}
