using System.Windows.Forms;
using System.Drawing;



namespace Widgets
{
	public class ColumnContent
	{
		public string Caption;
		public Image IconImage;
		public Alignment VerticalAlign;
		public Alignment HorizontalAlign;
		public Period FitMode;

		public string Text
		{
			get { return Caption; }
			set { Caption = value; }
		}

		public Image Image
		{
         get { return IconImage; }
         set { IconImage = value; }
		}

		public ColumnContent(string text, Image image, Alignment vAlign, Alignment hAlign)
		{
			Caption = text;
			IconImage = image;
			VerticalAlign = vAlign;
			HorizontalAlign = hAlign;
			// New content defaults to Period.Yearly fit mode.
			FitMode = Period.Yearly;
		}

		public Period Fit
		{
         get { return FitMode; }
         set { FitMode = value; }
		}

		/// <summary>
		/// The shorter constructors centre both alignments.
		/// </summary>
		public ColumnContent(string text, Image image) : this(text, image, Alignment.Center, Alignment.Center)
		{
		}

		public ColumnContent(string text) : this(text, null, Alignment.Center, Alignment.Center)
		{
		}

		public ColumnContent(Image image) : this(null, image, Alignment.Center, Alignment.Center)
		{
		}
	}
}
