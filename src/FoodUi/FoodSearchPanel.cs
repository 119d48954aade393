/*
 * Runs the Search tab of a DetailPane. Each change of the search text, and each OnFoodChanged,
 * runs the search again and sets the result label. One character is labelled as favorites, longer
 * text as all foods, and empty text shows the favorites through ShowFood(null). The expand check
 * box is kept in step with the day panel through the owner's IsExpanded. AddFood, Copy and
 * SelectAll arrive through the action handler.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace FoodUi
{
	public
	partial class FoodSearchPanel: UserControl, Core.IActionHandler, Controls.IStatusBarProvider
	{
		DetailPane owner;
		Label searchLabel;
		TextBox searchBox;
		FoodController controller;
		
		FoodListBinder binder;
		
		Button addButton;
		CheckBox expandCheckBox;
		ToolTip toolTip;
		Label resultLabel;
		
		IContainer components;

		public
		FoodSearchPanel(DetailPane parent)
		{
			owner = parent;
			this.InitializeComponent();
			FinishSetup();
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null)
					components.Dispose();
			
			base.Dispose(disposing);
		}

		void OnFoodChanged(App.Model.Food food)
		{
			// A changed food runs the search again for the current text.
			OnSearchTextChanged(this, EventArgs.Empty);
		}

		public 
		FoodListBinder Source
		{
			get
			{
				return binder;
			}
			
			set
			{
				binder = value;
				
			}
		}
		
		void OnListCleared(object sender, EventArgs args)
		{
			// Scrolls to an empty rectangle at the origin and enables the add button again.
			controller.ScrollIntoView(new System.Drawing.Rectangle(0, 0, 0, 0));
			addButton.Enabled = true;
		}
		void OnListActivated(object sender, EventArgs e)
		{
			OnAddFood(this, EventArgs.Empty);
		}
		void OnSearchTextChanged(object sender, EventArgs e)
		{
			// Typing "a" calls Search("a") and labels the results "Favorites like 'a':"; typing
			// "ap" calls the same Search but labels them "All foods like 'ap':".
			if (searchBox.Text.Length == 1)
			{
				controller.Search(searchBox.Text, this);
				resultLabel.Text = "Favorites like '"+searchBox.Text+"':";
			}
			else if (searchBox.Text.Length > 0)
			{
				controller.Search(searchBox.Text, this);
				resultLabel.Text = "All foods like '"+searchBox.Text+"':";
			}
			else
			{
				// With no text, the controller is given no food and the label reads plain
				// "Favorites:".
				controller.ShowFood(null);
				resultLabel.Text = "Favorites:";
			}
		}
	
		
		
		public
		void SetChecked(bool value)
		{
			// As in ActionPanel, the CheckedChanged round trip through the owner stops because
			// setting the same value raises no event.
			expandCheckBox.Checked = value;
		}
		
		void OnExpandCheckedChanged(object sender, EventArgs e)
		{
			owner.IsExpanded = expandCheckBox.Checked;
		}

        #region Core.IActionHandler Members

		public
		void DoAction(object sender, Core.ActionId id, object tag)
		{
			switch (id)
			{
				// AddFood adds the selected foods, the same action as activating a list item.
				case Core.ActionId.AddFood:
					OnAddFood(this, EventArgs.Empty);
					break;
				case Core.ActionId.Copy:
					controller.Copy();
					break;
				case Core.ActionId.SelectAll:
					controller.SelectAll();
					break;
				
			}
		}

		public
		bool IsActionEnabled(object sender, Core.ActionId id, object tag)
		{
			// Every action is reported as enabled, and none as checked.
			return true;
		}

		public
		bool IsActionChecked(object sender, Core.ActionId id, object tag)
		{
			return false;
		}
        #endregion
	}
}
