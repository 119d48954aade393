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
		private Widgets.TabStrip workbook;

		public ViewHostPanel() {
			workbook = new Widgets.TabStrip();
			workbook.Dock = DockStyle.Fill;
			this.Width = 110;
			this.Controls.Add(workbook);
		}

		public void SetViews(ArrayList views) {
			workbook.Tabs.Clear();
			Core.View[] ordered = new Core.View[views.Count];
			foreach (Core.View view in views)
				ordered[view.Order] = view;
			foreach (Core.View view in ordered) {
				Widgets.TabStrip.TabItem item = new Widgets.TabStrip.TabItem(view.Caption, view.Icon);
				item.Tag = view;
				workbook.Tabs.Add(item);
			}
			workbook.SelectedIndexChanged += new EventHandler(this.OnHostClicked);
		}

		/// <summary>
		/// The view of the highlighted tab, or null when there are no tabs.
		/// </summary>
		public Core.View SelectedView {
			get {
				if (workbook.Tabs.Count == 0)
					return null;
				return (Core.View)workbook.SelectedTab.Tag;
			}
		}
	}
}
