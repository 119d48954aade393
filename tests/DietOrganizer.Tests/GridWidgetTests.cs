using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using App.Model;
using FoodUi;
using Widgets;
using Xunit;

namespace DietOrganizer.Tests
{
    // The Foods view's line grid as the main window builds it, shown in a plain form so that it
    // takes the focus and the pointer, with three lines of the selected day.
    public class GridWidgetTests : IDisposable
    {
        private readonly Form host = new Form();
        private readonly FoodListBinder grid;
        private int selectionChanges;

        public GridWidgetTests()
        {
            AppHost.CurrentDocument = Document.CreateNew();
            AppHost.SharedJournal.SelectedDate = new DateTime(2024, 3, 4);
            FoodView view = new FoodView();
            view.LoadView();
            FoodPanel panel = (FoodPanel)view.Content;
            grid = panel.GetListHost().Binder;
            host.Size = new Size(900, 600);
            panel.Dock = DockStyle.Fill;
            host.Controls.Add(panel);
            host.Show();
            host.Activate();
            grid.AddItems(new ArrayList { FoodViewTests.Line("Apple", 1, "medium"), FoodViewTests.Line("Banana", 1, "medium"), FoodViewTests.Line("Orange", 1, "medium") });
            ((RowGrid)grid).SelectionChanged += delegate { selectionChanges++; };
        }

        // The view stays alive (it follows the document), so its panel is taken out of the form first.
        public void Dispose()
        {
            host.Controls.Clear();
            host.Dispose();
        }

        [Fact]
        public void DraggingBelowTheListExtendsAndReportsTheSelectionAndARangeCanBeDeselected()
        {
            grid.SelectLine(0);
            Mouse("OnMouseDown", 0, 100);  // on the first line's food
            // Held below the list, each scroll tick takes in the next row.
            Point below = new Point(100, ((RowGrid)grid).ScrollParent.ViewportRect.Bottom + 20);
            MovePointer(below);
            int changes = selectionChanges;
            Tick();
            Assert.Equal(new bool[] { true, true, false, false }, Selected());
            Assert.Equal(1, grid.ActiveRow.Index);
            Assert.Equal(changes + 1, selectionChanges);
            Tick();
            Assert.Equal(new bool[] { true, true, true, false }, Selected());
            Assert.Equal(changes + 2, selectionChanges);
            Mouse("OnMouseUp", 2, 100);

            // Down pressed while the button is held drops the drag's anchor: the ticks then leave the rows alone.
            grid.SelectLine(0);
            Mouse("OnMouseDown", 0, 100);
            grid.DoKeyDown(Keys.Down, false, false);
            MovePointer(below);
            Tick();
            Assert.Equal(new bool[] { false, true, false, false }, Selected());
            Assert.Equal(1, grid.ActiveRow.Index);
            Mouse("OnMouseUp", 1, 100);

            grid.SelectAllLines();
            ((RowGrid)grid).SelectRange(1, 0, false);
            Assert.Equal(new bool[] { false, false, true, false }, Selected());
        }

        [Fact]
        public void DoubleClickOnTheQuantityOpensTheEditorRaisesDoubleClickAndTheEditorKeepsTheFocus()
        {
            int doubleClicks = 0;
            grid.DoubleClick += delegate { doubleClicks++; };
            grid.SelectLine(0);
            // The quantity column: after meal (76) and food (220).
            Mouse("OnMouseDown", 0, 310);
            MovePointer(new Point(310, RowMiddle(0)));
            Invoke(grid, "OnDoubleClick", EventArgs.Empty);
            Assert.True(grid.IsEditing);  // editing
            Assert.Equal(1, doubleClicks);
            RestrictedTextBox editor = ((InlineTextBox)grid.Editor).TextBox;
            Assert.True(editor.Focused);

            // A click on the list while the editor is open hands the focus back to the editor.
            grid.Focus();
            Assert.True(editor.Focused);
            Assert.False(grid.Focused);
        }

        private void Mouse(string method, int row, int x)
        {
            Invoke(grid, method, new MouseEventArgs(MouseButtons.Left, 1, x, RowMiddle(row), 0));
        }

        private int RowMiddle(int row)
        {
            Rectangle area = grid.Rows[row].Area;
            return area.Y + area.Height / 2;
        }

        // Puts the pointer at a point of the grid and checks that it went there.
        private void MovePointer(Point p)
        {
            Point screen = grid.PointToScreen(p);
            Cursor.Position = screen;
            Assert.Equal(screen, Control.MousePosition);
        }

        // One tick of the grid's scroll timer, which runs while the held mouse is outside the list.
        private void Tick()
        {
            object timer = typeof(RowGrid).GetField("ScrollTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid);
            Invoke(timer, "OnTick", EventArgs.Empty);
        }

        private static void Invoke(object target, string method, EventArgs e)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { e.GetType() }, null);
            try
            {
                m.Invoke(target, new object[] { e });
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        private bool[] Selected()
        {
            ArrayList selected = new ArrayList();
            foreach (RowGrid.GridRow row in grid.Rows)
                selected.Add(row.IsSelected);
            return (bool[])selected.ToArray(typeof(bool));
        }
    }
}
