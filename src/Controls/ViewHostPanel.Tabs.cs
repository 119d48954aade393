using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Core;

namespace Controls {
	/// <summary>
	/// The navigator: one tab per view, in view order; a click activates that view.
	/// </summary>
	public partial class ViewHostPanel {
		private Widgets.TabStrip tabStrip;

		public ViewHostPanel() {
			tabStrip = new Widgets.TabStrip();
			tabStrip.Dock = DockStyle.Fill;
			this.Width = 110;
			this.Controls.Add(tabStrip);
		}

		public void SetViews(ArrayList views) {
			tabStrip.Tabs.Clear();
			Core.View[] ordered = new Core.View[views.Count];
			foreach (Core.View view in views)
				ordered[view.Order] = view;
			foreach (Core.View view in ordered) {
				Widgets.TabStrip.TabItem item = new Widgets.TabStrip.TabItem(view.Caption, view.Icon);
				item.Tag = view;
				tabStrip.Tabs.Add(item);
			}
			tabStrip.SelectedIndexChanged += new EventHandler(this.OnHostClicked);
		}

		/// <summary>
		/// The view of the highlighted tab, or null when there are no tabs.
		/// </summary>
		public Core.View SelectedView {
			get {
				if (tabStrip.Tabs.Count == 0)
					return null;
				return (Core.View)tabStrip.SelectedTab.Tag;
			}
		}
	}
}
