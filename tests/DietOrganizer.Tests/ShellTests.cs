/*
 * Drives the one shared main window that AppHost holds, through DoAction, menu clicks and its
 * controls, and checks the menus, toolbar buttons, current view, saved settings and registration.
 * The window and AppHost's static state carry over from one test to the next, so the constructor
 * first brings both back to the no-document state by creating a new document and closing it. The
 * helpers read menu and toolbar captions with the ampersands removed, so tests can find items by
 * their plain text and compare whole menus as string arrays.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App.Model;
using App.Views;
using ChartDateControls;
using Core;
using DietOrganizer.Shell;
using ViewControls;
using Xunit;

namespace DietOrganizer.Tests
{
    // The main window as Main builds it; never shown, as its Load opens the trial notice.
    public class ShellTests
    {
        /// <summary>
        /// Top menus shown while a document is open, in order; tests filter the menu bar by this
        /// list, so menus a view adds may sit between them.
        /// </summary>
        private static readonly string[] DocumentMenus = { "File", "Edit", "View", "Insert", "Tools", "Reports", "Help" };
        /// <summary>
        /// The same window object is used by every test, so whatever one test leaves on it is seen
        /// by the next.
        /// </summary>
        private readonly MainForm w = AppHost.MainWindow;

        // Each test starts from the window as File > Close of a new document leaves it.
        public ShellTests()
        {
            AppHost.CurrentDocument = null;  // a changed document is dropped, never closed in the window
            // Only the first test to run finds Views unset and builds the window; later tests
            // reuse it.
            if (w.Views == null)
                w.InitializeWindow();
            // New then Close is the path to the no-document state that every test starts from.
            w.DoAction(w, ActionId.NewFile, null);
            Assert.False(AppHost.CurrentDocument.IsDirty());  // else Close would ask to save it
            w.DoAction(w, ActionId.Close, null);
        }

        [Fact]
        public void StartShowsTheSevenViewsAndWithoutADocumentFileViewHelp()
        {
            // Same order as w.Views and the navigator's tabs, so index i names view i.
            string[] names = { "Calendar", "Foods", "Exercise", "Measure", "Journal", "Chart", "Report" };
            Widgets.TabStrip tabs = (Widgets.TabStrip)w.Navigator.Controls[0];
            for (int i = 0; i < names.Length; i++)
            {
                Assert.Same(w.Views[i], tabs.Tabs[i].Tag);
                // The view items begin at index 4 of the View menu; shortcuts are taken to run on
                // from Ctrl+F1, e.g. Foods (i = 1) gets Ctrl+F2.
                MenuItem item = Top("View").MenuItems[4 + i];
                Assert.Equal(names[i], item.Text);
                Assert.Equal((Shortcut)((int)Shortcut.CtrlF1 + i), item.Shortcut);
            }
            // With no document only File, View and Help remain, the toolbar keeps New, Open and
            // Save, and Save is disabled.
            Assert.Equal(new[] { "File", "View", "Help" }, Tops());
            Assert.Equal(new[] { "New", "Open", "Save" }, Buttons());
            Assert.False(w.IsActionEnabled(w, ActionId.SaveFile, null));
        }

        [Fact]
        public void NewDocumentBringsTheDocumentMenusAndAView()
        {
            w.DoAction(w, ActionId.NewFile, null);
            Assert.True(AppHost.CurrentDocument.IsUntitled());
            // A new document comes with at least ten foods already in it.
            Assert.True(AppHost.CurrentDocument.GetFoods().Count >= 10);
            Assert.Equal(DocumentMenus, Tops().Where(DocumentMenus.Contains));
            Assert.Contains("Undo", Buttons());
            // The current view's content is placed in the content panel.
            Assert.Contains(w.CurrentView.Content, w.ContentPanel.Controls.Cast<Control>());
            Assert.Equal("DietOrganizer - Untitled", w.Text);
        }

        [Fact]
        public void SwitchingViewsMergesTheirItemsAndDropsThePreviousOnes()
        {
            w.DoAction(w, ActionId.NewFile, null);
            // Notes on the shared selected day, so the Journal shown later has text to select.
            AppHost.CurrentDocument.GetCurrentUser().GetOrCreateEntry(AppHost.SharedJournal.SelectedDate).Notes = "Tea";
            Top("View", "Foods").PerformClick();
            Control foods = w.CurrentView.Content;
            // Exactly one View item is checked, the one for the current view.
            Assert.Equal(new[] { "Foods" }, Top("View").MenuItems.Cast<MenuItem>().Where(m => m.Checked).Select(m => m.Text));
            Assert.Same(w.CurrentView, w.Navigator.SelectedView);
            Assert.Equal(DocumentMenus, Tops());
            // The Foods view merges its own Edit item and toolbar button into the window's.
            Assert.Contains("Quantity and Unit...", Texts(Top("Edit").MenuItems));
            Assert.Contains("Up", Buttons());

            ((Widgets.TabStrip)w.Navigator.Controls[0]).SelectedIndex = 4;  // the navigator: Journal
            // Switching away removes the old content and its merged items: Edit goes back to
            // exactly the Journal's list.
            Assert.IsType<JournalView>(w.CurrentView);
            Assert.DoesNotContain(foods, w.ContentPanel.Controls.Cast<Control>());
            Assert.Equal(new[] { "Undo", "Redo", "-", "Find and Replace...", "-", "Cut", "Copy", "Paste", "Select All" },
                Texts(Top("Edit").MenuItems));
            Assert.DoesNotContain("Up", Buttons());
            Top("Edit", "Select All").PerformClick();  // a moved item still reaches the view
            // Select All reached the Journal's editor, so the whole notes text is selected.
            Assert.Equal("Tea", ((TextViewHost)w.CurrentView.Content).Editor.SelectedText);

            // A new top menu goes before Help.
            w.DoAction(w, ActionId.CurrentView, w.Views[6]);
            // The Report view's own top menu lands after Reports and before Help.
            Assert.Equal(new[] { "File", "Edit", "View", "Insert", "Tools", "Reports", "Report", "Help" }, Tops());
        }

        [Fact]
        public void CalendarDayIsTheProgramsDateTitledByMonth()
        {
            w.DoAction(w, ActionId.NewFile, null);
            // A leap day; PageDown moves one month, to 2024-03-29, which becomes the program's
            // date.
            AppHost.SharedJournal.SelectedDate = new DateTime(2024, 2, 29);
            AppHost.CurrentDocument.GetCurrentUser().GetOrCreateEntry(new DateTime(2024, 3, 29)).Notes = "Picked";
            w.DoAction(w, ActionId.CurrentView, w.Views[0]);
            ((Widgets.CalendarView)w.CurrentView.Content).HandleKeyDown(new KeyEventArgs(Keys.PageDown));
            Assert.Equal(new DateTime(2024, 3, 29), AppHost.SharedJournal.SelectedDate);
            // The calendar's header shows the month of the new date.
            Assert.Equal("March 2024", w.SplitPane.HeaderPanel.Controls[0].Text);
            w.DoAction(w, ActionId.CurrentView, w.Views[4]);
            // The Journal opens on the date the calendar chose, showing that day's notes.
            Assert.Equal("Picked", ((TextViewHost)w.CurrentView.Content).Editor.Text);
        }

        [Fact]
        public void RegistrationRefusesAWrongOrEmptyKeyAndStoresNothing()
        {
            // The file's write time before and after shows whether registering wrote to it.
            string file = Application.StartupPath + "\\" + AppHost.RegistrationFileName;
            DateTime saved = File.GetLastWriteTimeUtc(file);
            string name = AppHost.Registration.Name, key = AppHost.Registration.Key;
            // Both a wrong key and an empty one; the first text box takes the name, the second the
            // key.
            foreach (string typed in new[] { "WRONG-KEY", "" })
                using (RegistrationForm form = new RegistrationForm())
                {
                    TextBox[] boxes = form.Controls.OfType<TextBox>().ToArray();
                    boxes[0].Text = "Pat Doe";
                    boxes[1].Text = typed;
                    Assert.False(form.Register());
                }
            // After both refusals the licence is still unregistered and the stored name and key
            // are unchanged.
            Assert.False(ProductLicense.Instance.IsRegistered);
            Assert.Equal(name, AppHost.Registration.Name);
            Assert.Equal(key, AppHost.Registration.Key);
            Assert.Equal(saved, File.GetLastWriteTimeUtc(file));
        }

        [Fact]
        public void TogglesFlipThePartsAndAreSavedAsAreTheBounds()
        {
            // The window's parts are shown in a plain form, as the window can't be.
            Control[] parts = new Control[w.Controls.Count];
            w.Controls.CopyTo(parts, 0);
            Form host = new Form();
            try
            {
                host.Controls.AddRange(parts);
                host.Show();
                Toggle(ActionId.ToolBar, w.MainToolBar.Parent, Setting.ToolBarVisible);
                Toggle(ActionId.StatusBar, w.StatusBar, Setting.StatusBarVisible);
                Toggle(ActionId.Navigator, w.Navigator, Setting.NavigatorVisible);
            }
            finally
            {
                // In finally so the window gets its parts back even when an assertion fails, as
                // later tests use it.
                w.Controls.AddRange(parts);
                host.Dispose();
            }
            // Each change of size or location is saved at once, e.g. 700x500 moved to (30, 40) is
            // stored as (30, 40, 700, 500).
            w.Size = new Size(700, 500);
            Assert.Equal(new Rectangle(w.Location, new Size(700, 500)), AppHost.Config.GetRectangle(Setting.WindowBounds));
            w.Location = new Point(30, 40);
            Assert.Equal(new Rectangle(30, 40, 700, 500), AppHost.Config.GetRectangle(Setting.WindowBounds));
        }

        [Fact]
        public void EachReportsItemShowsTheReportViewWithThatReport()
        {
            w.DoAction(w, ActionId.NewFile, null);
            ReportView view = (ReportView)w.Views[6];
            ListBox list = FoodViewTests.Find<ListBox>(((Core.View)view).Content, "reportList");
            string[] pages = new string[view.Reports.Count];
            for (int i = 0; i < pages.Length; i++)
            {
                // Starting from the Calendar each time shows that the Reports item itself switches
                // to the Report view.
                w.DoAction(w, ActionId.CurrentView, w.Views[0]);
                // The Reports items after the first follow view.Reports in order.
                MenuItem item = Top("Reports").MenuItems[i + 1];
                Assert.Equal(view.Reports[i].ToString(), item.Text);
                item.PerformClick();
                Assert.Same(view, w.CurrentView);
                Assert.Same(view.Reports[i], list.SelectedItem);
                pages[i] = ((AxSHDocVw.AxWebBrowser)view.Content.Controls[0]).PageText;
            }
            // Every report renders a different page.
            Assert.Equal(pages.Length, pages.Distinct().Count());
        }

        [Fact]
        public void AnAllRecordedReportCoversTheDaysAddedWhileItsViewWasHidden()
        {
            // The new food line is added to yesterday while the Foods view, not the report, is
            // showing.
            AppHost.SharedJournal.SelectedDate = DateTime.Today;
            w.DoAction(w, ActionId.NewFile, null);
            ReportView view = (ReportView)w.Views[6];
            Top("Reports").MenuItems[1].PerformClick();  // Food Intake, over All Recorded
            w.DoAction(w, ActionId.CurrentView, w.Views[1]);
            UserProfile user = AppHost.CurrentDocument.GetCurrentUser();
            App.Commands.ItemList list = new App.Commands.ItemList();
            list.Add(new App.Commands.FoodLinePosition(FoodViewTests.Line("Apple", 100, "gm"), 0));
            // Run through the command stack as a user edit would be.
            AppHost.GetCommandStack().Execute(new App.Commands.AddFoodLinesCommand(user,
                user.GetOrCreateEntry(DateTime.Today.AddDays(-1)), list, null, null));
            // Coming back to the report must reload it so the All Recorded range takes in the new
            // day.
            w.DoAction(w, ActionId.CurrentView, view);
            string page = ((AxSHDocVw.AxWebBrowser)view.Content.Controls[0]).PageText;
            Assert.Contains("Food Intake Report", page);
            Assert.Contains("Apple", page);
        }

        // The view being left reloads on ViewHiding while it is still in the window: the Chart's reload
        // focuses its list, and a focus left on a removed control stops the main window's shortcuts.
        [Fact]
        public void TheViewBeingLeftReloadsWhileItIsStillInTheWindow()
        {
            w.DoAction(w, ActionId.NewFile, null);
            Control chart = ((Core.View)w.Views[5]).Content;
            w.DoAction(w, ActionId.CurrentView, w.Views[5]);
            bool inWindow = false;
            // Records whether the chart content was still in the content panel when ViewHiding was
            // raised.
            RefreshHandler check = () => inWindow = chart.Parent == w.ContentPanel;
            AppHost.ViewHiding += check;
            // The handler is removed in finally, as ViewHiding is on static AppHost and would
            // outlive this test.
            try { w.DoAction(w, ActionId.CurrentView, w.Views[6]); }
            finally { AppHost.ViewHiding -= check; }
            Assert.True(inWindow);
        }

        // The View item's check and the saved setting follow the part.
        private void Toggle(ActionId id, Control part, Setting setting)
        {
            // Two passes check both hiding and showing, whatever state the part starts in.
            for (int i = 0; i < 2; i++)
            {
                bool shown = part.Visible;
                w.DoAction(w, id, null);
                Assert.Equal(!shown, part.Visible);
                Assert.Equal(!shown, w.IsActionChecked(w, id, null));
                Assert.Equal(!shown, AppHost.Config.GetBool(setting));
                // The split pane's navigator header is shown exactly when the navigator is hidden.
                if (id == ActionId.Navigator)
                    Assert.Equal(shown, w.SplitPane.NavigatorHeader.Visible);
            }
        }

        private string[] Tops() => Texts(w.Menu.MenuItems);

        private MenuItem Top(string text, string item = null)
        {
            // A caption not found gives index -1, and the lookup throws.
            MenuItem top = w.Menu.MenuItems[Array.IndexOf(Tops(), text)];
            return item == null ? top : top.MenuItems[Array.IndexOf(Texts(top.MenuItems), item)];
        }

        /// <summary>
        /// Strips the mnemonic ampersands so "&amp;File" compares as "File".
        /// </summary>
        private static string[] Texts(Menu.MenuItemCollection items) =>
            items.Cast<MenuItem>().Select(m => m.Text.Replace("&", "")).ToArray();

        /// <summary>
        /// Toolbar separators have empty text and are left out.
        /// </summary>
        private string[] Buttons() =>
            w.MainToolBar.Buttons.Cast<ToolBarButton>().Where(b => b.Text != "").Select(b => b.Text).ToArray();
    }
}
