// STAND-IN for outside code that can't be had here: Internet Explorer's ActiveX web browser
// control (the AxSHDocVw.AxWebBrowser wrapper, its DocumentComplete event types and the SHDocVw
// command enums), which does not exist under Mono. Only the members BrowserViews.HtmlBrowser calls
// are here, and PageText (the text shown) for the tests. Navigate shows the text of the page (the
// file, data: address or address it is given) in a read-only text box and raises DownloadBegin,
// DownloadComplete and DocumentComplete, in that order.
// ExecWB (print, print preview) prints nothing.
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace SHDocVw
{
	public enum OLECMDID
	{
		OLECMDID_PRINT = 6,
		OLECMDID_PRINTPREVIEW = 7,
	}

	public enum OLECMDEXECOPT
	{
		OLECMDEXECOPT_PROMPTUSER = 1,
		OLECMDEXECOPT_DONTPROMPTUSER = 2,
	}
}

namespace AxSHDocVw
{
	public class DWebBrowserEvents2_DocumentCompleteEvent
	{
		public object pDisp;
		public object uRL;

		public DWebBrowserEvents2_DocumentCompleteEvent(object pDisp, object uRL)
		{
			this.pDisp = pDisp;
			this.uRL = uRL;
		}
	}

	public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object sender, DWebBrowserEvents2_DocumentCompleteEvent e);

	public class AxWebBrowser : Panel, ISupportInitialize
	{
		private TextBox page;
		private AxHost.State ocxState;

		public event EventHandler DownloadBegin;
		public event EventHandler DownloadComplete;
		public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;

		public AxWebBrowser()
		{
			page = new TextBox();
			page.Multiline = true;
			page.ReadOnly = true;
			page.WordWrap = true;
			page.ScrollBars = ScrollBars.Both;
			page.Dock = DockStyle.Fill;
			Controls.Add(page);
		}

		/// <summary>
		/// The control's saved state; the stand-in keeps it and uses nothing in it.
		/// </summary>
		public AxHost.State OcxState
		{
			get { return ocxState; }
			set { ocxState = value; }
		}

		/// <summary>
		/// The text the control shows.
		/// </summary>
		public string PageText
		{
			get { return page.Text; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			if (DownloadBegin != null)
				DownloadBegin(this, EventArgs.Empty);
			string text;
			try
			{
				string path = URL;
				if (path.StartsWith("file://"))
					path = new Uri(path).LocalPath;
				// A local file shows its text, a data: address the text it carries; any other
				// address (no network here) shows itself.
				if (path.StartsWith("data:") && path.IndexOf(',') > 0)
					text = Uri.UnescapeDataString(path.Substring(path.IndexOf(',') + 1));
				else
					text = File.Exists(path) ? File.ReadAllText(path) : URL;
			}
			catch (Exception e)
			{
				text = URL + Environment.NewLine + e.Message;
			}
			// The text box wants Windows line ends to break lines.
			page.Text = text.Replace("\r\n", "\n").Replace("\n", "\r\n");
			if (DownloadComplete != null)
				DownloadComplete(this, EventArgs.Empty);
			if (DocumentComplete != null)
				DocumentComplete(this, new DWebBrowserEvents2_DocumentCompleteEvent(this, URL));
		}

		public void ExecWB(SHDocVw.OLECMDID cmdID, SHDocVw.OLECMDEXECOPT cmdexecopt, ref object pvaIn, ref object pvaOut)
		{
		}
	}
}
