using System;
using System.Windows.Forms;
using App.Model;

namespace App.Views
{
	public partial class AboutBox
	{
		/// <summary>
		/// Fills the labels with the program's name, version, address, copyright and disclaimer, and
		/// the registration state.
		/// </summary>
		public void ShowAppInfo()
		{
			this.Text = "About " + AppHost.AppName;
			lblAppName.Text = AppHost.AppName;
			lblAppVersion.Text = "Version " + AppHost.AppVersion;
			lblWebLink.Text = AppHost.WebsiteUrl;
			lblCopyright.Text = AppHost.CopyrightNotice;
			lblDisclaimer.Text = AppHost.Disclaimer;
			if ( ProductLicense.Instance.IsRegistered )
			{
				lblRegistered.Text = "Registered to " + AppHost.Registration.Name;
			}
			else
			{
				lblRegistered.Text = "Unregistered trial version";
			}
		}
	}
}
