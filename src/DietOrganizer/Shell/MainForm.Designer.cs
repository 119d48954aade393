namespace DietOrganizer.Shell
{
  using System;
  using System.Drawing;
  using System.Collections;
  using System.IO;
  using System.Windows.Forms;
  using App.Model;
  using App.Commands;
  using Widgets;

public partial class MainForm
 {
 private CommandMenuItem undoItem;
 private CommandMenuItem redoItem;
 private MainMenu shownMenu;
 private bool shuttingDown;

  /// <summary>
  /// Starts the program: splash, main window, message loop. A .dto path as the first argument is
  /// opened at start.
  /// </summary>
  [STAThread]
  static void Main(string[] args)
    {
    if (args.Length > 0)
      startupFile = args[0];

    App.Views.SplashForm splashForm = new App.Views.SplashForm();
    // The main window is built by AppHost on first use, which also checks the stored
    // registration, so the splash knows how long to stay.
    MainForm mainWindow = AppHost.MainWindow;
    Core.CommonHelpers.CenterForm(splashForm);
    splashForm.Show();
    splashForm.Refresh();

    mainWindow.Splash = splashForm;
    mainWindow.InitializeWindow();
    try
      {
      Application.Run(mainWindow);
      }
    catch (Exception)
      {
      // Leaving from Load (an expired trial that is not registered) closes the window while
      // Mono is still showing it, and Mono then fails; the program is ending anyway.
      if (!mainWindow.shuttingDown)
        throw;
      }
    }

  #region Windows Form Designer generated code
  /// <summary>
  /// Designer controls only; it runs inside AppHost's static constructor, so it touches nothing of
  /// AppHost.
  /// </summary>
  private void InitializeComponent()
    {
    this.components = new System.ComponentModel.Container();
    this.toolbarPanel = new Panel();
    this.statusBar = new StatusBar();
    this.statusBarPanel = new StatusBarPanel();
    this.toolbarHost = new Panel();
    this.splitPane = new global::Controls.SplitPanel();
    this.navigator = new global::Controls.ViewHostPanel();
    this.contentPanel = new Panel();
    this.focusPanel = new Panel();
    this.imageList = new ImageList(this.components);
    this.toolTip = new ToolTip(this.components);
    this.helpProvider = new HelpProvider();
    ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel)).BeginInit();
    this.SuspendLayout();
    //
    // imageList: blank placeholders for the toolbar's buttons
    //
    this.imageList.ImageSize = new Size(16, 16);
    this.imageList.ColorDepth = ColorDepth.Depth32Bit;
    for (int i = 0; i < 8; i++)
      {
      Bitmap blank = new Bitmap(16, 16);
      this.imageList.Images.Add(blank);
      }
    //
    // toolbarPanel: holds the toolbar above an etched line, painted in its bottom padding
    //
    this.toolbarPanel.Dock = DockStyle.Top;
    this.toolbarPanel.DockPadding.Bottom = 5;
    // The toolbar (16 pixel images) lays itself out 24 pixels high; the panel fits that exactly,
    // since under Mono a filled toolbar of another height keeps resizing itself.
    this.toolbarPanel.Height = 29;
    this.toolbarPanel.Name = "toolbarPanel";
    this.toolbarPanel.Paint += new PaintEventHandler(this.ToolbarPanel_Paint);
    //
    // statusBar
    //
    this.statusBarPanel.AutoSize = StatusBarPanelAutoSize.Spring;
    this.statusBarPanel.Text = "";
    this.statusBar.Panels.AddRange(new StatusBarPanel[] { this.statusBarPanel });
    this.statusBar.ShowPanels = true;
    this.statusBar.Dock = DockStyle.Bottom;
    this.statusBar.Name = "statusBar";
    //
    // contentPanel inside toolbarHost: where the current view's content goes
    //
    this.contentPanel.Dock = DockStyle.Fill;
    this.contentPanel.Name = "contentPanel";
    this.toolbarHost.Dock = DockStyle.Fill;
    this.toolbarHost.Name = "toolbarHost";
    this.toolbarHost.Controls.Add(this.contentPanel);
    //
    // splitPane: navigator | splitter | header bar over the content
    //
    this.navigator.Name = "navigator";
    this.splitPane.Dock = DockStyle.Fill;
    this.splitPane.Name = "splitPane";
    this.splitPane.Navigator = this.navigator;
    this.splitPane.Content = this.toolbarHost;
    //
    // focusPanel: takes the focus while a view's content is taken away
    //
    this.focusPanel.Size = new Size(0, 0);
    this.focusPanel.TabStop = true;
    this.focusPanel.Name = "focusPanel";
    //
    // MainForm
    //
    // Size rather than ClientSize: Mono reapplies a set ClientSize whenever the menu changes.
    this.Size = new Size(800, 600);
    this.Controls.Add(this.splitPane);
    this.Controls.Add(this.toolbarPanel);
    this.Controls.Add(this.statusBar);
    this.Controls.Add(this.focusPanel);
    this.Name = "MainForm";
    this.StartPosition = FormStartPosition.Manual;
    this.Text = "DietOrganizer";
    this.Load += new EventHandler(this.MainForm_Load);
    this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
    ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel)).EndInit();
    this.ResumeLayout(false);
    }
  #endregion

  #region Menus and toolbar

  private CommandMenuItem NewItem(string text, Core.ActionId id, object tag)
    {
    return NewItem(text, id, tag, Shortcut.None, this);
    }

  /// <summary>
  /// A menu item that sends id and tag to the handler; enabled and checked are set now, since a
  /// context menu does not refresh them when it opens.
  /// </summary>
  private CommandMenuItem NewItem(string text, Core.ActionId id, object tag, Shortcut shortcut, Core.IActionHandler handler)
    {
    CommandMenuItem item = new CommandMenuItem(id, handler, tag);
    item.Text = text;
    if (shortcut != Shortcut.None)
      item.Shortcut = shortcut;
    item.Enabled = handler.IsActionEnabled(item, id, tag);
    item.Checked = handler.IsActionChecked(item, id, tag);
    return item;
    }

  private ToolBar CreateToolBar()
    {
    ActionToolBar toolBar = new ActionToolBar();
    toolBar.Appearance = ToolBarAppearance.Flat;
    toolBar.TextAlign = ToolBarTextAlign.Right;
    toolBar.Divider = false;
    toolBar.DropDownArrows = true;
    toolBar.ShowToolTips = true;
    toolBar.Wrappable = false;
    toolBar.ImageList = imageList;

    toolBar.Buttons.Add(NewButton("New", "New document", Core.ActionId.NewFile, this, 0));
    toolBar.Buttons.Add(NewButton("Open", "Open a document", Core.ActionId.OpenFile, this, 1));
    toolBar.Buttons.Add(NewButton("Save", "Save the document", Core.ActionId.SaveFile, this, 2));
    if (AppHost.CurrentDocument != null)
      {
      CommandHistory history = AppHost.GetCommandStack();
      toolBar.Buttons.Add(Core.ToolBarFactory.CreateSeparator());
      toolBar.Buttons.Add(NewButton("Undo", "Undo", Core.ActionId.Undo, history, 3));
      toolBar.Buttons.Add(NewButton("Redo", "Redo", Core.ActionId.Redo, history, 4));
      toolBar.Buttons.Add(Core.ToolBarFactory.CreateSeparator());
      toolBar.Buttons.Add(NewButton("Find", "Find and replace", Core.ActionId.Find, this, 5));
      toolBar.Buttons.Add(NewButton("New User", "Add a user", Core.ActionId.ShowProfile, this, 6));
      }
    return toolBar;
    }

  private ActionToolBarButton NewButton(string text, string tip, Core.ActionId id, Core.IActionHandler handler, int image)
    {
    ActionToolBarButton button = new ActionToolBarButton(id, handler, null);
    button.Text = text;
    button.ToolTipText = tip;
    button.ImageIndex = image;
    button.Enabled = handler.IsActionEnabled(this, id, null);
    return button;
    }

  private MenuItem CreateFileMenu()
    {
    PopupMenu menu = new PopupMenu("&File");
    menu.MenuItems.Add(NewItem("&New", Core.ActionId.NewFile, null, Shortcut.CtrlN, this));
    menu.MenuItems.Add(NewItem("&Open...", Core.ActionId.OpenFile, null, Shortcut.CtrlO, this));
    menu.MenuItems.Add(NewItem("&Save", Core.ActionId.SaveFile, null, Shortcut.CtrlS, this));
    menu.MenuItems.Add(NewItem("Save &As...", Core.ActionId.SaveAs, null));
    menu.MenuItems.Add(NewItem("&Close", Core.ActionId.Close, null));

    // Recent files open through the Open action with their path as the tag.
    ArrayList files = AppHost.RecentFileList.Files;
    ArrayList names = AppHost.RecentFileList.GetNamesWithoutExtension();
    if (files.Count > 0)
      {
      menu.MenuItems.Add("-");
      for (int i = 0; i < files.Count; i++)
        menu.MenuItems.Add(NewItem("&" + (i + 1) + " " + names[i], Core.ActionId.OpenFile, files[i]));
      }
    menu.MenuItems.Add("-");
    menu.MenuItems.Add(NewItem("E&xit", Core.ActionId.Exit, null));
    return menu;
    }

  private MenuItem CreateEditMenu()
    {
    CommandHistory history = AppHost.GetCommandStack();
    PopupMenu menu = new PopupMenu("&Edit");
    // The texts name the command.
    undoItem = NewItem("&Undo", Core.ActionId.Undo, null, Shortcut.CtrlZ, history);
    redoItem = NewItem("&Redo", Core.ActionId.Redo, null, Shortcut.CtrlY, history);
    UpdateUndoItems();
    menu.MenuItems.Add(undoItem);
    menu.MenuItems.Add(redoItem);
    menu.MenuItems.Add("-");
    menu.MenuItems.Add(NewItem("&Find and Replace...", Core.ActionId.Find, null, Shortcut.CtrlF, this));
    return menu;
    }

  private void UpdateUndoItems()
    {
    CommandHistory history = AppHost.GetCommandStack();
    if (undoItem == null || redoItem == null || history == null)
      return;
    string undoText = history.CanUndo() ? "&Undo " + history.PeekUndoName() : "&Undo";
    string redoText = history.CanRedo() ? "&Redo " + history.PeekRedoName() : "&Redo";
    if (undoItem.Text != undoText)
      undoItem.Text = undoText;
    if (redoItem.Text != redoText)
      redoItem.Text = redoText;
    // Mono runs a shortcut without opening the menu first, so Ctrl+Z/Ctrl+Y need the state now.
    if (undoItem.Enabled != history.CanUndo())
      undoItem.Enabled = history.CanUndo();
    if (redoItem.Enabled != history.CanRedo())
      redoItem.Enabled = history.CanRedo();
    }

  private MenuItem CreateViewMenu()
    {
    PopupMenu menu = new PopupMenu("&View");
    menu.MenuItems.Add(NewItem("&Toolbar", Core.ActionId.ToolBar, null));
    menu.MenuItems.Add(NewItem("&Status Bar", Core.ActionId.StatusBar, null));
    menu.MenuItems.Add(NewItem("&Navigator", Core.ActionId.Navigator, null));
    menu.MenuItems.Add("-");
    AddViewItems(menu);
    return menu;
    }

  /// <summary>
  /// One item per view in navigator order, with the view's shortcut.
  /// </summary>
  private void AddViewItems(Menu menu)
    {
    if (views == null)
      return;
    foreach (Core.View view in views)
      {
      CommandMenuItem item = NewItem(view.Caption, Core.ActionId.CurrentView, view, view.Shortcut, this);
      item.RadioCheck = true;
      menu.MenuItems.Add(item);
      }
    }

  private MenuItem CreateInsertMenu()
    {
    PopupMenu menu = new PopupMenu("&Insert");
    menu.MenuItems.Add(NewItem("New &User", Core.ActionId.ShowProfile, null));
    menu.MenuItems.Add(NewItem("&Remove User", Core.ActionId.Delete, null));
    menu.MenuItems.Add("-");
    // The document's users; the checked one is the user the views work on.
    foreach (UserProfile user in AppHost.CurrentDocument.GetUsers())
      {
      CommandMenuItem item = NewItem(UserCaption(user), Core.ActionId.ShowProfile, user);
      item.RadioCheck = true;
      menu.MenuItems.Add(item);
      }
    return menu;
    }

  private string UserCaption(UserProfile user)
    {
    if (user.Name != null && user.Name != "")
      return user.Name;
    return "User " + (AppHost.CurrentDocument.GetUsers().IndexOf(user) + 1);
    }

  private MenuItem CreateToolsMenu()
    {
    PopupMenu menu = new PopupMenu("&Tools");
    menu.MenuItems.Add(NewItem("&Import...", Core.ActionId.Import, null));
    return menu;
    }

  /// <summary>
  /// Opens the Report view, or one of its reports; while the view is shown, its own report items
  /// merge into this menu.
  /// </summary>
  private MenuItem CreateReportsMenu()
    {
    PopupMenu menu = new PopupMenu("&Reports");
    CommandMenuItem item = NewItem("&Report View", Core.ActionId.CurrentView, reportView);
    menu.MenuItems.Add(item);
    foreach (Reports.ReportBase report in reportView.Reports)
      menu.MenuItems.Add(NewItem(report.ToString(), Core.ActionId.ShowReport, report));
    return menu;
    }

  private MenuItem CreateHelpMenu()
    {
    PopupMenu menu = new PopupMenu("&Help");
    menu.MenuItems.Add(NewItem("&Contents", Core.ActionId.Help, null, Shortcut.F1, this));
    menu.MenuItems.Add(NewItem("&Help...", Core.ActionId.Options, null));
    menu.MenuItems.Add("-");
    menu.MenuItems.Add(NewItem("&Register...", Core.ActionId.Register, null));
    menu.MenuItems.Add(NewItem("&About DietOrganizer", Core.ActionId.About, null));
    return menu;
    }

  /// <summary>
  /// Shown from the strip that stands in for the hidden navigator.
  /// </summary>
  private ContextMenu CreateNavigatorContextMenu()
    {
    ContextMenu menu = new DefaultContextMenu();
    menu.MenuItems.Add(NewItem("&Navigator", Core.ActionId.Navigator, null));
    return menu;
    }

  /// <summary>
  /// Shown from the content header: the views, and the navigator toggle.
  /// </summary>
  private ContextMenu CreateViewContextMenu()
    {
    ContextMenu menu = new DefaultContextMenu();
    AddViewItems(menu);
    menu.MenuItems.Add("-");
    menu.MenuItems.Add(NewItem("&Navigator", Core.ActionId.Navigator, null));
    return menu;
    }

  /// <summary>
  /// Moves the items of main, then those of view, into target. A view's top-level item with the
  /// same text as a main one has its items appended to that menu; any other goes before Help.
  /// Items are moved, not cloned, so they keep their own class and click routing.
  /// </summary>
  private void MergeMenu(MainMenu target, MainMenu main, MainMenu view)
    {
    foreach (MenuItem item in TakeItems(main))
      target.MenuItems.Add(item);
    if (view == null)
      return;
    foreach (MenuItem item in TakeItems(view))
      {
      MenuItem same = null;
      foreach (MenuItem top in target.MenuItems)
        {
        if (MenuText(top) == MenuText(item))
          same = top;
        }
      if (same != null)
        {
        MenuItem[] children = TakeItems(item);
        if (children.Length > 0 && same.MenuItems.Count > 0)
          same.MenuItems.Add("-");
        foreach (MenuItem child in children)
          same.MenuItems.Add(child);
        }
      else
        {
        // Help stays last.
        target.MenuItems.Add(Math.Max(0, target.MenuItems.Count - 1), item);
        }
      }
    }

  private static MenuItem[] TakeItems(Menu menu)
    {
    MenuItem[] items = new MenuItem[menu.MenuItems.Count];
    menu.MenuItems.CopyTo(items, 0);
    menu.MenuItems.Clear();
    return items;
    }

  private static string MenuText(MenuItem item)
    {
    return item.Text.Replace("&", "").Trim().ToLower();
    }

  #endregion

  #region Documents

  /// <summary>
  /// Opens a .dto file in place of the open document (asking to save that first), then shows the
  /// views and the document's menus.
  /// </summary>
  public void OpenFile(string fileName)
    {
    if (!AppHost.ConfirmSaveChanges())
      return;
    Document document;
    try
      {
      Cursor = Cursors.WaitCursor;
      document = Document.Open(fileName);
      }
    catch (Exception e)
      {
      Console.WriteLine(e);
      Cursor = Cursors.Default;
      MessageBox.Show(this, "Could not open " + fileName + "\n" + e.Message, "DietOrganizer", MessageBoxButtons.OK, MessageBoxIcon.Error);
      return;
      }
    Cursor = Cursors.Default;
    AppHost.RecentFileList.AddFile(fileName);
    AppHost.Config.SetString(Setting.LastFile, fileName);
    ShowDocument(document);
    }

  /// <summary>
  /// A new untitled document with the shipped catalogue, in place of the open one.
  /// </summary>
  private void NewFile()
    {
    if (!AppHost.ConfirmSaveChanges())
      return;
    Document document;
    try
      {
      document = Document.CreateNew();
      }
    catch (Exception e)
      {
      Console.WriteLine(e);
      MessageBox.Show(this, "Could not create a document\n" + e.Message, "DietOrganizer", MessageBoxButtons.OK, MessageBoxIcon.Error);
      return;
      }
    ShowDocument(document);
    }

  private void ShowDocument(Document document)
    {
    AppHost.CurrentDocument = document;
    // Every view brings itself up to date with the new document.
    AppHost.OnRefreshed();
    UpdateTitle();
    toolbarHost.Show();
    // Menus and toolbar are rebuilt for the document by the view's merge.
    Core.View view = currentView;
    if (view == null)
      view = navigator.SelectedView;
    if (view == null)
      view = (Core.View)views[0];
    SelectView(view);
    }

  private void SaveFile(bool askName)
    {
    Document document = AppHost.CurrentDocument;
    if (askName || document.IsUntitled())
      {
      SaveFileDialog d = new SaveFileDialog();
      d.Filter = "DietOrganizer files (*.dto)|*.dto;";
      d.CheckPathExists = true;
      d.FileName = document.GetFileName();
      if (d.ShowDialog() != DialogResult.OK)
        return;
      AppHost.SaveDocument(d.FileName);
      }
    else
      {
      AppHost.SaveDocument(document.GetFileName());
      }
    UpdateTitle();
    RebuildMenus();
    }

  private void UpdateTitle()
    {
    string title = "DietOrganizer";
    if (AppHost.CurrentDocument != null)
      title += " - " + Path.GetFileNameWithoutExtension(AppHost.CurrentDocument.GetFileName());
    if (Text != title)
      Text = title;
    }

  /// <summary>
  /// Rebuilds menus and toolbar, with the current view's merged in.
  /// </summary>
  private void RebuildMenus()
    {
    if (currentView != null)
      currentView.ShowView();
    else
      {
      MainMenu oldMenu = base.Menu;
      ToolBar oldToolBar = MainToolBar;
      base.Menu = CreateMainMenu();
      MainToolBar = CreateToolBar();
      if (oldMenu != null)
        oldMenu.Dispose();
      if (oldToolBar != null)
        oldToolBar.Dispose();
      }
    }

  #endregion

  #region Views

  /// <summary>
  /// Makes view the current one: the old view's content is taken out and hidden, the new one's
  /// put in, the navigator follows, and the view merges its menu, toolbar and header. Without a
  /// document there is nothing to show.
  /// </summary>
  public void SelectView(Core.View view)
    {
    if (view == null || AppHost.CurrentDocument == null)
      return;
    SuspendLayout();
    if (currentView != null)
      {
      AppHost.OnViewHiding();
      if (currentView != view)
        {
        focusPanel.Focus();
        contentPanel.Controls.Remove(currentView.Content);
        }
      currentView.HideView();
      }
    currentView = view;
    Control content = view.Content;
    if (content.Parent != contentPanel)
      {
      content.Dock = DockStyle.Fill;
      contentPanel.Controls.Add(content);
      }
    content.Visible = true;
    splitPane.ContentHeader.Text = view.Caption;
    helpProvider.SetHelpKeyword(this, view.Description);
    navigator.BindView(view);
    view.ShowView();
    ResumeLayout();
    }

  public void ReloadCurrentView()
    {
    if (currentView != null && AppHost.CurrentDocument != null)
      currentView.LoadView();
    }

  public void OnUserRemoved(UserProfile user)
    {
    ReloadCurrentView();
    }

  /// <summary>
  /// Makes user and day current and shows the view that lists them.
  /// </summary>
  private void ShowUserDay(UserProfile user, DateTime date, Core.View view)
    {
    AppHost.CurrentDocument.SetCurrentUser(user);
    AppHost.SharedJournal.SelectedDate = date;
    SelectView(view);
    }

  public void SelectFoodLine(UserProfile user, DateTime date, int pos)
    {
    ShowUserDay(user, date, foodView);
    foodView.SelectItem(pos);
    }

  public void SelectExerciseLine(UserProfile user, DateTime date, int pos)
    {
    ShowUserDay(user, date, exerciseView);
    exerciseView.SelectItem(pos);
    }

  public void SelectText(UserProfile user, DateTime date, int pos, int len)
    {
    ShowUserDay(user, date, journalView);
    journalView.SelectRange(pos, len);
    }

  /// <summary>
  /// Keeps the toolbar buttons, the Undo/Redo texts, the title and the status text up to date.
  /// Values are only written when they change.
  /// </summary>
  private void OnApplicationIdle(object sender, EventArgs e)
    {
    // Mono draws a menu bar put on a shown window with all its items at one place until the
    // window's size changes.
    if (base.Menu != shownMenu)
      {
      shownMenu = base.Menu;
      Height += 1;
      Height -= 1;
      }
    if (mainToolBar != null)
      {
      foreach (ToolBarButton b in mainToolBar.Buttons)
        {
        ActionToolBarButton button = b as ActionToolBarButton;
        if (button == null || button.Action == null)
          continue;
        bool enabled = button.Action.IsActionEnabled(mainToolBar, button.CommandId, button.Tag);
        if (button.Enabled != enabled)
          button.Enabled = enabled;
        if (button.Style == ToolBarButtonStyle.ToggleButton)
          {
          bool pushed = button.Action.IsActionChecked(mainToolBar, button.CommandId, button.Tag);
          if (button.Pushed != pushed)
            button.Pushed = pushed;
          }
        }
      }
    UpdateUndoItems();
    UpdateTitle();
    // With the document closed no view is shown, so the header bar goes blank.
    if (currentView == null && splitPane.ContentHeader.Text != "")
      {
      splitPane.ContentHeader.Text = "";
      SplitContent = null;
      }
    if (AppHost.CurrentDocument != null && AppHost.Views != null)
      {
      object status = AppHost.GetStatusBar();
      string text = (status == null) ? "" : status.ToString();
      if (statusBarPanel.Text != text)
        statusBarPanel.Text = text;
      }
    }

  #endregion

  #region IActionHandler

  public void DoAction(object sender, Core.ActionId id, object tag)
    {
    switch (id)
      {
      case Core.ActionId.DefaultAction:
      case Core.ActionId.NewFile:
        NewFile();
        break;

      case Core.ActionId.OpenFile:
        if (tag is string)
          OpenFile((string)tag);
        else
          ShowOpenFileDialog();
        break;

      case Core.ActionId.SaveFile:
        SaveFile(false);
        break;

      case Core.ActionId.SaveAs:
        SaveFile(true);
        break;

      case Core.ActionId.Close:
        if (AppHost.ConfirmSaveChanges())
          CloseFile();
        break;

      case Core.ActionId.Exit:
        Close();
        break;

      case Core.ActionId.Find:
        // The tab follows the view: exercise lines, journal text, else food lines.
        int tab = 0;
        if (currentView == exerciseView)
          tab = 1;
        else if (currentView == journalView)
          tab = 2;
        FindReplaceDialog.ShowTab(tab);
        break;

      case Core.ActionId.ToolBar:
        toolbarPanel.Visible = !toolbarPanel.Visible;
        break;

      case Core.ActionId.StatusBar:
        statusBar.Visible = !statusBar.Visible;
        break;

      case Core.ActionId.Navigator:
        navigator.Visible = !navigator.Visible;
        break;

      case Core.ActionId.CurrentView:
        SelectView(tag as Core.View);
        break;

      case Core.ActionId.ShowReport:
        SelectView(reportView);
        reportView.ShowReport(tag as Reports.ReportBase);
        break;

      case Core.ActionId.ShowProfile:
        if (tag is UserProfile)
          AppHost.CurrentDocument.SetCurrentUser((UserProfile)tag);
        else
          AddUser();
        RebuildMenus();
        break;

      case Core.ActionId.Delete:
        RemoveUser();
        break;

      case Core.ActionId.Import:
        ImportDialog.ShowDialog(this);
        break;

      case Core.ActionId.Help:
        if (currentView != null)
          Help.ShowHelp(this, helpProvider.HelpNamespace, HelpNavigator.Topic, currentView.Description);
        else
          Help.ShowHelp(this, helpProvider.HelpNamespace, HelpNavigator.TableOfContents);
        break;

      case Core.ActionId.Options:
        HelpDialog.ShowDialog(this);
        break;

      case Core.ActionId.Register:
        ShowRegistration();
        break;

      case Core.ActionId.About:
        AboutDialog.ShowAppInfo();
        AboutDialog.ShowDialog(this);
        break;
      }
    }

  public bool IsActionEnabled(object sender, Core.ActionId id, object tag)
    {
    bool hasDocument = AppHost.CurrentDocument != null;
    bool result;
    switch (id)
      {
      case Core.ActionId.DefaultAction:
      case Core.ActionId.NewFile:
      case Core.ActionId.OpenFile:
      case Core.ActionId.Exit:
      case Core.ActionId.ToolBar:
      case Core.ActionId.StatusBar:
      case Core.ActionId.Navigator:
      case Core.ActionId.Help:
      case Core.ActionId.Options:
      case Core.ActionId.About:
        result = true;
        break;

      case Core.ActionId.Register:
        result = !ProductLicense.Instance.IsRegistered;
        break;

      case Core.ActionId.Delete:
        // The last user stays.
        result = hasDocument && AppHost.CurrentDocument.GetUsers().Count > 1;
        break;

      case Core.ActionId.SaveFile:
      case Core.ActionId.SaveAs:
      case Core.ActionId.Close:
      case Core.ActionId.Find:
      case Core.ActionId.CurrentView:
      case Core.ActionId.ShowReport:
      case Core.ActionId.ShowProfile:
      case Core.ActionId.Import:
        result = hasDocument;
        break;

      default:
        result = false;
        break;
      }
    return result;
    }

  /// <summary>
  /// Adds a user through the command history and makes it the current user.
  /// </summary>
  private void AddUser()
    {
    UserProfile user = new UserProfile();
    user.Name = "User " + (AppHost.CurrentDocument.GetUsers().Count + 1);
    AppHost.GetCommandStack().Execute(new AddUserCommand(user));
    AppHost.CurrentDocument.SetCurrentUser(user);
    }

  private void RemoveUser()
    {
    UserProfile user = AppHost.CurrentDocument.GetCurrentUser();
    if (user == null)
      return;
    // The document then falls back to its first user.
    AppHost.GetCommandStack().Execute(new RemoveUserCommand(user));
    RebuildMenus();
    }

  #endregion
 }
}
