/*
 * Panel whose tab strip follows the current view: clicking a tab passes that tab's Tag, cast to
 * Core.View, to the main window, and BindView unhooks this handler while it sets the tab.
 */
using System;
using System.Windows.Forms;
using App.Model;
using Core;

namespace Controls {
	public partial class ViewHostPanel : Panel {
		public void BindView(Core.View view) {
			tabStrip.SelectedIndexChanged -= new EventHandler(this.OnHostClicked);
			tabStrip.SelectedIndex = view.Order;
			tabStrip.SelectedIndexChanged += new EventHandler(this.OnHostClicked);
		}

		public void OnHostClicked(object sender, EventArgs args) {
			AppHost.MainWindow.SelectView((Core.View)tabStrip.SelectedTab.Tag);
		}

		public void HidePanel(object sender, EventArgs args) {
			this.Hide();
		}
	}
}
