using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace App.Views2
{
	public partial class ExerciseEntryControl
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.datePicker = new Controls.DateSelector();
			this.adView = new AdView();
			this.favoritesCheckBox = new System.Windows.Forms.CheckBox();
			this.okButton = new System.Windows.Forms.Button();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();

			this.datePicker.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.datePicker.Location = new Point(4, 5);
			this.datePicker.Size = new Size(232, 20);
			this.datePicker.ValueChanged += new EventHandler(this.OnRefresh);
			this.toolTip.SetToolTip(this.datePicker, "The day whose exercises are listed");

			this.adView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.adView.Location = new Point(4, 32);
			this.adView.Size = new Size(232, 184);
			this.adView.Activated += new EventHandler(this.OnOkClick);
			this.adView.KeyDown += new KeyEventHandler(this.OnKeyDown);

			this.favoritesCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.favoritesCheckBox.Location = new Point(4, 224);
			this.favoritesCheckBox.Size = new Size(140, 20);
			this.favoritesCheckBox.Text = "&Favorites only";
			this.favoritesCheckBox.CheckedChanged += new EventHandler(this.OnFavoritesChanged);
			this.toolTip.SetToolTip(this.favoritesCheckBox, "Search only the exercises already in use");

			this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.okButton.Location = new Point(161, 222);
			this.okButton.Size = new Size(75, 23);
			this.okButton.Text = "&Add...";
			this.okButton.Click += new EventHandler(this.OnOkClick);
			this.toolTip.SetToolTip(this.okButton, "Add the selected exercises to the day");

			this.Controls.Add(this.datePicker);
			this.Controls.Add(this.adView);
			this.Controls.Add(this.favoritesCheckBox);
			this.Controls.Add(this.okButton);
			this.Name = "ExerciseEntryControl";
			this.Size = new Size(240, 250);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The list follows edits to the picked day and the document being replaced.
		/// </summary>
		private void InitializeView()
		{
			App.Model.AppHost.ExerciseLinesChanged += new App.Model.EntryCompletedHandler(OnEntryChanged);
			App.Model.AppHost.Reloaded += new App.Model.RefreshHandler(ResetView);
			ResetView();
		}

		/// <summary>
		/// Lists the current user's exercise lines of the picked day.
		/// </summary>
		public void ResetView()
		{
			App.Model.Document document = App.Model.AppHost.CurrentDocument;
			adView.ShowDay(document == null ? null : document.GetCurrentUser(), datePicker.SelectedDate);
		}

		/// <summary>
		/// Adds each selected exercise to the line grid's day, asking its minutes first.
		/// </summary>
		public void Accept(object sender, EventArgs e)
		{
			if (lineView != null)
				lineView.AddExercises(adView.GetSelectedExercises());
		}
	}
}
