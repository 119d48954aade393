namespace ViewControls {
using System.Windows.Forms;

/// <summary>
/// The journal view's header control, shown above the content by MainForm.MergeMenus.
/// </summary>
public class JournalPanel
: Panel {

	public JournalPanel() {
	}
}
}
