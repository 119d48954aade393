using System;
using System.Drawing;
using System.Windows.Forms;
using App.Model;

namespace App.Views
{
	/// <summary>
	/// A plain help window: how to reach the help and the views, with an OK button.
	/// </summary>
	public class HelpForm : Widgets.ButtonDialog
	{
		private Label lblText;

		public HelpForm()
		{
			this.lblText = new Label();
			this.SuspendLayout();
			this.lblText.Location = new Point(12, 12);
			this.lblText.Size = new Size(362, 240);
			this.lblText.Text = AppHost.AppName + " " + AppHost.AppVersion + "\n\n"
				+ "Help > Contents opens the help file (DietOrganizerHelp.chm beside the program) at the page of the current view.\n\n"
				+ "The navigator on the left, the View menu and Ctrl+F1 to Ctrl+F7 switch between the views.";
			this.Controls.Add(this.lblText);
			this.ClientSize = new Size(386, 303);
			this.Name = "HelpForm";
			this.Text = AppHost.AppName + " Help";
			this.DeleteBtn.Visible = false;
			this.ResumeLayout(false);
		}
	}
}
