/*
 * Lets the user look up exercises: text in the search box goes to adView.Search, and an empty box
 * shows favorites instead, with resultLabel naming which list is shown. Adding goes through
 * Accept, from either the add button or the AddExercise action, while Copy and SelectAll are
 * passed on to adView. The favorites check box writes its state into the parent pane's
 * FavoritesOnly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using App.Model;

namespace App.Views2
{
	public partial class ExerciseSearchControl : UserControl, Core.IActionHandler, Controls.IStatusBarProvider
	{
		private ExerciseDetailPane parentPanel;
		private System.Windows.Forms.Label searchLabel;
		private System.Windows.Forms.TextBox searchTextBox;
		private AdView adView;
		private ExerciseLineView lineView;
		private System.Windows.Forms.Button addButton;
		private System.Windows.Forms.CheckBox favoritesCheckBox;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Label resultLabel;

		private System.ComponentModel.IContainer components;

		public ExerciseSearchControl(ExerciseDetailPane parent)
		{
			// Stored before the two initialization calls so it is already set while they run.
			parentPanel = parent;

			InitializeComponent();
			InitializeView();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The given exercise is not used; the list is rebuilt from the current search text.
		/// </summary>
		private void OnExerciseSelected(App.Model.Exercise exercise)
		{
			this.OnSearchChanged(this, EventArgs.Empty);
		}

		public void Clear()
		{
		}

		public ExerciseLineView LineView
		{
			get {return lineView;}
			set {lineView = value;}
		}

		private void OnRefresh(object sender, EventArgs args)
		{
			adView.ScrollIntoView(new Rectangle(0, 0, 0, 0));
			addButton.Enabled = true;
		}

		private void OnAddClick(object sender, EventArgs e)
		{
			this.Accept(this, EventArgs.Empty);
		}

		/// <summary>
		/// Typing "run" calls adView.Search("run", this) and shows "All exercises like 'run':";
		/// clearing the box passes null to ShowFavorites and shows "Favorites:".
		/// </summary>
		private void OnSearchChanged(object sender, EventArgs e)
		{
			if (searchTextBox.Text.Length > 0)
			{
				adView.Search(searchTextBox.Text, this);
				resultLabel.Text = "All exercises like '" + searchTextBox.Text + "':";
			}
			else
			{
				adView.ShowFavorites(null);
				resultLabel.Text = "Favorites:";
			}
		}
		
		public void SetChecked(bool value)
		{
			favoritesCheckBox.Checked = value;
		}

		private void OnFavoritesChanged(object sender, EventArgs e)
		{
			parentPanel.FavoritesOnly = favoritesCheckBox.Checked;
		}

		#region Core.IActionHandler Members

		/// <summary>
		/// Ids other than the three below do nothing here.
		/// </summary>
		public void DoAction(object sender, Core.ActionId id, object tag)
		{
			switch (id)
			{			
				case Core.ActionId.AddExercise:
				{
					this.Accept(this, EventArgs.Empty);
					break;
				}
				case Core.ActionId.Copy:
				{
					adView.Copy();
					break;
				}
				case Core.ActionId.SelectAll:
				{
					adView.SelectAll();
					break;
				}
			}
		}

		/// <summary>
		/// Reports every id as enabled, including ids that DoAction ignores.
		/// </summary>
		public bool IsActionEnabled(object sender, Core.ActionId id, object tag)
		{
			return true;
		}

		public bool IsActionChecked(object sender, Core.ActionId id, object tag)
		{
			return false;
		}

		#endregion
	}
}
