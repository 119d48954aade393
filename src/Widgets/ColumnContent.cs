/*
 * Header cell content: an optional caption and image, two alignments and a fit mode, held in
 * public fields that the properties simply mirror.
 */
using System.Windows.Forms;
using System.Drawing;



namespace Widgets
{
	public class ColumnContent
	{
		public string Caption;
		public Image IconImage;
		public SortDirection VerticalAlign;
		public SortDirection HorizontalAlign;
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

		public ColumnContent(string text, Image image, SortDirection vAlign, SortDirection hAlign)
		{
			Caption = text;
			IconImage = image;
			VerticalAlign = vAlign;
			HorizontalAlign = hAlign;
			// Every constructor chains here, so Period.Yearly is the default Fit whichever shorter
			// overload is used.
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
		public ColumnContent(string text, Image image) : this(text, image, SortDirection.Center, SortDirection.Center)
		{
		}

		public ColumnContent(string text) : this(text, null, SortDirection.Center, SortDirection.Center)
		{
		}

		/// <summary>
		/// Caption is null here, just as IconImage is null in the text-only overload.
		/// </summary>
		public ColumnContent(Image image) : this(null, image, SortDirection.Center, SortDirection.Center)
		{
		}
	}
}
