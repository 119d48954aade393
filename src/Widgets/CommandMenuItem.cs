/*
 * A menu item bound to an action id, a tag and an IActionHandler, which it asks whether the action
 * is enabled before running it. The handler must be set before the item is clicked or popped up.
 */
using System;
using System.Windows.Forms;
using Core;

namespace Widgets
{
	public class CommandMenuItem : MenuItem
	{
		private ActionId commandId;

		private object commandTag;

		private IActionHandler handler;

		public CommandMenuItem(ActionId id, IActionHandler handler, object tag) : base()
		{
			this.commandId = id;
			this.handler = handler;
			this.commandTag = tag;
		}

		public ActionId CommandId
		{
			get
			{
				return this.commandId;
			}
			set
			{
				this.commandId = value;
			}
		}

		public object CommandTag
		{
			get
			{
				return this.commandTag;
			}
			set
			{
				this.commandTag = value;
			}
		}

		public IActionHandler Handler
		{
			get
			{
				return this.handler;
			}
			set
			{
				this.handler = value;
			}
		}

		protected override void OnClick(EventArgs e)
		{
			if (this.handler.IsActionEnabled(this, this.commandId, this.commandTag))
			{
				this.handler.DoAction(this, this.commandId, this.commandTag);
			}
		}

		/// <summary>
		/// On popup the item runs its own action when that action is enabled, then refreshes
		/// Enabled and Checked on each child CommandMenuItem from that child's own handler; other
		/// kinds of children are left as they are.
		/// </summary>
		protected override void OnPopup(EventArgs e)
		{
			if (this.handler.IsActionEnabled(this, this.commandId, this.commandTag))
			{
				this.handler.DoAction(this, this.commandId, this.commandTag);
			}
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
