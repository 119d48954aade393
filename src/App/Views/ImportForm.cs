/*
 * Builds a fixed 386 by 180 import dialog on the shared button dialog base, adding one 362 by 120
 * label at 12,12.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using App.Model;

namespace App.Views
{
	/// <summary>
	/// A plain import window with OK and Cancel.
	/// </summary>
	public class ImportForm : Widgets.ButtonDialog
	{
		private Label lblText;

		public ImportForm()
		{
			this.lblText = new Label();
			// Layout is suspended while the label and size are set; ResumeLayout(false) ends this
			// without forcing an immediate layout pass.
			this.SuspendLayout();
			this.lblText.Location = new Point(12, 12);
			this.lblText.Size = new Size(362, 120);
			this.lblText.Text = "Import";
			this.Controls.Add(this.lblText);
			this.ClientSize = new Size(386, 180);
			this.Name = "ImportForm";
			this.Text = "Import";
			this.ResumeLayout(false);
		}
	}
}
