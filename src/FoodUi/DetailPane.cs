using System.Windows.Forms;

namespace FoodUi
{
	/// <summary>
	/// Holds the search and action panels and keeps their expand check boxes in step with one
	/// shared flag.
	/// </summary>
	public
	class DetailPane: Panel
	{
		FoodSearchPanel searchPanel;
		ActionPanel actionPanel;
		
		bool expanded;
		
		public
		FoodListBinder DataSource
		{
			set
			{
				// Both child panels must be given the same binder, or searches and actions would
				// work on different lists.
				searchPanel.SetBinder(value);
				actionPanel.SetBinder(value);
			}
		}

		public
		void ReloadActions()
		{
			actionPanel.Reload();
		}
	
		public
		bool IsExpanded
		{
			get
			{
				return expanded;
			}
			set
			{
				// The flag is stored before the check boxes are set. Setting a box fires its
				// handler, which writes back into IsExpanded, and the value is unchanged by then.
				expanded = value;
				searchPanel.SetChecked(expanded);
				actionPanel.SetChecked(expanded);
			}
		}
	}
}
