using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace App.Views2
{
	/// <summary>
	/// The exercise results list of the detail pane: search results, favourites or the lines of
	/// another day; the exercise twin of the food controller.
	/// </summary>
	public class AdView : Widgets.ScrollPanel, Controls.IStatusBarProvider
	{
		public AdView()
		{
		}

		public void Search(string text, Control invoker)
		{
		}

		public void ShowFavorites(App.Model.Exercise exercise)
		{
		}

		public void ShowDay(App.Model.UserProfile user, DateTime date)
		{
		}

		public void Copy()
		{
		}

		public void SelectAll()
		{
		}

		public object GetStatusBarObject()
		{
			return null;
		}
	}
}
