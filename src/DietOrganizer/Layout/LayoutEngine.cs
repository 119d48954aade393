/*
 * Reads an XHTML-like document, builds a tree of layout boxes from its body, and measures, flows
 * and paints that tree with GDI+. HtmlLoader walks an XmlTextReader and fills a BlockBox with text
 * runs and TableBoxes, whose cells hold BlockBoxes of their own. A style value is looked up on the
 * piece's own Style and that style's parent chain, then on each box up the Parent chain, and last
 * on the StyleKey default. Callers run UpdateMinMaxWidth, then Layout with a width, then Paint.
 * Layout leaves Left and Top relative to the parent box, and Paint adds the parent's origin passed
 * in as x and y.
 */
using System;
using System.Xml;
using System.IO;

namespace DietOrganizer.Layout {

	/// <summary>
	/// Builds the box tree. Element styles come from Styles, first by the class attribute and then
	/// by the element name, and the result is kept in Body.
	/// </summary>
	public class HtmlLoader {
		/// <summary>
		/// Root of the last loaded document, styled by the sheet's "body" entry. It stays null
		/// until Load or LoadString runs.
		/// </summary>
		public BlockBox Body;
		public StyleSheet Styles;

		public HtmlLoader(StyleSheet styleSheet) {
			Styles = styleSheet;
		}

		public void ClearBody() {
			Body = null;
		}
		/// <summary>
		/// Replaces Body with a new block, then hands each non-empty BODY element to ParseChildren.
		/// A second BODY element in the same stream appends to the same block.
		/// </summary>
		public void Load(Stream stream) {
			Body = new BlockBox(Styles["body"]);
			XmlTextReader reader = new XmlTextReader(stream);
			// With no resolver, no external DTD or entity is fetched while the document is read.
			reader.XmlResolver = null;

			while (reader.Read()) {
				// The element name is matched case-insensitively here. The end tag ParseChildren
				// looks for is matched by exact case.
				if (reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement && reader.Name.ToUpper() == "BODY") {
					ParseChildren(Body, reader);
				}
			}
			reader.Close();
		}

