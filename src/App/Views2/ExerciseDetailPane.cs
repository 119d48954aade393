/*
 * A panel that puts the exercise search control and the day entry control on two tabs. It forwards
 * action commands and status bar queries to whichever tab is selected. Both children get this pane
 * as their parent. The pane pushes the same line grid and the favourites-only flag to both
 * children so they stay in step. Each child's checkbox writes back through FavoritesOnly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using App.Model;

namespace App.Views2
{
	public class ExerciseDetailPane : Panel, Core.IActionHandler
	{
		private ExerciseSearchControl searchControl;
		private ExerciseEntryControl entryControl;
		/// <summary>
		/// Backs FavoritesOnly; the checkboxes of both children mirror it.
		/// </summary>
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
				// Index 0 is the search page, added first in the constructor. Any other index,
				// including -1 when no tab is selected, goes to the entry control.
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

		public ExerciseLineView LineView
		{
			// Write-only; both children get the same grid, so an add from either tab goes to the
			// day that grid shows.
			set {searchControl.LineView = value; entryControl.LineView = value;}
		}
		
		public void Reset()
		{
			searchControl.Clear();
			entryControl.ResetView();
		}
		
		public bool FavoritesOnly
		{
			get {return favoritesOnly;}
			// The entry control's checkbox handler writes back into this setter. The loop stops
			// there because setting a checkbox to the value it already has raises no
			// CheckedChanged.
			set {favoritesOnly = value; searchControl.SetChecked(favoritesOnly); entryControl.SetChecked(favoritesOnly);}
		}
	}
}
