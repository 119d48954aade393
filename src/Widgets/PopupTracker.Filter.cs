using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Widgets
{
	public partial class PopupTracker
	{
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_RBUTTONDOWN = 0x0204;
		private const int WM_MBUTTONDOWN = 0x0207;
		private const int WM_NCLBUTTONDOWN = 0x00A1;
		private const int WM_NCRBUTTONDOWN = 0x00A4;
		private const int WM_NCMBUTTONDOWN = 0x00A7;

		public void Register(DropDownForm popup)
		{
			if (!this.popups.Contains(popup))
			{
				this.popups.Add(popup);
			}
		}

		public void Unregister(DropDownForm popup)
		{
			this.popups.Remove(popup);
		}

		/// <summary>
		/// A mouse press outside a shown popup and outside the control that opened it hides that
		/// popup. The message itself always goes on to its target.
		/// </summary>
		public bool PreFilterMessage(ref Message m)
		{
			if (this.popups.Count == 0)
			{
				return false;
			}
			switch (m.Msg)
			{
				case WM_LBUTTONDOWN:
				case WM_RBUTTONDOWN:
				case WM_MBUTTONDOWN:
				case WM_NCLBUTTONDOWN:
				case WM_NCRBUTTONDOWN:
				case WM_NCMBUTTONDOWN:
					Point p = Control.MousePosition;
					// Hiding a popup unregisters it, so the loop runs over a copy.
					foreach (DropDownForm popup in (ArrayList)this.popups.Clone())
					{
						if (popup.Bounds.Contains(p))
						{
							continue;
						}
						if (popup.Invoker != null && popup.Invoker.RectangleToScreen(popup.Invoker.ClientRectangle).Contains(p))
						{
							continue;
						}
						popup.Hide();
					}
					break;
			}
			return false;
		}
	}
}
