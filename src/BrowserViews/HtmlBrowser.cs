using System;

namespace BrowserViews {
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using AxSHDocVw;

/// <summary>
/// Wraps the WebBrowser ActiveX control. It shows HTML strings and can print or preview them once
/// loading finishes.
/// </summary>
[DesignTimeVisible(false)]
public class HtmlBrowser
: UserControl {

	private AxWebBrowser
	webBrowser;

private System.ComponentModel.Container components = null;

// Are we currently downloading a page to show?
private bool
downloading;

// True if we should execute print next time we are finished loading a document.
private bool
printWhenLoaded;

// True if we should execute print preview next time we are finished loading a document.
private bool
previewWhenLoaded;

// Whether to prompt the user next time we print a document.
private bool
promptOnPrint;

// The temp file holding the page shown last; it is deleted when the next page is shown or at
// Dispose.
private string
tempFile;

public HtmlBrowser() {
	components = null;
	this.InitializeComponent();
}

protected override void Dispose( bool disposing ) {
	if( disposing && components != null ) {
		components.Dispose();
	}
	if( disposing && tempFile != null ) {
		File.Delete ( tempFile );
	}
	base.Dispose( disposing );
}

private void InitializeComponent() {
	System.Resources.ResourceManager c = new System.Resources.ResourceManager(typeof(HtmlBrowser));
	this.webBrowser = new AxSHDocVw.AxWebBrowser();
	((System.ComponentModel.ISupportInitialize)(this.webBrowser)).BeginInit();
	this.SuspendLayout();
	// 
	// axWebBrowser_
	// 
	this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
	this.webBrowser.Enabled = true;
	this.webBrowser.OcxState = ((System.Windows.Forms.AxHost.State)(c.GetObject("axWebBrowser_.OcxState")));
	this.webBrowser.Size = new System.Drawing.Size(360, 216);
	this.webBrowser.TabIndex = 0;
	this.webBrowser.DownloadBegin += new System.EventHandler(this.OnDownloadBegin);
	this.webBrowser.DownloadComplete += new System.EventHandler(this.OnDownloadComplete);
	this.webBrowser.DocumentComplete += new AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEventHandler(this.OnDocumentComplete);

	
	// Browser
	// 
	this.Controls.AddRange(new System.Windows.Forms.Control[] {
															  this.webBrowser});
	this.Name = "Browser";
	this.Size = new System.Drawing.Size(360, 216);
	((System.ComponentModel.ISupportInitialize)(this.webBrowser)).EndInit();
	this.ResumeLayout(false);
	
}

// Loads a document from a string.
public bool NavigateToHtml( string s ) {
	bool rv = false;
	
	try {
		// The HTML is written to a new temp file, because Navigate needs a path. The previous
		// page's file is deleted once this one is shown.
		string
		fileName = Path.GetTempFileName();
		
		using ( StreamWriter
		writer = new StreamWriter ( fileName, false ) ) {
			writer.Write ( s );
			writer.Flush();
		}

		// Boxed placeholders fill Navigate's optional ref arguments.
		object
		missing = 0;
	
		webBrowser.Navigate ( fileName, ref missing, ref missing, ref missing, ref missing );
		
		rv = true;

		if ( tempFile != null ) {
			File.Delete ( tempFile );
		}
		tempFile = fileName;
		
	} catch ( Exception e ) {
		// Errors are only logged, and the method returns false. The when-loaded requests below
		// are then not made.
		Console.WriteLine ( e );
	}
	
	return rv;
}

// Loads a document from a string, and then prints that document.
public void PrintHtmlWhenLoaded( string s, bool promptUser ) {
	// The flags are set after Navigate starts, and they are read in OnDocumentComplete.
	if ( NavigateToHtml ( s ) ) {
		promptOnPrint = promptUser;
		printWhenLoaded = true;
	}
}

// Loads a document from an address, and then prints that document.
public bool OpenUrl( string url, bool promptUser ) {
	bool rv = false;

	// The flags are set first, so they are in place whenever the load completes.
	promptOnPrint = promptUser;
	printWhenLoaded = true;
	try {
		object
		missing = 0;

		webBrowser.Navigate ( url, ref missing, ref missing, ref missing, ref missing );

		rv = true;

	} catch ( Exception e ) {
		Console.WriteLine ( e );
	}

	return rv;
}

// Loads a document from a string, and then previews that document.
public void PreviewHtmlWhenLoaded( string s ) {
	if ( NavigateToHtml ( s ) ) {
		previewWhenLoaded = true;
	}
}

// Tells whether we are downloading a document.
public bool IsDownloading {
	get {
		return downloading;
	}
}

// Causes the browser to execute the print.
// Returns true on success, and false on failure.
public bool Print( bool prompUser ) {
	bool rv = false;
	
	// While a download is in progress, print and preview do nothing and return false.
	if ( ! downloading ) {
		try {
			object missing = null;
			if ( prompUser ) {
				webBrowser.ExecWB (
					SHDocVw.OLECMDID.OLECMDID_PRINT,
					SHDocVw.OLECMDEXECOPT.OLECMDEXECOPT_PROMPTUSER,
					ref missing, ref missing );
			} else {
				webBrowser.ExecWB (
					SHDocVw.OLECMDID.OLECMDID_PRINT,
					SHDocVw.OLECMDEXECOPT.OLECMDEXECOPT_DONTPROMPTUSER,
					ref missing, ref missing );
			}
			rv = true;
		} catch ( Exception e ) {
			Console.WriteLine ( e );
		}
	}
	
	return rv;
}

public bool PrintPreview() {
	bool rv = false;
	
	if ( ! downloading ) {
		try {
			object
			missing = null;
		
			webBrowser.ExecWB (
				SHDocVw.OLECMDID.OLECMDID_PRINTPREVIEW,
				SHDocVw.OLECMDEXECOPT.OLECMDEXECOPT_DONTPROMPTUSER,
				ref missing, ref missing );
			rv = true;
		} catch ( Exception e ) {
			Console.WriteLine ( e );
		}
	}
	
	return rv;
}

// Called when we start to receive a new document.
private void OnDownloadBegin(object sender, System.EventArgs e) {
	downloading = true;
}

// Called when the control has finished receiving a document.
private void OnDownloadComplete(object sender, System.EventArgs e) {
	downloading = false;
}

// Called when we are done loading a document.
private void OnDocumentComplete(object sender, AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEvent e) {
	// Both requests are served by one document load and then cleared, so a later load does not
	// print again.
	if ( printWhenLoaded ) {
		Print ( promptOnPrint );
	}
	if ( previewWhenLoaded ) {
		PrintPreview();
	}
	printWhenLoaded = false;
	previewWhenLoaded = false;
}
	
}
}
