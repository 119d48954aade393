using System;
using System.Drawing;
using System.Windows.Forms;
using App.Model;

namespace App.Views
{
	/// <summary>
	/// A plain help window with an OK button.
	/// </summary>
	public class HelpForm : Widgets.ButtonDialog
	{
		public HelpForm()
		{
			this.SuspendLayout();
			this.ClientSize = new Size(386, 180);
			this.Name = "HelpForm";
			this.Text = AppHost.AppName + " Help";
			this.DeleteBtn.Visible = false;
			this.ResumeLayout(false);
		}
	}
}
