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
		TabControl tabs;
		
		/// <summary>
		/// The search panel and the day panel are shown on two tabs.
		/// </summary>
		public DetailPane()
		{
			searchPanel = new FoodSearchPanel(this);
			actionPanel = new ActionPanel(this);
			tabs = new TabControl();
			TabPage searchPage = new TabPage("Search");
			TabPage dayPage = new TabPage("Day");
			searchPanel.Dock = DockStyle.Fill;
			actionPanel.Dock = DockStyle.Fill;
			searchPage.Controls.Add(searchPanel);
			dayPage.Controls.Add(actionPanel);
			tabs.TabPages.Add(searchPage);
			tabs.TabPages.Add(dayPage);
			tabs.Dock = DockStyle.Fill;
			Controls.Add(tabs);
		}
		
		/// <summary>
		/// The status object of the panel on the shown tab.
		/// </summary>
		public object GetStatusBarObject()
		{
			if (tabs.SelectedIndex == 1)
				return actionPanel.GetStatusBarObject();
			return searchPanel.GetStatusBarObject();
		}
		
		public
		FoodListBinder DataSource
		{
			set
			{
				// Both child panels must be given the same binder, or searches and actions would
				// work on different lists.
				searchPanel.Source = value;
				actionPanel.Source = value;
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