		public void LoadFile(string fileName) {
			using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read)) {
				Load(stream);
			}
		}

		/// <summary>
		/// Does the same as Load, but reads from a string through a StringReader.
		/// </summary>
		public void LoadString(string xmlString) {
			Body = new BlockBox(Styles["body"]);
			XmlTextReader reader = new XmlTextReader(new StringReader(xmlString));
			reader.XmlResolver = null;

			while (reader.Read()) {
				if (reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement && reader.Name.ToUpper() == "BODY") {
					ParseChildren(Body, reader);
				}
			}
			reader.Close();
		}

		/// <summary>
		/// Reads nodes into parent until the end tag whose name equals the start tag the reader was
		/// on when called. Elements other than TABLE and SPAN are passed over, but reading goes on
		/// inside them, so their text still lands in parent. Whitespace-only nodes come back as
		/// Whitespace nodes, which the switch ignores.
		/// </summary>
		public void ParseChildren(BlockBox parent, XmlTextReader reader) {
			// This is the reader's name at entry, such as "body" or "td". The exact-case compare
			// on it ends the loop.
			String nstring = reader.Name;

			while (reader.Read()) {
				switch (reader.NodeType) {
					case XmlNodeType.Element:
						switch(reader.Name.ToUpper()) {
							case "TABLE":
								Style ftable = ResolveStyle("table", reader);
								int nWidth = 0;

								string sWidth = reader.GetAttribute("width");
								// Only a percent table width is read. Any other width, or a
								// percent that is not a plain integer, leaves the table without a
								// percent width.
								if ((sWidth != null) && (sWidth.EndsWith("%"))) {
									sWidth = sWidth.Substring(0, sWidth.Length - 1);
									int.TryParse(sWidth, out nWidth);
								}

								TableBox ttable = new TableBox(ftable, nWidth);
								parent.AddChild(ttable);
								ParseTableRows(ttable, reader);
								break;
							case "SPAN":
								// A span has no default style name, so it takes its class style,
								// or the sheet's default when there is no class.
								Style fspan = ResolveStyle("", reader);
								// The first Read moves onto the span's text and the second moves
								// past it. For a span holding only text, the reader then sits on
								// the span's end tag, which does not match nstring.
								reader.Read();
								parent.AddText(reader.Value.Trim(), fspan);
								reader.Read();
								break;
						}
						break;
					case XmlNodeType.Text:
						// A bare text node gets no style of its own, so it takes its values from
						// the enclosing block.
						parent.AddText(reader.Value.Trim(), null);
						break;
					case XmlNodeType.EntityReference:
						// A non-breaking space entity adds an empty run, which measures as a
						// single word of zero width.
						if (reader.Name == "nbsp") {
							parent.AddText("", null);
						}
						break;
				}
				if ((reader.NodeType == XmlNodeType.EndElement) && (reader.Name == nstring)) {
					break;
				}
			}
		}

		/// <summary>
		/// Starts a row for each non-empty TR until the table's own end tag. Wrapper elements such
		/// as a row group are read through, so rows inside them are still found. An empty
		/// &lt;tr/&gt; adds no row.
		/// </summary>
		public void ParseTableRows(TableBox parent, XmlTextReader reader) {
			String nstring = reader.Name;

			while (reader.Read()) {
				switch (reader.NodeType) {
					case XmlNodeType.Element:
						if (!reader.IsEmptyElement) {
							switch(reader.Name.ToUpper()) {
								case "TR":
									parent.StartRow();
									ParseRowCells(parent, reader);
									break;
							}
						}
						break;
					case XmlNodeType.EndElement:
						if (reader.Name == nstring) {
							return;
						}
						break;
				}
			}
		}

		/// <summary>
		/// Parses each non-empty TD up to the row's end tag. An empty &lt;td/&gt; adds no cell.
		/// Text and elements other than TD inside the row are skipped.
		/// </summary>
		public void ParseRowCells(TableBox parent, XmlTextReader reader) {
			String nstring = reader.Name;

			while (reader.Read()) {
				switch (reader.NodeType) {
					case XmlNodeType.Element:
						if (!reader.IsEmptyElement) {
							switch(reader.Name.ToUpper()) {
								case "TD":
									ParseTableCell(parent, reader);
									break;
							}
						}
						break;
					case XmlNodeType.EndElement:
						if (reader.Name == nstring) {
							return;
						}
						break;
				}
			}
		}

		/// <summary>
		/// The lookup order is class name, then the given element name, then the sheet default.
		/// Missing keys give null from the Hashtable, so the function never returns null unless the
		/// default itself is null.
		/// </summary>
		public Style ResolveStyle(String name, XmlTextReader reader) {
			Style fstyle = null;
			string sClass = reader.GetAttribute("class");
			if (sClass != null) {
				fstyle = Styles[sClass];
			}
			if (fstyle == null) {
				fstyle = Styles[name];
			}
			if (fstyle == null) {
				fstyle = Styles.DefaultStyle;
			}
			return fstyle;
		}

		/// <summary>
		/// Reads the span and width attributes. A width ending in "%" is taken as a percent of the
		/// table and any other width as pixels. The cell and its empty content block are registered
		/// with the table before the content is parsed, and the block is then filled by
		/// ParseChildren.
		/// </summary>
		public void ParseTableCell(TableBox parent, XmlTextReader reader) {
			String nstring = reader.Name;
			int nColSpan = 1;
			int nRowSpan = 1;
			int nPercentWidth = 0;
			int nPixelWidth = 0;
			Style ftd = ResolveStyle("td", reader);
			string sColSpan = reader.GetAttribute("colspan");
			string sRowSpan = reader.GetAttribute("rowspan");
			string sWidth = reader.GetAttribute("width");

			// A value that is not a plain integer is ignored: the span stays 1 and the width 0.
			if ((sColSpan != null) && !int.TryParse(sColSpan, out nColSpan)) {nColSpan = 1;}
			if ((sRowSpan != null) && !int.TryParse(sRowSpan, out nRowSpan)) {nRowSpan = 1;}
			if (sWidth != null) {
				if (sWidth.EndsWith("%")) {
					sWidth = sWidth.Substring(0, sWidth.Length - 1);
					int.TryParse(sWidth, out nPercentWidth);
				} else {
					int.TryParse(sWidth, out nPixelWidth);
				}
			}

			// The content block has no style, so its values fall back through the cell, which
			// carries the td style.
			BlockBox tout = new BlockBox(null);
			parent.AddCell(tout, ftd, nRowSpan, nColSpan, nPercentWidth, nPixelWidth);
			ParseChildren(tout, reader);
		}
	}

	public partial class LayoutBox {
		/// <summary>
		/// The parent link drives value inheritance in ResolveValue. BlockBox.AddChild does not set
		/// it, so a table's own values do not fall back to the body's style.
		/// </summary>
		private LayoutBox parent;
		private Style style;
		private int top;
		private int left;
		private int width;
		private int height;
		private int minWidth;
		private int maxWidth;

		public LayoutBox Parent {
			get {
				return parent;
			}
			set {parent = value;}
		}

		public Style Style {
			get {
				return style;
			}
			set {style = value;}
		}

		/// <summary>
		/// Takes the first non-null value from this box's style chain, then from each ancestor box,
		/// then from the key's default. For example, Padding on a cell's content block with no
		/// style resolves through the cell's td style, then the TableBox, then 0.
		/// </summary>
		public object ResolveValue(StyleKey attr) {
			object val = null;
			if (style != null) {
				val = style.GetValue(attr);
			}

			if ((val == null) && (parent != null)) {
				val = parent.ResolveValue(attr);
			}

			if (val == null) {
				val = attr.DefaultValue;
			}

			return val;
		}

		public System.Drawing.Brush ForeColor {
			get {
				return (System.Drawing.Brush)ResolveValue(StyleKey.ForeColorKey);
			}
		}

		public System.Drawing.Brush BackColor {
			get {
				return (System.Drawing.Brush)ResolveValue(StyleKey.BackColorKey);
			}
		}

		public HorizontalAlignment HorizontalAlign {
			get {
				return (HorizontalAlignment)ResolveValue(StyleKey.HorizontalAlignKey);
			}
		}

		public HorizontalAlignment VerticalAlign {
			get {
				return (HorizontalAlignment)ResolveValue(StyleKey.VerticalAlignKey);
			}
		}

		public System.Int32 Margin {
			get {
				return (System.Int32)ResolveValue(StyleKey.MarginKey);
			}
		}

		public System.Int32 Spacing {
			get {
				return (System.Int32)ResolveValue(StyleKey.SpacingKey);
			}
		}

		public System.Drawing.Font Font {
			get {
				return (System.Drawing.Font)ResolveValue(StyleKey.FontKey);
			}
		}

		public System.Int32 Padding {
			get {
				return (System.Int32)ResolveValue(StyleKey.PaddingKey);
			}
		}

		/// <summary>
		/// There is no border key: like Style.Border, the border width reads the padding value.
		/// </summary>
		public System.Int32 Border {
			get {
				return (System.Int32)ResolveValue(StyleKey.PaddingKey);
			}
		}

		/// <summary>
		/// Top and Left are relative to the parent's content origin. Layout sets them, and Paint
		/// adds the origin passed in.
		/// </summary>
		public int Top {
			get {
				return top;
			}
			set {top = value;}
		}

		public int Left {
			get {
				return left;
			}
			set {left = value;}
		}

		public int Width {
			get {
				return width;
			}
			set {width = value;}
		}

		public int Height {
			get {
				return height;
			}
			set {height = value;}
		}

		public int MinWidth {
			get {
				return minWidth;
			}
			set {minWidth = value;}
		}

		public int MaxWidth {
			get {
				return maxWidth;
			}
			set {maxWidth = value;}
		}

		/// <summary>
		/// Subclasses set MinWidth to the narrowest width they can be laid out at without overflow,
		/// and MaxWidth to their width with no wrapping.
		/// </summary>
		public virtual void UpdateMinMaxWidth(System.Drawing.Graphics g) {
			
		}
		
		public virtual void Layout(System.Drawing.Graphics g, int width) {
			
		}
		
		/// <summary>
		/// Here x and y are the parent's absolute origin, not this box's position.
		/// </summary>
		public virtual void Paint(System.Drawing.Graphics g, int x, int y) {
			
		}
	}

	/// <summary>
	/// Flows text runs and child boxes into lines. Text is laid out as TextSegment pieces, which
	/// are placed and painted in place of the runs themselves.
	/// </summary>
	public class BlockBox : LayoutBox {
		/// <summary>
		/// Holds TextRun and LayoutBox objects in document order.
		/// </summary>
		private System.Collections.ArrayList items;
		/// <summary>
		/// The pieces placed by the last Layout call. Paint draws only these, so painting before
		/// Layout draws nothing.
		/// </summary>
		private System.Collections.ArrayList placedElements;


		public BlockBox(Style style) {
			Style = style;
			items = new System.Collections.ArrayList();
			placedElements = new System.Collections.ArrayList();
		}
		
		public void AddText(string text, Style style) {
			items.Add(new TextRun(this, text, style));
		}
		
		public void AddChild(LayoutBox element) {
			items.Add(element);
		}
		
		/// <summary>
		/// MinWidth becomes the widest single word or child minimum. MaxWidth becomes the sum of
		/// all words and child maxima. With words of 30, 50 and 20 pixels, MinWidth is 50 and
		/// MaxWidth is 100.
		/// </summary>
		public override void UpdateMinMaxWidth(System.Drawing.Graphics g) {
			MinWidth = 0;
			MaxWidth = 0;
			foreach (object o in items) {
				if (o is LayoutBox) {
					LayoutBox el = (LayoutBox)o;
					el.UpdateMinMaxWidth(g);
					MinWidth = System.Math.Max(MinWidth, el.MinWidth);
					MaxWidth += el.MaxWidth;
				} else if (o is TextRun) {
					TextRun s = (TextRun)o;
					s.MeasureWords(g);
					foreach (float f in s.Widths) {
						int fint = (int)f;
						MinWidth = System.Math.Max(MinWidth, fint);
						MaxWidth += fint;
					}
				}
			}
		}

		/// <summary>
		/// Flows the items into lines no wider than width. A text run breaks at its BreakIndexes
		/// and gets one TextSegment per line it touches. Words are fitted by the truncated widths
		/// MeasureWords found, as UpdateMinMaxWidth counts them, so a block laid out at its
		/// MaxWidth keeps one line. A child box is laid out at the same width on a line of its own.
		/// Lines are aligned by HorizontalAlign within the widest line, which becomes Width. Call
		/// UpdateMinMaxWidth first, because it measures the words.
		/// </summary>
		public override void Layout(System.Drawing.Graphics g, int width) {
			System.Collections.ArrayList lines = new System.Collections.ArrayList();
			LineData line = AddLine(lines);
			int fitWidth = 0;
			placedElements.Clear();

			// fitWidth is not reset between runs, so consecutive text runs share a line.
			foreach (object o in items) {
				if (o is LayoutBox) {
					LayoutBox el = (LayoutBox)o;
					if (line.Elements.Count > 0) {
						line = AddLine(lines);
					}
					// A child box is laid out at the full width of the block, whatever its own
					// MaxWidth.
					el.Layout(g, width);
					AddToLine(line, el);
					line = AddLine(lines);
					fitWidth = 0;
				} else if (o is TextRun) {
					TextRun s = (TextRun)o;
					// Suppose width is 100 and the words are 40, 40 and 40. The third word brings
					// fitWidth to 120, so words 0 to 1 are placed as one segment, a new line
					// starts at word 2, and fitWidth ends at 40. A single 150-pixel word on an
					// empty line is kept there and overflows.
					int first = 0;
					for (int i = 0; i < s.BreakIndexes.Length; i++) {
						int w = (int)s.Widths[i];
						// A word that does not fit starts a new line, unless it would be the first
						// thing on its line.
						if ((fitWidth + w > width) && ((i > first) || (line.Elements.Count > 0))) {
							if (i > first) {
								AddToLine(line, NewSegment(s, first, i - 1));
							}
							line = AddLine(lines);
							fitWidth = 0;
							first = i;
						}
						fitWidth += w;
					}
					// Every run ends with one segment, even an empty run, which has a single
					// zero-width word.
					AddToLine(line, NewSegment(s, first, s.BreakIndexes.Length - 1));
				}
			}

			// Line widths are sums of integer segment widths, so the Ceiling does not change them.
			Width = 0;
			foreach (LineData l in lines) {
				Width = System.Math.Max(Width, (int)System.Math.Ceiling(l.Width));
			}

			int top = 0;
			foreach (LineData l in lines) {
				int left = 0;
				// The default for HorizontalAlignKey is Center, so a block whose styles set no
				// alignment centres its lines.
				switch (HorizontalAlign) {
					case HorizontalAlignment.Center:
						left = (int)((Width - l.Width) / 2);
						break;
					case HorizontalAlignment.Right:
						left = (int)(Width - l.Width);
						break;
				}
				// Pieces of one line stand on its bottom edge, so text in a larger font and text
				// in a smaller one end on the same line.
				foreach (LayoutBox el in l.Elements) {
					el.Left = left;
					el.Top = top + l.Height - el.Height;
					left += el.Width;
					placedElements.Add(el);
				}
				top += l.Height;
			}
			Height = top;
		}

		private static LineData AddLine(System.Collections.ArrayList lines) {
			LineData line = new LineData();
			line.Index = lines.Count;
			lines.Add(line);
			return line;
		}

		private static void AddToLine(LineData line, LayoutBox el) {
			line.Elements.Add(el);
			line.Width += el.Width;
			line.Height = System.Math.Max(line.Height, el.Height);
		}

		/// <summary>
		/// A segment covers the words first through last of the run. Its width is the sum of their
		/// measured widths, rounded up so the painted text is not wrapped inside it.
		/// </summary>
		private static TextSegment NewSegment(TextRun s, int first, int last) {
			float width = 0;
			for (int i = first; i <= last; i++) {
				width += s.Widths[i];
			}
			// offset is the character index where word first starts: one past the previous word's
			// break index.
			int offset = 0;
			if (first != 0) {
				offset = s.BreakIndexes[first - 1] + 1;
			}
			TextSegment seg = new TextSegment(s, first, last, offset);
			seg.Width = (int)System.Math.Ceiling(width);
			seg.Height = s.Font.Height;
			return seg;
		}

		public override void Paint(System.Drawing.Graphics g, int x, int y) {
			// Pieces outside the visible clip area are skipped. Both rectangles are in the
			// graphics' coordinates.
			System.Drawing.Rectangle gRect = System.Drawing.Rectangle.Ceiling(g.VisibleClipBounds);
			System.Drawing.Rectangle eRect = new System.Drawing.Rectangle(Left + x, Top + y, Width, Height);

			foreach (LayoutBox el in placedElements) {
				eRect = new System.Drawing.Rectangle(Left + el.Left + x, Top + el.Top + y, el.Width, el.Height);
				if (eRect.IntersectsWith(gRect)) {
					el.Paint(g, Left + x, Top + y);
				}
			}
		}
	}

	/// <summary>
	/// One laid-out line. Width is the sum of its pieces' widths and Height is the tallest piece.
	/// </summary>
	internal class LineData {
		public float Width;
		public System.Int32 Height;
		public System.Collections.ArrayList Elements;
		public int Index;

		public LineData() {
			Elements = new System.Collections.ArrayList();
		}
	}

	public partial class TextRun {
		/// <summary>
		/// Each run is tied to the block that made it, so its style values fall back to that block.
		/// </summary>
		private LayoutBox parent;
		/// <summary>
		/// Each entry is the index of the last character of one word, trailing spaces included.
		/// BreakIndexes and Widths line up entry by entry.
		/// </summary>
		private int[] breakIndexes;
		private float[] widths;
		private Style style;
		private string text;
		
		public TextRun(LayoutBox parent, string text, Style style) {
			this.parent = parent;
			this.text = text;
			this.style = style;
			ComputeBreakIndexes();
		}
		
		public int[] BreakIndexes {
			get {
				return breakIndexes;
			}
		}

		public float[] Widths {
			get {
				return widths;
			}
		}

		public Style Style {
			get {
				return style;
			}
			set {style = value;}
		}

		public string Text {
			get {
				return text;
			}
			set {text = value;}
		}

		public System.Drawing.Font Font {
			get {
				return (System.Drawing.Font)GetValue(StyleKey.FontKey);
			}
		}

		public object GetValue(StyleKey attr) {
			object val = null;
			if (style != null) {
				val = style.GetValue(attr);
			}
			
			if ((val == null) && (parent != null)) {
				val = parent.ResolveValue(attr);
			}
			
			if (val == null) {
				val = attr.DefaultValue;
			}
			
			return val;
		}

		public LayoutBox Parent {
			get {
				return parent;
			}
			set {parent = value;}
		}

		/// <summary>
		/// For "ab cd" the breaks are 2 and 4, so the words are "ab " and "cd". With two spaces, as
		/// in "ab  cd", the breaks are 3 and 5. Leading spaces join the first word. For empty text,
		/// the one break is -1.
		/// </summary>
		private void ComputeBreakIndexes() {
			System.Collections.ArrayList array = new System.Collections.ArrayList();
			bool found = false;
			bool split = false;
			int z;
			for (z = 0; z < text.Length; z++) {
				if (text[z] == ' ') {
					if (found) {
						split = true;
					}
				} else {
					// A newline closes the word before it, if there is one, and becomes the first
					// character of the next word. It does not force a line break in Layout.
					if (text[z] == '\n') {
						if (found) {
							split = true;
						}
					}
					
					if (split) {
						array.Add(z - 1);
						split = false;
					} else {
						found = true;
					}
				}
			}
			// The last word always runs to the end of the text.
			array.Add(text.Length - 1);
			
			breakIndexes = (int[])(array.ToArray(0.GetType()));
		}
		
		/// <summary>
		/// Measures each word on its own, with no wrapping. MeasureTrailingSpaces makes a word's
		/// trailing spaces count, so the words add up to about the width of the whole run. Widths
		/// is rebuilt on each call using the currently resolved font.
		/// </summary>
		public void MeasureWords(System.Drawing.Graphics g) {
			System.Drawing.StringFormat format = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
			format.FormatFlags = System.Drawing.StringFormatFlags.MeasureTrailingSpaces;
			widths = new float[breakIndexes.Length];
			int start = 0;
			System.Drawing.SizeF size = System.Drawing.SizeF.Empty;
			for (int i = 0; i < breakIndexes.Length; i++) {
				int end = breakIndexes[i];
				string s = text.Substring(start, end - start + 1);
				size = g.MeasureString(s, Font, new System.Drawing.Point(0, 0), format);
				widths[i] = size.Width;
				start = end + 1;
			}
		}
	}

	/// <summary>
	/// A box that shows one string, wrapped by GDI+ at the given width rather than by the word
	/// breaking in BlockBox.
	/// </summary>
	public class TextElement : LayoutBox {
		string text;
		
		public TextElement(string text, Style style) {
			this.text = text;
			Style = style;
		}

		public string Text {
			get {
				return text;
			}
			set {text = value;}
		}

		public override void UpdateMinMaxWidth(System.Drawing.Graphics g) {
			System.Drawing.StringFormat format = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
			// MinWidth is the width of a single "W". MaxWidth is the unwrapped text width plus 10.
			MinWidth = (int)(g.MeasureString("W", Font, new System.Drawing.Point(0, 0), format).Width);
			MaxWidth = (int)(g.MeasureString(text, Font, new System.Drawing.Point(0, 0), format).Width + 10);
		}

		public override void Layout(System.Drawing.Graphics g, int width) {
			System.Drawing.StringFormat format = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
			System.Drawing.SizeF size = g.MeasureString(text, Font, width, format);
			// The added 1 makes up for the fractions that the int casts drop. Height is never less
			// than one font line.
			Height = System.Math.Max(Font.Height, (int)size.Height + 1);
			Width = (int)size.Width + 1;
		}

		public override void Paint(System.Drawing.Graphics g, int x, int y) {
			System.Drawing.StringFormat format = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
			g.DrawString(text, Font, ForeColor, new System.Drawing.RectangleF(Left + x, Top + y, Width, Height), format);
		}
	}

	/// <summary>
	/// The constructor is private, so the static fields are the only keys. Styles store values in
	/// Hashtables keyed by these instances, and since no Equals override is present, keys compare
	/// by reference.
	/// </summary>
	public class StyleKey {
		private object defaultValue;
				
		private StyleKey(object defaultValue) {
			this.defaultValue = defaultValue;
		}

		public object DefaultValue {
			get {
				return defaultValue;
			}
		}

		/// <summary>
		/// These defaults end each ResolveValue lookup: a 10-point sans-serif font, black text on
		/// white, horizontal Center, vertical Left, padding 0, and margin and spacing of 1.
		/// </summary>
		public static StyleKey FontKey = new StyleKey(new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 10, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point));
		public static StyleKey ForeColorKey = new StyleKey(System.Drawing.Brushes.Black);
		public static StyleKey BackColorKey = new StyleKey(System.Drawing.Brushes.White);
		public static StyleKey HorizontalAlignKey = new StyleKey(HorizontalAlignment.Center);
		public static StyleKey VerticalAlignKey = new StyleKey(HorizontalAlignment.Left);
		public static StyleKey PaddingKey = new StyleKey(0);
		public static StyleKey MarginKey = new StyleKey(1);
		public static StyleKey SpacingKey = new StyleKey(1);
	}

	/// <summary>
	/// Maps names to styles. The default style is also stored under "default".
	/// </summary>
	public class StyleSheet {
		private Style defaultStyle;
		private System.Collections.Hashtable styles;
		
		public StyleSheet(Style defaultStyle) {
			this.defaultStyle = defaultStyle;
			styles = new System.Collections.Hashtable();
			styles.Add("default", defaultStyle);
		}
		
		public void AddStyle(Style style) {
			// Hashtable.Add throws if the name is already present, including "default".
			styles.Add(style.Name, style);
		}

		public Style DefaultStyle {
			get {
				return defaultStyle;
			}
			set {defaultStyle = value;}
		}

		/// <summary>
		/// Returns null for a name that is not in the sheet.
		/// </summary>
		public Style this[string name] {
			get {
				return (Style)styles[name];
			}
		}
	}

	/// <summary>
	/// A named set of values that falls back along a chain of parent styles. Unlike LayoutBox, it
	/// does not fall back to key defaults.
	/// </summary>
	public class Style {
		private string name;
		private Style parent;
		private System.Collections.Hashtable values;

		public Style(string name, Style parent) {
			this.name = name;
			this.parent = parent;
			values = new System.Collections.Hashtable();
		}

		/// <summary>
		/// Returns null when no style in the chain sets the key.
		/// </summary>
		public object GetValue(StyleKey attr) {
			object val = values[attr];
			if ((val == null) && (parent != null)) {
				val = parent.GetValue(attr);
			}
			return val;
		}

		/// <summary>
		/// The Remove before the Add lets a key be set again without Add throwing.
		/// </summary>
		public void SetValue(StyleKey attr, object val) {
			values.Remove(attr);
			values.Add(attr, val);
		}

		public string Name {
			get {
				return name;
			}
			set {name = value;}
		}

		public System.Drawing.Font Font {
			get {
				return (System.Drawing.Font)GetValue(StyleKey.FontKey);
			}
			set {SetValue(StyleKey.FontKey, value);}
		}

		public System.Drawing.Brush ForeColor {
			get {
				return (System.Drawing.Brush)GetValue(StyleKey.ForeColorKey);
			}
			set {SetValue(StyleKey.ForeColorKey, value);}
		}

		public System.Drawing.Brush BackColor {
			get {
				return (System.Drawing.Brush)GetValue(StyleKey.BackColorKey);
			}
			set {SetValue(StyleKey.BackColorKey, value);}
		}

		public HorizontalAlignment HorizontalAlign {
			get {
				return (HorizontalAlignment)GetValue(StyleKey.HorizontalAlignKey);
			}
			set {SetValue(StyleKey.HorizontalAlignKey, value);}
		}

		public HorizontalAlignment VerticalAlign {
			get {
				return (HorizontalAlignment)GetValue(StyleKey.VerticalAlignKey);
			}
			set {SetValue(StyleKey.VerticalAlignKey, value);}
		}

		/// <summary>
		/// These int getters unbox the result, so they throw when no style in the chain sets the
		/// key. The LayoutBox properties do not throw in that case, because they reach the key
		/// default.
		/// </summary>
		public int Padding {
			get {
				return (int)GetValue(StyleKey.PaddingKey);
			}
			set {SetValue(StyleKey.PaddingKey, value);}
		}

		public int Border {
			get {
				return (int)GetValue(StyleKey.PaddingKey);
			}
		}

		public int Margin {
			get {
				return (int)GetValue(StyleKey.MarginKey);
			}
			set {SetValue(StyleKey.MarginKey, value);}
		}

		public int Spacing {
			get {
				return (int)GetValue(StyleKey.SpacingKey);
			}
			set {SetValue(StyleKey.SpacingKey, value);}
		}
	}

	/// <summary>
	/// A grid of cells with row and column spans. AddCell places cells into columns.
	/// UpdateMinMaxWidth sizes the columns from the cell contents, and Layout places the columns,
	/// the rows and the content inside each cell.
	/// </summary>
	public class TableBox : LayoutBox {
		/// <summary>
		/// Wraps a cell's content. The table computes the cell's size and position itself, which is
		/// why the box methods below do nothing.
		/// </summary>
		public class TableCell : LayoutBox {
			public int RowSpan;
			public int ColSpan;
			public LayoutBox Element;
			public int ColumnIndex;

			public LayoutBox Content {
				get {
					return Element;
				}
				set {Element = value;}
			}

			public override void UpdateMinMaxWidth(System.Drawing.Graphics g) {
				
			}
						
			public override void Layout(System.Drawing.Graphics g, int width) {
				
			}
			
			/// <summary>
			/// Fills the cell, then paints its content with the cell's absolute corner as the
			/// origin.
			/// </summary>
			public override void Paint(System.Drawing.Graphics g, int x, int y) {
				g.FillRectangle(BackColor, Left + x, Top + y, Width, Height);
				Element.Paint(g, x + Left, y + Top);
			}
		}
		
		public class TableRow {
			public System.Collections.ArrayList Cells;
			public int Top;
			public int Height;
			
			public TableRow() {
				Cells = new System.Collections.ArrayList();
			}
		}
		
		public class TableColumn {
			public int MinWidth;
			public int MaxWidth;
			public int Left;
			public int Width;
			public float WidthRatio;
			/// <summary>
			/// The number of later rows still covered by a cell spanning down from above. AddCell
			/// and StartRow count it down.
			/// </summary>
			public int RowSpanRemaining;
			public int PercentWidth;
			public int PixelWidth;
		}

		private int percentWidth;
		private System.Collections.ArrayList rows;
		private System.Collections.ArrayList columns;
		/// <summary>
		/// Only the constructor sets this to true, so columns are measured once. Content added
		/// after the first UpdateMinMaxWidth is not measured again.
		/// </summary>
		private bool needsMeasure;
		/// <summary>
		/// -1 until the first StartRow, which AddCell needs before it can find a row.
		/// </summary>
		private int currentRow;
		private int currentColumn;
		
		public TableBox(Style style, int percentWidth) {
			rows = new System.Collections.ArrayList();
			columns = new System.Collections.ArrayList();
			currentRow = -1;
			needsMeasure = true;
			Style = style;
			this.percentWidth = percentWidth;
		}

		public int PercentWidth {
			get {
				return percentWidth;
			}
			set {percentWidth = value;}
		}
		
		public void StartRow() {
			// Covered columns right of the last row's last cell were not passed by AddCell: each
			// uses up one remaining row of its span here, as a skip in AddCell does.
			while (currentColumn < columns.Count) {
				TableBox.TableColumn col = (TableBox.TableColumn)columns[currentColumn];
				if (col.RowSpanRemaining > 0) {
					col.RowSpanRemaining--;
				}
				currentColumn++;
			}
			// This always adds a row, since rows are only ever added here.
			currentRow++;
			if (rows.Count < currentRow + 1) {
				rows.Add(new TableRow());
			}
			currentColumn = 0;
		}
		
		
		/// <summary>
		/// Example: row 0 has cell A with rowspan 2 and then cell B. Column 0 is left with one
		/// remaining row. In row 1, the first AddCell counts column 0 down to 0 and places the new
		/// cell at column 1.
		/// </summary>
		public TableCell AddCell(LayoutBox element, Style style, int rowSpan, int colSpan, int percentWidth, int pixelWidth) {
			TableBox.TableColumn col;
			
			// This loop only skips covered columns to the left of the new cell. Covered columns
			// further right are decremented by the next StartRow.
			while (currentColumn < columns.Count) {
				col = (TableBox.TableColumn)columns[currentColumn];
				if (col.RowSpanRemaining == 0) {
					break;
				} else {
					col.RowSpanRemaining--;
					currentColumn++;
				}
			}
			
			TableBox.TableCell pCell = new TableBox.TableCell();
			pCell.Element = element;
			pCell.Style = style;
			pCell.Parent = this;
			element.Parent = pCell;
			pCell.RowSpan = rowSpan;
			pCell.ColSpan = colSpan;
			// Spanned cells are placed by their first column. Widths and positions later look up
			// that column.
			pCell.ColumnIndex = currentColumn;
			TableBox.TableRow row = (TableBox.TableRow)rows[currentRow];
			row.Cells.Add(pCell);
			
			while (currentColumn + colSpan > columns.Count) {
				columns.Add(new TableBox.TableColumn());
			}
			
			if (rowSpan > 1) {
				for (int z = 0; z < colSpan; z++) {
					col = (TableBox.TableColumn)columns[currentColumn + z];
					col.RowSpanRemaining = rowSpan - 1;
				}
			}
			currentColumn += colSpan;
			// Width attributes go onto the last column the cell covers. Percent and pixel widths
			// each keep the largest value seen for that column.
			TableBox.TableColumn lastcol = (TableBox.TableColumn)columns[currentColumn - 1];
			lastcol.PercentWidth = System.Math.Max(lastcol.PercentWidth, percentWidth);
			lastcol.PixelWidth = System.Math.Max(lastcol.PixelWidth, pixelWidth);
			return pCell;
		}
		
		public override void UpdateMinMaxWidth(System.Drawing.Graphics g) {
			// Cells are taken in row order, so a spanning cell is checked against the column sizes
			// found so far, before single cells in later rows are counted.
			if (needsMeasure) {
				TableBox.TableColumn col = null;
				foreach (TableBox.TableRow row in rows) {
					foreach (TableBox.TableCell cell in row.Cells) {
						cell.Element.UpdateMinMaxWidth(g);
						int colSpan = cell.ColSpan;
						col = (TableBox.TableColumn)columns[cell.ColumnIndex];

						if (colSpan == 1) {
							col.MinWidth = System.Math.Max(col.MinWidth, cell.Element.MinWidth);
							col.MaxWidth = System.Math.Max(col.MaxWidth, cell.Element.MaxWidth);
						} else {
							int minWidth = 0;
							int maxWidth = 0;
							for (int i = cell.ColumnIndex; i < cell.ColumnIndex + colSpan; i++) {
								TableBox.TableColumn tmpCol = (TableBox.TableColumn)columns[i];
								minWidth += tmpCol.MinWidth;
								maxWidth += tmpCol.MaxWidth;
							}

							// Only the shortfall is spread, evenly and with integer division. A
							// cell with minimum 100 over columns of 30 and 40 adds 15 to each,
							// making 45 and 55.
							int avgMinWidth = cell.Element.MinWidth - minWidth;
							int avgMaxWidth = cell.Element.MaxWidth - maxWidth;

							if ((avgMinWidth > 0) || (avgMaxWidth > 0)) {
								int incMinWidth = System.Math.Max(0, avgMinWidth) / colSpan;
								int incMaxWidth = System.Math.Max(0, avgMaxWidth) / colSpan;

								for (int i = cell.ColumnIndex; i < cell.ColumnIndex + colSpan; i++) {
									TableBox.TableColumn tmpCol = (TableBox.TableColumn)columns[i];
									tmpCol.MinWidth += incMinWidth;
									tmpCol.MaxWidth += incMaxWidth;
								}

							}
						}
					}
				}
				
				// Each column adds one spacing, two margins, two paddings and its own size, and
				// one more spacing and two borders close the sum. With minimums 50 and 60, border
				// 0, spacing 1 and margin 1, MinWidth is 53 + 63 + 1 = 117.
				MinWidth = Border;
				MaxWidth = Border;
				foreach (TableBox.TableColumn vCol in columns) {
					// A pixel width raises a column's maximum, but not its minimum.
					vCol.MaxWidth = System.Math.Max(vCol.MaxWidth, vCol.PixelWidth);
					MinWidth += Spacing;
					MaxWidth += Spacing;
					MinWidth += Margin * 2;
					MaxWidth += Margin * 2;
					MinWidth += Padding * 2;
					MaxWidth += Padding * 2;
					MinWidth += vCol.MinWidth;
					MaxWidth += vCol.MaxWidth;
				}
		
				MinWidth += Spacing;
				MaxWidth += Spacing;
				MinWidth += Border;
				MaxWidth += Border;
				
				needsMeasure = false;
			}
		}

		/// <summary>
		/// There are three cases: every column at its maximum, every column at its minimum, or the
		/// minimums plus shares of the spare width. Column widths include padding and margin on
		/// both sides. Then Width equals Border + Spacing + the sum of each width plus Spacing, +
		/// Border, which matches how MinWidth and MaxWidth were added up.
		/// </summary>
		public override void Layout(System.Drawing.Graphics g, int layoutWidth) {
			int xPos = Border + Spacing;
			if (percentWidth != 0) {
				// A 50 percent table given 400 pixels is laid out in 200. A percent table never
				// takes the all-maximum case.
				layoutWidth = layoutWidth * percentWidth / 100;
			}
			
			if ((MaxWidth < layoutWidth) && (percentWidth == 0)) {
				foreach (TableBox.TableColumn col in columns) {
					col.Width = col.MaxWidth + Padding * 2 + Margin * 2;
					col.Left = xPos;
					xPos += col.Width + Spacing;
				}
			} else if (MinWidth > layoutWidth) {
				// Here the table is wider than layoutWidth and overflows it.
				foreach (TableBox.TableColumn col in columns) {
					col.Width = col.MinWidth + Padding * 2 + Margin * 2;
					col.Left = xPos;
					xPos += col.Width + Spacing;
				}
			} else {
				// The spare width is split in proportion to each column's maximum width. With
				// spare 60 and column maximums 100 and 200, the columns gain 20 and 40. If every
				// maximum is 0, the columns share it evenly.
				int spareWidth = layoutWidth - MinWidth;
				int maxWidthSum = 0;
				foreach (TableBox.TableColumn col in columns) {
					maxWidthSum += col.MaxWidth;
				}
				foreach (TableBox.TableColumn col in columns) {
					col.WidthRatio = (maxWidthSum == 0) ? 1f / columns.Count : (float)col.MaxWidth / (float)maxWidthSum;
				}
					
				// The fixed space outside the columns. For two columns with border 0, spacing 1
				// and margin 1, it is 0 + 2 * 4 + 1 = 9.
				int proportionalWidth = Border * 2 + columns.Count * (Spacing * 2 + Margin * 2) + Spacing;
				foreach (TableBox.TableColumn col in columns) {
					if (col.PercentWidth == 0) {
						col.Width = (int)(col.MinWidth + (col.WidthRatio * spareWidth)) + Padding * 2 + Margin * 2;
					} else {						
						// A percent column takes its share of the space left after the fixed
						// space, but never less than its minimum. With layoutWidth 500 and the 9
						// above, a 50 percent column gets 245. Percent columns do not take from
						// spareWidth, so the total can differ from layoutWidth.
						col.Width = System.Math.Max(col.MinWidth, (layoutWidth - proportionalWidth) * col.PercentWidth / 100) + Padding * 2 + Margin * 2;
					}
					col.Left = xPos;
					xPos += col.Width + Spacing;
				}
			}					
			Width = xPos + Border;
			
			// Heights start from 0, because later rows are raised by spanning cells above them
			// before those rows are reached.
			foreach (TableBox.TableRow row in rows) {
				row.Height = 0;
			}

			int rowTop = Border + Spacing;
			int height = 0;
			int rIndex = 0;
			foreach (TableBox.TableRow row in rows) {
				height = row.Height;
				foreach (TableBox.TableCell cell in row.Cells) {
					TableBox.TableColumn col = (TableBox.TableColumn)columns[cell.ColumnIndex];
					cell.Width = col.Width;
					if (cell.ColSpan > 1) {
						// A cell spanning columns of 50 and 60 with spacing 1 is 111 wide, since
						// it also covers the gap between them.
						cell.Width = (cell.ColSpan - 1) * Spacing;
						for (int i = cell.ColumnIndex; i < cell.ColumnIndex + cell.ColSpan; i++) {
							cell.Width += ((TableBox.TableColumn)columns[i]).Width;
						}
					}
					// The content is laid out inside the cell's padding and margin on both sides.
					cell.Element.Layout(g, cell.Width - Padding * 2 - Margin * 2);
					int rowHeight = cell.Element.Height + Padding * 2 + Margin * 2;
					// A rowspan that runs past the last row ends at the last row.
					cell.RowSpan = System.Math.Min(cell.RowSpan, rows.Count - rIndex);
					if (cell.RowSpan > 1) {
						// A row-spanning cell's height is shared evenly across its rows, and each
						// later row is raised to at least that share.
						int cellHeight = rowHeight / cell.RowSpan;
						height = System.Math.Max(height, cellHeight);
						for (int i = rIndex + 1; i < rIndex + cell.RowSpan; i++) {
							TableBox.TableRow tmpRow = (TableBox.TableRow)rows[i];
							tmpRow.Height = System.Math.Max(tmpRow.Height, cellHeight);
						}
					} else {
						height = System.Math.Max(height, rowHeight);
					}
				}
				row.Top = rowTop;
				row.Height = height;
				rowTop += height + Spacing;
				rIndex++;
			}
			Height = rowTop + Border;
			rIndex = 0;
			foreach (TableBox.TableRow row in rows) {
				foreach (TableBox.TableCell cell in row.Cells) {
					TableBox.TableColumn col = (TableBox.TableColumn)columns[cell.ColumnIndex];
					height = row.Height;
					// A row-spanning cell is as tall as its rows plus the spacing between them.
					if (cell.RowSpan > 1) {
						height = (cell.RowSpan - 1) * Spacing;
						for (int i = rIndex; i < rIndex + cell.RowSpan; i++) {
							TableBox.TableRow tmpRow = (TableBox.TableRow)rows[i];
							height += tmpRow.Height;
						}
					}
					cell.Left = col.Left;
					cell.Top = row.Top;
					cell.Height = height;

					if (cell.Element != null) {
						// The content sits inside the cell's padding and margin. VerticalAlign
						// uses the horizontal values, with Center meaning middle and Right meaning
						// bottom. Left, the default, keeps it at the top.
						cell.Element.Top = Padding + Margin;
						int height1 = cell.Height - Padding * 2 - Margin * 2;
						switch (cell.Element.VerticalAlign)
						{
			                case HorizontalAlignment.Center:
					        cell.Element.Top += (height1 - cell.Element.Height) / 2;
			                    break;
			                case HorizontalAlignment.Right:
				            cell.Element.Top += height1 - cell.Element.Height;
			                    break;
						}
						cell.Element.Left = Padding + Margin;

						int width = cell.Width - Padding * 2 - Margin * 2;

						switch (cell.Element.HorizontalAlign)
						{
			                case HorizontalAlignment.Center:
					        cell.Element.Left += (width - cell.Element.Width) / 2;
			                    break;
			                case HorizontalAlignment.Right:
					        cell.Element.Left += width - cell.Element.Width;
			                    break; 
						}
					}
				}
				rIndex++;
			}
			
			
		}

		/// <summary>
		/// Fills the whole table area, then paints each cell with the table's absolute corner as
		/// the origin. Unlike BlockBox, no cell is skipped by the clip area.
		/// </summary>
		public override void Paint(System.Drawing.Graphics g, int x, int y) {
			g.FillRectangle(BackColor, Left + x, Top + y, Width, Height);
			foreach (TableBox.TableRow row in rows) {
				foreach (TableBox.TableCell cell in row.Cells) {
					cell.Paint(g, this.Left + x, this.Top + y);
				}
			}
		}		
	}
}
