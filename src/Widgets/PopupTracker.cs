/*
 * A single shared instance, created on first use of Instance, keeps a list of popups and adds
 * itself as an application message filter when it is created.
 */
using System.Collections;
using System.Windows.Forms;

namespace Widgets
{
	public partial class PopupTracker : IMessageFilter
	{
		private static PopupTracker instance;

		private ArrayList popups;

		private PopupTracker()
		{
			this.popups = new ArrayList();
			Application.AddMessageFilter(this);
		}

		public static PopupTracker Instance
		{
			get
			{
				if (PopupTracker.instance == null)
				{
					PopupTracker.instance = new PopupTracker();
				}
				return PopupTracker.instance;
			}
		}
	}
}
