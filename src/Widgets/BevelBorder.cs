/*
 * Border that paints a bevel through BorderPainter.DrawBevel; it is raised unless false is passed
 * to the constructor.
 */
using System.Drawing;
using System.Windows.Forms;



namespace Widgets
{
	public class BevelBorder : ControlBorder
	{
		private bool up;

		public BevelBorder() : base()
		{
			up = true;
		}

		public BevelBorder(bool up) : base()
		{
			this.up = up;
		}

		public override void PaintBorder(Graphics g, Rectangle r)
		{
			BorderPainter.DrawBevel(g, r, up);
		}
	}
}
