/*
 * Border that draws an inset rectangle with open corners, using the system dark control pen.
 */
using System.Drawing;
using System.Windows.Forms;



namespace Widgets
{
	public class InsetBorder : ControlBorder
	{
		public InsetBorder() : base()
		{
		}

		public override void PaintBorder(Graphics g, Rectangle r)
		{
			BorderPainter.DrawInsetRectangle(g, r, SystemPens.ControlDark);
		}
	}
}
