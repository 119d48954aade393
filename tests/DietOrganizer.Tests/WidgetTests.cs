/*
 * Builds InlineTextBox and ViewHostPanel on their own, with no form, and checks how they take
 * typed characters, size themselves and track the mouse. Mouse moves are delivered by calling the
 * protected OnMouseMove through reflection, and the tab under the mouse is read from a private
 * field of the strip.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using Controls;
using Widgets;
using Xunit;

namespace DietOrganizer.Tests
{
    // The widgets as the program's views build them.
    public class WidgetTests
    {
        [Fact]
        public void InlineEditorTakesEveryCharWhenNothingIsRestrictedAndOnlyTheAllowedOnesOtherwise()
        {
            InlineTextBox free = new InlineTextBox();
            free.SendChar('x');
            Assert.Equal("x", free.TextBox.Text);

            // The quantity editor of the Foods grid takes digits and the decimal separator.
            InlineTextBox quantity = new InlineTextBox();
            // Only digits and the current culture's decimal separator are allowed, so 'x' is
            // dropped and '5' is kept.
            quantity.TextBox.AllowedChars = "0123456789" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            quantity.SendChar('x');
            Assert.Equal("", quantity.TextBox.Text);
            quantity.SendChar('5');
            Assert.Equal("5", quantity.TextBox.Text);
        }

        [Fact]
        public void InlineEditorRaisesItsSizeEventsAndFitsItsFrameToANewFont()
        {
            InlineTextBox editor = new InlineTextBox();
            int resized = 0, sizeChanged = 0;
            editor.Resize += delegate { resized++; };
            editor.SizeChanged += delegate { sizeChanged++; };
            editor.Bounds = new Rectangle(10, 10, 70, 24);  // as the grid puts it over a cell
            Assert.True(resized > 0);
            Assert.True(sizeChanged > 0);
            // A 70-pixel-wide frame gives a 66-pixel box, 2 pixels of frame on each side.
            Assert.Equal(66, editor.TextBox.Width);

            editor.AutoHeight = true;
            // With AutoHeight on, the frame's height is the box's height plus 4.
            editor.Width = 80;  // the frame fits the box's height at the old font
            Assert.Equal(editor.TextBox.Height + 4, editor.Height);
            // A 24-point font makes the box taller than 24 pixels, and the frame grows to keep the
            // 4-pixel margin.
            editor.Font = new Font(editor.Font.FontFamily, 24);
            Assert.True(editor.TextBox.Height > 24);
            Assert.Equal(editor.TextBox.Height + 4, editor.Height);
        }

        [Fact]
        public void NavigatorTakesTheMouseBeforeItHasTabsAndAfterTheyAreCleared()
        {
            ViewHostPanel navigator = new ViewHostPanel();
            navigator.Size = new Size(110, 300);
            TabStrip strip = (TabStrip)navigator.Controls[0];
            // A move over the strip before it has tabs selects nothing.
            Move(strip, 20, 10);
            Assert.Null(strip.SelectedTab);
            Assert.Null(navigator.SelectedView);

            strip.Tabs.Add(new TabStrip.TabItem("Calendar", null));
            strip.Tabs.Add(new TabStrip.TabItem("Foods", null));
            // Two pixels below the top of the second tab, so inside it.
            Move(strip, 20, strip.Tabs[1].Bounds.Top + 2);
            Assert.Same(strip.Tabs[1], Field(strip, "hoverTab"));
            strip.Tabs.Clear();
            // After Clear, a move over the old tab area selects nothing.
            Move(strip, 20, 10);
            Assert.Null(strip.SelectedTab);
        }

        private static void Move(Control control, int x, int y)
        {
            // OnMouseMove is protected, so it is found and called with the non-public instance
            // flags.
            typeof(Control).GetMethod("OnMouseMove", Private).Invoke(control,
                new object[] { new MouseEventArgs(MouseButtons.None, 0, x, y, 0) });
        }

        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private static object Field(object o, string name) => o.GetType().GetField(name, Private).GetValue(o);
    }
}
