using System;
using System.Windows.Forms;
using App.Model;
using Core;

namespace Controls {
	public partial class ViewHostPanel : Panel {
		public void BindView(Core.View view) {
			// Unsubscribing first keeps repeated binds from adding the handler twice.
			workbook.x0 -= new EventHandler(this.OnHostClicked);
			workbook.x2 = view.Order;
			workbook.x0 += new EventHandler(this.OnHostClicked);
		}

		public void OnHostClicked(object sender, EventArgs args) {
			AppHost.x73().x43((Core.View)workbook.x3.x0);
		}

		public void HidePanel(object sender, EventArgs args) {
			this.Hide();
		}
	}
}
