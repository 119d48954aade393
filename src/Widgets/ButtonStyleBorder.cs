/*
 * Border drawn by ControlPaint.DrawBorder in the system control colour with a chosen button style.
 * It reserves 2 pixels of padding on every side.
 */
using System.Drawing;
using System.Windows.Forms;



namespace Widgets
{
	public class ButtonStyleBorder : ControlBorder
	{
		private ButtonBorderStyle borderStyle = ButtonBorderStyle.None;

		public ButtonStyleBorder(ButtonBorderStyle style) : base()
		{
			padding = new Insets(2, 2, 2, 2);					
			this.borderStyle = style;
		}

		public ButtonBorderStyle Style
		{
         get { return borderStyle; }
         set { borderStyle = value; }
		}

		public override void PaintBorder(Graphics g, Rectangle r)
		{
			ControlPaint.DrawBorder(g, r,
				SystemColors.Control,
				borderStyle);
		}
	}
}
