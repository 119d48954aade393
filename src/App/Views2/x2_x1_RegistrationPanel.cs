using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;
using App.Model;

namespace App.Views2
{
	public class ExerciseDetailPane : Panel, Core.IActionHandler
	{
		private ExerciseSearchControl searchControl;
		private ExerciseEntryControl entryControl;
		private bool favoritesOnly = false;
		private TabControl tabControl;

		/// <summary>
		/// The search and the day's entry control each sit on a tab of their own.
		/// </summary>
		public ExerciseDetailPane()
		{
			searchControl = new ExerciseSearchControl(this);
			entryControl = new ExerciseEntryControl(this);
			searchControl.Dock = DockStyle.Fill;
			entryControl.Dock = DockStyle.Fill;
			tabControl = new TabControl();
			tabControl.Dock = DockStyle.Fill;
			TabPage searchPage = new TabPage("Search");
			searchPage.Controls.Add(searchControl);
			TabPage entryPage = new TabPage("Log");
			entryPage.Controls.Add(entryControl);
			tabControl.TabPages.Add(searchPage);
			tabControl.TabPages.Add(entryPage);
			Controls.Add(tabControl);
		}

		/// <summary>
		/// Actions go to the control on the tab shown.
		/// </summary>
		Core.IActionHandler ActiveControl
		{
			get
			{
				if (tabControl.SelectedIndex == 0)
					return searchControl;
				return entryControl;
			}
		}

		public void DoAction(object sender, Core.ActionId id, object tag)
		{
			ActiveControl.DoAction(sender, id, tag);
		}

		public bool IsActionEnabled(object sender, Core.ActionId id, object tag)
		{
			return ActiveControl.IsActionEnabled(sender, id, tag);
		}

		public bool IsActionChecked(object sender, Core.ActionId id, object tag)
		{
			return ActiveControl.IsActionChecked(sender, id, tag);
		}

		/// <summary>
		/// The object selected in the control on the tab shown.
		/// </summary>
		public object GetStatusBarObject()
		{
			if (tabControl.SelectedIndex == 0)
				return searchControl.GetStatusBarObject();
			return entryControl.GetStatusBarObject();
		}

		/// <summary>
		/// Only a setter is provided. The same view is handed to both child controls so they share
		/// it.
		/// </summary>
		public ExerciseLineView LineView
		{
			set {searchControl.IDataBound = value; entryControl.LineView = value;}
		}
		
		public void Reset()
		{
			searchControl.Clear();
			entryControl.ResetView();
		}
		
		/// <summary>
		/// The setter pushes the value into both children's check boxes. Their change handlers set
		/// this property again, and the second pass writes the same value, so the round trip does
		/// not change the result.
		/// </summary>
		public bool FavoritesOnly
		{
			get {return favoritesOnly;}
			set {favoritesOnly = value; searchControl.Calculator(favoritesOnly); entryControl.SetChecked(favoritesOnly);}
		}
	}

	public partial class ExerciseEntryControl : UserControl, Core.IActionHandler, Controls.IStatusBarProvider
	{	
		private ExerciseDetailPane parentPanel;
		private AdView adView;
		private ExerciseLineView lineView;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.ToolTip toolTip;
		private Controls.DateSelector datePicker;
		private System.Windows.Forms.CheckBox favoritesCheckBox;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The parent must be set before InitializeView so the check box handler can reach it.
		/// </summary>
		public ExerciseEntryControl(ExerciseDetailPane parent)
		{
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

		public ExerciseLineView LineView
		{
			get {return lineView;}
			set {lineView = value;}
		}

		private void OnEntryChanged(App.Model.UserProfile user, App.Model.DayEntry entry)
		{
			// Only changes to the shown date cause a redraw. Edits to other days are ignored here.
			if (Core.CommonHelpers.CompareDates(entry.Date, datePicker.SelectedDate) == 0)
			{
				ResetView();
			}
		}

		private void OnRefresh(object sender, EventArgs args)
		{
			ResetView();
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode) 
			{
				case Keys.Enter : 
				{
					this.Accept(this, EventArgs.Empty);
					break;
				}
			}
		}

		private void OnOkClick(object sender, EventArgs e)
		{
			this.Accept(this, EventArgs.Empty);
		}
		
		public void SetChecked(bool value)
		{
			favoritesCheckBox.Checked = value;
		}

		/// <summary>
		/// Routes through the panel so the search control's box follows this one.
		/// </summary>
		private void OnFavoritesChanged(object sender, EventArgs e)
		{
			parentPanel.FavoritesOnly = favoritesCheckBox.Checked;
		}

		#region Core.IActionHandler Members

		/// <summary>
		/// Actions other than these three are ignored.
		/// </summary>
		public void DoAction(object sender, Core.ActionId id, object tag)
		{
			switch (id)
			{			
				case Core.ActionId.RemoveFood:
				{
					this.Accept(this, EventArgs.Empty);
					break;
				}
				case Core.ActionId.ZoomReset:
				{
					adView.Copy();
					break;
				}
				case Core.ActionId.Settings:
				{
					adView.SelectAll();
					break;
				}
			}
		}

		/// <summary>
		/// Every action is reported enabled and none as checked, whatever the id.
		/// </summary>
		public bool IsActionEnabled(object sender, Core.ActionId id, object tag)
		{
			bool enabled = true;
			return enabled;
		}

		public bool IsActionChecked(object sender, Core.ActionId id, object tag)
		{
			bool flag = false;
			return flag;
		}

		#endregion

		#region Controls.IStatusBarProvider Members

		public object GetStatusBarObject()
		{
			object obj = adView.GetStatusBarObject();
			return obj;
		}

		#endregion
	}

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
		/// Selecting an exercise reruns the current search or favorites view so the list reflects
		/// the selection.
		/// </summary>
		private void OnExerciseSelected(App.Model.Exercise exercise)
		{
			this.OnSearchChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Does nothing, so Reset leaves the search text and results as they are.
		/// </summary>
		public void Clear()
		{
		}

		public ExerciseLineView IDataBound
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
		/// Empty text shows favorites instead of searching everything. The label quotes the text as
		/// typed.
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
		
		/// <summary>
		/// Only sets the check box; its change handler then pushes the value back through the
		/// panel.
		/// </summary>
		public void Calculator(bool value)
		{
			favoritesCheckBox.Checked = value;
		}

		private void OnFavoritesChanged(object sender, EventArgs e)
		{
			parentPanel.FavoritesOnly = favoritesCheckBox.Checked;
		}

		#region Core.IActionHandler Members

		public void DoAction(object sender, Core.ActionId id, object tag)
		{
			switch (id)
			{			
				case Core.ActionId.RemoveFood:
				{
					this.Accept(this, EventArgs.Empty);
					break;
				}
				case Core.ActionId.ZoomReset:
				{
					adView.Copy();
					break;
				}
				case Core.ActionId.Settings:
				{
					adView.SelectAll();
					break;
				}
			}
		}

		public bool IsActionEnabled(object sender, Core.ActionId id, object tag)
		{
			bool enabled = true;
			return enabled;
		}

		public bool IsActionChecked(object sender, Core.ActionId id, object tag)
		{
			bool flag = false;
			return flag;
		}

		#endregion
	}
}
