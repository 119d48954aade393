using System.Windows.Forms;
using App.Model;

namespace ChartControls
{
	public class ChartViewPage : Core.View
	{	
		private ChartView m_ChartView;

		/// <summary>
		/// The chart control is created once and reused as the page content.
		/// </summary>
		public ChartViewPage()
		{
			m_ChartView = new ChartView();

			description = "ChartView.htm";
			contentControl = m_ChartView;
			caption = "Chart";
			keyShortcut = Shortcut.CtrlF6;
			icon = AppHost.LoadBitmap("ChartIcon.gif");
		}

		public override void ShowView()
		{
			// Options are refreshed before the panel is shown.
			LoadView();
			AppHost.GetInstance().ShowPanel(Content, Caption, null);
		}

		public override void HideView()
		{
		}

		public override void LoadView()
		{
			// Refreshing is skipped while the content is hidden.
			if (contentControl.Visible)
				m_ChartView.RefreshOptionsControl();
		}
	}
}
