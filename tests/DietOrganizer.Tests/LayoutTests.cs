/*
 * Checks the layout boxes: markup loaded by HtmlLoader is measured, laid out to a 150-pixel width
 * and painted onto a bitmap, and TableBox cells are added row by row to see which column each
 * lands in under row spans and how a spanning cell changes the table's minimum and maximum widths.
 * Each test measures with UpdateMinMaxWidth before it lays out or reads widths.
 */
using System.Drawing;
using DietOrganizer.Layout;
using Xunit;

namespace DietOrganizer.Tests
{
    public class LayoutTests
    {
        [Fact]
        public void MarkupLaysOutIntoWrappedLinesAndPaints()
        {
            // One style, named "default", makes up the whole sheet.
            HtmlLoader loader = new HtmlLoader(new StyleSheet(new Style("default", null)));
            loader.LoadString("<html><body>Some words that wrap onto several lines at this narrow width." +
                "<table><tr><td rowspan=\"2\">A</td><td colspan=\"2\">B and C</td></tr>" +
                "<tr><td>D</td><td>E</td></tr></table></body></html>");
            using (Bitmap bmp = new Bitmap(150, 300))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // A white background, so only painted text counts as dark below.
                g.Clear(Color.White);
                loader.Body.UpdateMinMaxWidth(g);
                loader.Body.Layout(g, 150);
                loader.Body.Paint(g, 0, 0);

                int lineHeight = ((Font)StyleKey.FontKey.DefaultValue).Height;
                // The text wraps onto more than three lines at this width.
                Assert.True(loader.Body.Height > 3 * lineHeight);
                // The body may exceed the layout width by at most 2 pixels.
                Assert.True(loader.Body.Width <= 152);
                int dark = 0;
                // Counts dark pixels (brightness under 0.5) within the first line's height; more
                // than 20 shows that text was drawn.
                for (int y = 0; y < lineHeight; y++)
                    for (int x = 0; x < 150; x++)
                        if (bmp.GetPixel(x, y).GetBrightness() < 0.5f) dark++;
                Assert.True(dark > 20);
            }
        }

        [Fact]
        public void TableCellsSkipRowSpansAndNarrowSpansLeaveColumnsAlone()
        {
            Style style = new Style("default", null);
            TableBox table = new TableBox(style, 0);
            table.StartRow();
            // The cell takes the first column, and the 2 gives it two rows.
            Assert.Equal(0, table.AddCell(Text("tall", style), style, 2, 1, 0, 0).ColumnIndex);
            table.AddCell(Text("a b c d e f g h i j", style), style, 1, 1, 0, 0);
            table.AddCell(Text("k l m n o p q r s t", style), style, 1, 1, 0, 0);
            table.StartRow();
            // The first column is still covered by the row span above.
            Assert.Equal(1, table.AddCell(Text("Wordy", style), style, 1, 2, 0, 0).ColumnIndex);

            // The same first row without spans and without the spanning row, kept as the baseline
            // for widths.
            TableBox plain = new TableBox(style, 0);
            plain.StartRow();
            plain.AddCell(Text("tall", style), style, 1, 1, 0, 0);
            plain.AddCell(Text("a b c d e f g h i j", style), style, 1, 1, 0, 0);
            plain.AddCell(Text("k l m n o p q r s t", style), style, 1, 1, 0, 0);
            // The bitmap only supplies a Graphics to measure text with.
            using (Bitmap bmp = new Bitmap(10, 10))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                table.UpdateMinMaxWidth(g);
                plain.UpdateMinMaxWidth(g);
            }
            // The spanning cell is wider than the columns' minimums but narrower than their maximums:
            // it raises the minimum only.
            Assert.True(table.MinWidth > plain.MinWidth);
            Assert.Equal(plain.MaxWidth, table.MaxWidth);
        }

        [Fact]
        public void RowSpanInTheLastColumnEndsAfterAShorterRow()
        {
            Style style = new Style("default", null);
            TableBox table = new TableBox(style, 0);
            table.StartRow();
            table.AddCell(Text("A", style), style, 1, 1, 0, 0);
            // B spans two rows in column 1.
            Assert.Equal(1, table.AddCell(Text("B", style), style, 2, 1, 0, 0).ColumnIndex);
            table.StartRow();
            // C in the second row sits beside B, which still covers column 1.
            table.AddCell(Text("C", style), style, 1, 1, 0, 0);
            table.StartRow();
            table.AddCell(Text("D", style), style, 1, 1, 0, 0);
            // B covers the first two rows only, so E goes under it.
            Assert.Equal(1, table.AddCell(Text("E", style), style, 1, 1, 0, 0).ColumnIndex);
        }

        /// <summary>
        /// A block box holding the text in the given style.
        /// </summary>
        private static BlockBox Text(string text, Style style)
        {
            BlockBox box = new BlockBox(style);
            box.AddText(text, style);
            return box;
        }
    }
}
