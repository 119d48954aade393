/*
 * A submenu that, each time it opens, sets Enabled and Checked on every child CommandMenuItem from
 * that item's handler, without running any action.
 */
using System;
using System.Windows.Forms;

namespace Widgets
{
	public class PopupMenu : MenuItem
	{
		public PopupMenu(string s) : base(s)
		{
		}

		protected override void OnPopup(EventArgs e)
		{
			foreach (MenuItem menuItem in this.MenuItems)
			{
				if (menuItem is CommandMenuItem)
				{
					CommandMenuItem item = (CommandMenuItem)menuItem;
					item.Enabled = item.Handler.IsActionEnabled(item, item.CommandId, item.CommandTag);
					item.Checked = item.Handler.IsActionChecked(item, item.CommandId, item.CommandTag);
				}
			}
		}
	}
}
