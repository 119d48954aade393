/*
 * Static drawing helpers for borders and layout: bevels in system or derived colours, inset
 * rectangles with open corners, diagonal crosses, and the offset that aligns a child span inside a
 * parent span. Every line stops at Right - 1 and Bottom - 1, so it stays inside the given
 * rectangle.
 */
namespace  Widgets {
	using System.Windows.Forms;
	using System.Drawing;
	using System.Drawing.Drawing2D;

	//-------------------------------------------------------------------------
	public class BorderPainter
	{
        //-------------------------------------------------------------------------
        public static void DrawBevel(Graphics g, Rectangle r, bool up)
        {
            Pen p1 = SystemPens.ControlDark;
            Pen p2 = SystemPens.ControlLightLight;
            
            // Raised gives light top and left edges and the darkest bottom and right edges. Sunken
            // uses dark, then light, so the same four lines look pressed in.
            if (up) {
				p1 = SystemPens.ControlLightLight;
				p2 = SystemPens.ControlDarkDark;				
			}

            g.DrawLine(p1, r.X, r.Y, r.X, r.Bottom - 1);
            g.DrawLine(p1, r.X, r.Y, r.Right - 1, r.Y);
			g.DrawLine(p2, r.Right - 1, r.Bottom - 1, r.X, r.Bottom - 1);
			g.DrawLine(p2, r.Right - 1, r.Bottom - 1, r.Right - 1, r.Y);
		}

        //-------------------------------------------------------------------------
        public static void DrawColoredBevel(Graphics g, Rectangle r, bool up, Color color)
        {
	        // Both shades come from the given colour, so the bevel matches any background; up
	        // swaps them the same way DrawBevel does.
	        Color c1 = ControlPaint.Dark(color);
    	    Color c2 = ControlPaint.LightLight(color);
            
            if (up) {
				c1 = ControlPaint.LightLight(color);
				c2 = ControlPaint.Dark(color);				
			}

            // These pens are created per call and disposed at its end.
            Pen p1 = new Pen(c1);
            Pen p2 = new Pen(c2);
	        g.DrawLine(p1, r.X, r.Y, r.X, r.Bottom - 1);
            g.DrawLine(p1, r.X, r.Y, r.Right - 1, r.Y);
			g.DrawLine(p2, r.Right - 1, r.Bottom - 1, r.X, r.Bottom - 1);
			g.DrawLine(p2, r.Right - 1, r.Bottom - 1, r.Right - 1, r.Y);
			p1.Dispose();
			p2.Dispose();
		}

        //-------------------------------------------------------------------------
        public static void DrawInsetRectangle(Graphics g, Rectangle r, Pen p)
		{
            // Each edge stops one pixel short of the corners, so the four corner pixels stay
            // unpainted and the rectangle looks slightly rounded.
            g.DrawLine(p, r.Left + 1, r.Top, r.Right - 2, r.Top);
            g.DrawLine(p, r.Left + 1, r.Bottom - 1, r.Right - 2, r.Bottom - 1);
            g.DrawLine(p, r.Left, r.Top + 1, r.Left, r.Bottom - 2);
            g.DrawLine(p, r.Right - 1, r.Top + 1, r.Right - 1, r.Bottom - 2);
        }

        //-------------------------------------------------------------------------
        public static void DrawCrossLines(Graphics g, Rectangle r, Pen p)
		{
	        g.DrawLine(p, r.Left, r.Top, r.Right - 1, r.Bottom - 1);
		    g.DrawLine(p, r.Left, r.Bottom - 1, r.Right - 1, r.Top);
		}

        //-------------------------------------------------------------------------
        public static int AlignOffset(int parent, int child, SortDirection align)
        {
            // Example: parent 100 and child 30 give 35 for Center and 70 for Far. Child 120 gives
            // 0 for Center but -20 for Far. Any other value returns 0.
            int pos = 0;

            switch (align) {

                case SortDirection.Center:
                    if (parent > child) {
                        pos = (parent - child) / 2;
                    }
                    break;


                case SortDirection.Far:
                    pos = parent - child;
				    break;
			}
            return pos;
        }
    }
}
