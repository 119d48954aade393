/*
 * Dialog base with a button strip docked at the bottom: OK, Cancel and Help sit on the right with
 * 6-pixel spacers between them, and a hidden Delete button sits on the left. Each button raises
 * its event when it has a subscriber and otherwise falls back to a default action, so subclasses
 * can take over closing or help.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlClient;
using System.ComponentModel;

namespace Widgets
{
	public class ButtonDialog : BaseDialog
	{
		public event EventHandler OkClicked;
		public event EventHandler CancelClicked;
		public event EventHandler HelpClicked;
		public event EventHandler DeleteClicked;

		private System.Windows.Forms.Panel pnlButtons;
		protected System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Panel pnlSpacer1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Panel pnlSpacer2;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.Button btnDelete;
		protected HelpProvider helpProvider;
		private System.ComponentModel.IContainer components = null;

		public ButtonDialog()
		{
			InitializeComponent();
			// The help file is looked up in the folder of the running executable.
			helpProvider.HelpNamespace = Application.StartupPath + "\\DietOrganizerHelp.chm";
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			pnlButtons = new Panel();
			btnDelete = new System.Windows.Forms.Button();
			okButton = new System.Windows.Forms.Button();
			pnlSpacer1 = new Panel();
			btnCancel = new System.Windows.Forms.Button();
			pnlSpacer2 = new Panel();
			btnHelp = new System.Windows.Forms.Button();
			helpProvider = new HelpProvider();

			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();

			this.pnlButtons.Controls.AddRange(new System.Windows.Forms.Control[] {this.btnDelete,
																			this.okButton, 
																			this.pnlSpacer1,
																			this.btnCancel,
																			this.pnlSpacer2,
																			this.btnHelp});
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.DockPadding.All = 8;
			this.pnlButtons.Location = new System.Drawing.Point(0, 263);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(386, 40);
			this.pnlButtons.TabIndex = 100;

			this.btnDelete.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnDelete.Location = new System.Drawing.Point(8, 8);
			this.btnDelete.Name = "btnDelete_";
			this.btnDelete.Size = new System.Drawing.Size(72, 24);
			this.btnDelete.TabIndex = 5;
			this.btnDelete.Text = "Delete...";
			this.btnDelete.Visible = false;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);

			this.okButton.Dock = System.Windows.Forms.DockStyle.Right;
			this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okButton.Location = new System.Drawing.Point(150, 8);
			this.okButton.Name = "btnOK";
			this.okButton.Size = new System.Drawing.Size(72, 24);
			this.okButton.TabIndex = 0;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);

			this.pnlSpacer1.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlSpacer1.Location = new System.Drawing.Point(222, 8);
			this.pnlSpacer1.Name = "pnlSpacer1";
			this.pnlSpacer1.Size = new System.Drawing.Size(6, 24);
			this.pnlSpacer1.TabIndex = 4;

			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(228, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 24);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

			this.pnlSpacer2.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlSpacer2.Location = new System.Drawing.Point(300, 8);
			this.pnlSpacer2.Name = "pnlSpacer2";
			this.pnlSpacer2.Size = new System.Drawing.Size(6, 24);
			this.pnlSpacer2.TabIndex = 3;

			this.btnHelp.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnHelp.Location = new System.Drawing.Point(306, 8);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(72, 24);
			this.btnHelp.TabIndex = 2;
			this.btnHelp.Text = "Help";
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);

			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(386, 303);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																this.pnlButtons});
			this.Name = "DialogFormWithButtons";
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// With no subscriber the dialog closes as OK; with one, closing is left to the
			// handler.
			if (OkClicked == null) {
				DialogResult = DialogResult.OK;
			}
			else {
				OkClicked(this, e);
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			if (CancelClicked == null) {
				DialogResult = DialogResult.Cancel;
			}
			else {
				CancelClicked(this, e);
			}
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			if (HelpClicked != null) {
				HelpClicked(this, e);
			}
			else {
            // The fallback help uses the provider's file plus any navigator and keyword set for
            // this form.
            Help.ShowHelp(this, helpProvider.HelpNamespace, 
					helpProvider.GetHelpNavigator(this), helpProvider.GetHelpKeyword(this));
			}
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if (DeleteClicked != null) {
				DeleteClicked(this, e);
			}
		}

		public Panel ButtonsPanel
		{
			get { return pnlButtons; }
		}

		public Button HelpBtn
		{
         get { return btnHelp; }
		}

		/// <summary>
		/// Delete starts hidden; callers show it through this property.
		/// </summary>
		public Button DeleteBtn
		{
			get { return btnDelete; }
		}
	}
}
