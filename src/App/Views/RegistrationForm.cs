using System;
using System.Drawing;
using System.Windows.Forms;
using App.Model;

namespace App.Views
{
	/// <summary>
	/// Takes the user's name and registration key and hands them to ProductLicense.Register. Only an
	/// accepted pair is stored in AppHost.Registration and saved; a refused one leaves the dialog
	/// open and stores nothing.
	/// </summary>
	public class RegistrationForm : Widgets.ButtonDialog
	{
		private Label lblInfo;
		private Label lblName;
		private TextBox txtName;
		private Label lblKey;
		private TextBox txtKey;

		public RegistrationForm()
		{
			InitializeComponent();
			OkClicked += new EventHandler(OnOkClicked);
			txtName.Text = AppHost.Registration.Name;
		}

		private void InitializeComponent()
		{
			this.lblInfo = new Label();
			this.lblName = new Label();
			this.txtName = new TextBox();
			this.lblKey = new Label();
			this.txtKey = new TextBox();
			this.SuspendLayout();

			this.lblInfo.Location = new Point(12, 12);
			this.lblInfo.Size = new Size(362, 48);
			this.lblInfo.Text = "Enter your name and the registration key exactly as you received them.";

			this.lblName.Location = new Point(12, 70);
			this.lblName.Size = new Size(362, 16);
			this.lblName.Text = "Name:";

			this.txtName.Location = new Point(12, 88);
			this.txtName.Size = new Size(362, 20);
			this.txtName.TabIndex = 0;

			this.lblKey.Location = new Point(12, 120);
			this.lblKey.Size = new Size(362, 16);
			this.lblKey.Text = "Registration key:";

			this.txtKey.Location = new Point(12, 138);
			this.txtKey.Size = new Size(362, 20);
			this.txtKey.TabIndex = 1;

			this.ClientSize = new Size(386, 215);
			this.Controls.AddRange(new Control[] { this.lblInfo, this.lblName, this.txtName, this.lblKey, this.txtKey });
			this.Name = "RegistrationForm";
			this.Text = "Register " + AppHost.AppName;
			this.ResumeLayout(false);
		}

		public string UserName
		{
			get { return txtName.Text; }
		}

		public string Key
		{
			get { return txtKey.Text; }
		}

		/// <summary>
		/// Hands the name and key to the licence check; true when it accepts them, and only then
		/// are they stored and saved.
		/// </summary>
		public bool Register()
		{
			// The licence flag is never cleared, so once set a further pair can't be checked.
			if (ProductLicense.Instance.IsRegistered)
				return false;
			ProductLicense.Instance.Register(UserName, Key);
			if (!ProductLicense.Instance.IsRegistered)
				return false;
			AppHost.Registration.Name = UserName;
			AppHost.Registration.Key = Key;
			try
			{
				AppHost.SaveRegistration();
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
			}
			return true;
		}

		private void OnOkClicked(object sender, EventArgs e)
		{
			if (Register())
			{
				MessageBox.Show(this, "Thank you for registering " + AppHost.AppName + ".", AppHost.AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				DialogResult = DialogResult.OK;
			}
			else
			{
				MessageBox.Show(this, "The name and registration key do not match.", AppHost.AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtKey.Focus();
			}
		}
	}
}
