/*
 * A TabStrip that starts one row tall, the font height plus 10 as in TabStrip's minimum row, and
 * keeps a ToggleState that starts On.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Widgets
{
	public class ThemedTabStrip : TabStrip
	{
		private int offset;

		private ToggleState toggleState = ToggleState.On;

		public ThemedTabStrip() : base()
		{
			base.Height = this.Font.Height + 10;
		}

		/// <summary>
		/// Changing the toggle state repaints the strip.
		/// </summary>
		public ToggleState ToggleState
		{
			get
			{
				return this.toggleState;
			}
			set
			{
				this.toggleState = value;
				base.Invalidate();
			}
		}
	}
}
