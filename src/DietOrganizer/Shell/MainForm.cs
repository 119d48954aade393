/*
 * Main application window: it hosts a navigator of seven views beside a content panel, with a
 * toolbar, menu and status bar, and answers checked-state queries as an action handler.
 * InitializeWindow must run after construction. It builds the views, menu and toolbar, restores
 * visibility and window bounds from AppHost.Config, and then subscribes the handlers that write
 * later changes back. MergeMenus swaps in a menu and toolbar combined from a view's own, and
 * CloseFile rebuilds them without the document menus. On load the form checks the trial, opens a
 * file and tells the splash form it may close.
 */
namespace DietOrganizer.Shell
{
  using System;
  using System.Runtime.InteropServices;
  using System.Drawing;
  using System.Collections;
  using System.Windows.Forms;
  using App.Model;

public partial class MainForm : Form, Core.IActionHandler

 {
 private Panel toolbarHost;
 private StatusBar statusBar;
 private global::Controls.SplitPanel splitPane;
 private global::Controls.ViewHostPanel navigator;
 private Panel contentPanel;
 private StatusBarPanel statusBarPanel;
 private ImageList imageList;
 private System.ComponentModel.IContainer components;

 private ArrayList views;
 private Core.View currentView;
 private Calendars.CalendarView calendarView;
 private FoodUi.FoodView foodView;
 private App.Views2.ExerciseView exerciseView;
 private MeasurementUi.MeasurementView measurementView;
 private ViewControls.JournalView journalView;
 private ChartControls.ChartViewPage chartViewPage;
 private ChartDateControls.ReportView reportView;
 private ToolBar mainToolBar;
 private ToolTip toolTip;
 private App.Views.FindReplaceForm findReplaceDialog;
 private App.Views.AboutBox aboutDialog;
 private App.Views.HelpForm helpDialog;
 private App.Views.UnitPickerView unitPickerDialog;
 private App.Views.VersionedForm minutesDialog;
 private App.Views.ImportForm importDialog;
 private BrowserViews.HtmlBrowser browser;
 private Reports.SimpleReport report;
 private object tag;
 private HelpProvider helpProvider;
 private App.Views.SplashForm splash;

 /// <summary>
 /// When null, MainForm_Load falls back on the last-file setting; otherwise it opens this path.
 /// </summary>
 static private string startupFile = null;

 /// <summary>
 /// Win32 ShowWindow from User32.dll, which takes a window handle and a show command.
 /// </summary>
 [DllImport("User32.dll")]
 public static extern Int32 ShowWindow(IntPtr hWnd, int swCommand);

 private Panel toolbarPanel;
 private Panel focusPanel;
 private DateTime startTime;

  public MainForm()

    {
    InitializeComponent();
    }

  protected override void Dispose(bool disposing)


    {
    if (disposing)
     {
     if (components != null)
       {
         components.Dispose();
       }
     }
    base.Dispose(disposing);
   }

  public App.Views.SplashForm Splash
  {
    get
    {
      return splash;
     }

    set
     {
     splash = value;
     }
  }

  public void InitializeWindow()

    {
    helpProvider.HelpNamespace = Application.StartupPath + @"\DietOrganizerHelp.chm";

    Text = "DietOrganizer";

    calendarView = new Calendars.CalendarView()
      ;
    foodView = new FoodUi.FoodView()
      ;
    exerciseView = new App.Views2.ExerciseView()
      ;
    measurementView = new MeasurementUi.MeasurementView()
      ;
    journalView = new ViewControls.JournalView()
      ;
    chartViewPage = new ChartControls.ChartViewPage()
      ;
    reportView = new ChartDateControls.ReportView()
      ;

    // AddView sets each view's Order to its position in this list, so the navigator receives the
    // views numbered 0 (calendar) to 6 (report).
    views = new ArrayList ();
    AddView(calendarView);
    AddView(foodView);
    AddView(exerciseView);
    AddView(measurementView);
    AddView(journalView);
    AddView(chartViewPage);
    AddView(reportView);
    navigator.SetViews(views);

    toolbarHost.Hide();
    this.MainToolBar = CreateToolBar();
    base.Menu = CreateMainMenu();

    splitPane.NavigatorHeader.MouseUp += new MouseEventHandler(ShowNavigatorMenu);
    splitPane.ContentHeader.MouseUp += new MouseEventHandler(ShowContentMenu);

    // These visibility and bounds values are applied before the VisibleChanged, SizeChanged and
    // LocationChanged handlers are attached below, so restoring them does not write them straight
    // back to the config.
    toolbarPanel.Visible = AppHost.Config.GetBool(Setting.ToolBarVisible);
    navigator.Visible = AppHost.Config.GetBool(Setting.NavigatorVisible);
    statusBar.Visible = AppHost.Config.GetBool(Setting.StatusBarVisible);

    if (AppHost.Config.GetRectangle(Setting.WindowBounds) != Rectangle.Empty)
     {
     Rectangle bounds = AppHost.Config.GetRectangle(Setting.WindowBounds);


     // Intersect shrinks screen to its overlap with the saved bounds and gives Rectangle.Empty
     // when there is no overlap. For example, bounds at X 3000 on a 1920-wide primary screen do
     // not overlap, so the window moves to 0,0 and keeps its saved size.
     Rectangle screen = Screen.PrimaryScreen.Bounds;

     screen.Intersect(bounds);
     if (screen == Rectangle.Empty)
      {
      bounds.X = 0;
      bounds.Y = 0;
     	}

     base.Bounds = bounds;
     }
    // Maximizing after the normal bounds are set keeps those bounds as the size the window returns
    // to.
    if (AppHost.Config.GetBool(Setting.WindowMaximized))
     {
     WindowState = FormWindowState.Maximized;
     }

    toolbarPanel.VisibleChanged += new EventHandler(ToolbarPanel_VisibleChanged);
    navigator.VisibleChanged += new EventHandler(Navigator_VisibleChanged);
    statusBar.VisibleChanged += new EventHandler(StatusBar_VisibleChanged);

    SizeChanged += new EventHandler(MainForm_BoundsChanged);
    LocationChanged += new EventHandler(MainForm_BoundsChanged);

    AppHost.Reloaded += new RefreshHandler(RefreshView);
    AppHost.ViewHiding += new RefreshHandler(ReloadCurrentView);
    AppHost.UserRemoved += new UserUpdatedHandler(OnUserRemoved);
    AppHost.MeasurementChanged += new MeasurementChangedHandler(OnMeasurementSaved);
    Application.Idle += new EventHandler(OnApplicationIdle);
    }

  public void OnMeasurementSaved(UserProfile user, DayEntry entry, MeasurementKind measurement)

    {

    }

  public void RefreshView()

    {
    ReloadCurrentView();
    }

  /// <summary>
  /// The browser is created on the first call, and the same instance is returned afterwards.
  /// </summary>
  public BrowserViews.HtmlBrowser GetBrowser()

 	{
   if (browser == null)
    browser = new BrowserViews.HtmlBrowser ();

 	return browser;
 	}


  private void AddView(Core.View view)

   {
	   views.Add(view);
   view.Order = views.Count - 1;
   }

  private MainMenu CreateMainMenu()
 	{
  MainMenu menu = new MainMenu();

  // File, View and Help are always present; Edit, Insert, Tools and Reports appear only while a
  // document is open, which gives File, Edit, View, Insert, Tools, Reports, Help.
  menu.MenuItems.Add(this.CreateFileMenu());
  if (AppHost.CurrentDocument != null)
    menu.MenuItems.Add(CreateEditMenu());
  menu.MenuItems.Add(CreateViewMenu());
  if (AppHost.CurrentDocument != null)
    {
    menu.MenuItems.Add(CreateInsertMenu());
    menu.MenuItems.Add(CreateToolsMenu());
    menu.MenuItems.Add(CreateReportsMenu());
   	}

  menu.MenuItems.Add(this.CreateHelpMenu());

  return menu;
  }

  public Panel ToolbarHost
  {
   get
 	{
  	return toolbarHost;
 	}
   }

  public Panel ContentPanel

   {
   get
    {
    return contentPanel;
    }
   }

 public global::Controls.SplitPanel SplitPane

  {
  get
  	{
   return splitPane;
  	}
  }

  /// <summary>
  /// The dialog is created, centred and given this form as owner on first access, then reused; as
  /// an owned form it stays above the main window.
  /// </summary>
  public App.Views.FindReplaceForm FindReplaceDialog

    {
    get
     {
      if ((findReplaceDialog == null))
        {
          findReplaceDialog = new App.Views.FindReplaceForm()
           ;
          global::Core.CommonHelpers.CenterForm(findReplaceDialog);
          findReplaceDialog.Owner = this;
        }
      return findReplaceDialog;
     }
    }

  /// <summary>
  /// Like the other dialog properties below, this dialog is created and centred once on first
  /// access and then reused; only the find dialog gets an owner.
  /// </summary>
  public App.Views.AboutBox AboutDialog

    {
    get
     {
      if ((aboutDialog == null))
      {
        aboutDialog = new App.Views.AboutBox()
          ;
        global::Core.CommonHelpers.CenterForm(aboutDialog);
      }
      return aboutDialog;
     }
    }

  public App.Views.UnitPickerView UnitPickerDialog

    {
    get
     {
      if ((unitPickerDialog == null))
      {
        unitPickerDialog = new App.Views.UnitPickerView()
          ;
        Core.CommonHelpers.CenterForm(unitPickerDialog);
      }
      return unitPickerDialog;
     }
    }

  public App.Views.HelpForm HelpDialog

    {
    get
 	  {
      if ((helpDialog == null))
        {
          helpDialog = new App.Views.HelpForm()
            ;
          Core.CommonHelpers.CenterForm(helpDialog);
        }
      return helpDialog;
   	 }
   	}

  public App.Views.VersionedForm MinutesDialog

   {
   get
    {
      if ((minutesDialog == null))
      {
        minutesDialog = new App.Views.VersionedForm()
          ;
        Core.CommonHelpers.CenterForm(minutesDialog);
      }
      return minutesDialog;
     }
    }

  public App.Views.ImportForm ImportDialog

    {
    get
     {
        if ((importDialog == null))
        {
          importDialog = new App.Views.ImportForm()
            ;
          Core.CommonHelpers.CenterForm(importDialog);
        }
      return importDialog;
     }
    }

  public global::Controls.ViewHostPanel Navigator

  {
  get
 	{
   return navigator;
 	}
   }

  public ToolBar MainToolBar

   {
   get
 	  {
      return mainToolBar;
    	}

   // The new toolbar fills toolbarPanel and replaces whatever it held. The previous toolbar is
   // only removed, not disposed, and value must not be null.
   set
    	{
      mainToolBar = value;

         toolbarPanel.SuspendLayout();
         toolbarPanel.Controls.Clear();
         {
         value.Dock = DockStyle.Fill;
         toolbarPanel.Controls.Add(value);
         }
         toolbarPanel.ResumeLayout();
    	}
   }

  public StatusBar StatusBar

   {
   get
 	  {
      return statusBar;
    	}
   }

 public Control SplitContent

    {
    // Write-only; null just empties the split pane's header panel.
    set
      {
        this.splitPane.SuspendLayout();
        this.splitPane.HeaderPanel.Controls.Clear();

        if (value != null)
          {
          value.Dock = DockStyle.Fill;
          this.splitPane.HeaderPanel.Controls.Add(value);
          }

        this.splitPane.ResumeLayout();
      }
    }

  /// <summary>
  /// InitializeWindow must already have set a menu and toolbar, since both old ones are disposed
  /// unconditionally. The new menu and toolbar are installed before the old ones are disposed, so
  /// the form never holds disposed ones.
  /// </summary>
  public void MergeMenus(MainMenu mergeMenu, ToolBar mergeToolbar, Control header)

  {

    base.SuspendLayout();
    MainMenu menu = CreateMainMenu();

    MainMenu mergedMenu = new MainMenu();
    MergeMenu(mergedMenu, menu, mergeMenu);

    ToolBar toolBar = CreateToolBar();

    // Buttons are moved from mergeToolbar into the new toolbar, so mergeToolbar is left without
    // them; the loop runs over a copy, since adding a button takes it out of mergeToolbar.
    foreach(ToolBarButton button in new ArrayList(mergeToolbar.Buttons))
    {
      toolBar.Buttons.Add(button);
    }
    MainMenu oldMenu = base.Menu;
    ToolBar oldToolBar = this.MainToolBar;
    {
      base.Menu = mergedMenu;
      this.MainToolBar = toolBar;
      this.SplitContent = header;
      oldMenu.Dispose();
      oldToolBar.Dispose();
      base.ResumeLayout();
    }
	}

  public ArrayList Views
   {
   get
 	  {
      return views;
    	}
   }

  public Core.View CurrentView
   {
   get
 	  {
      return currentView;
    	}
   }

  private void ToolbarPanel_Paint(object sender, PaintEventArgs e)

    {
    Rectangle rect = toolbarPanel.ClientRectangle;

    // Two lines drawn 5 and 4 pixels above the bottom, dark over light, make an etched separator;
    // for a 30-pixel-high panel they fall at y 25 and 26.
    e.Graphics.DrawLine(SystemPens.ControlDark, rect.Left, rect.Bottom - 5, rect.Right, rect.Bottom - 5);
    e.Graphics.DrawLine(SystemPens.ControlLightLight, rect.Left, rect.Bottom - 4, rect.Right, rect.Bottom - 4);
    }

  private void ShowOpenFileDialog()
 	{
  OpenFileDialog d = new OpenFileDialog();

  d.Filter = "DietOrganizer files (*.dto)|*.dto;";
  d.CheckFileExists = true;
  d.CheckPathExists = true;

  if (d.ShowDialog() == DialogResult.OK)
  	 {
   OpenFile(d.FileName);
  	}
 	}

  private void CloseFile()

    {
    // The document is cleared first so that CreateMainMenu below leaves out the document-only
    // menus. currentView must be non-null here, because its content is removed and the view
    // hidden.
    AppHost.CurrentDocument = null;
    focusPanel.Focus();
    toolbarHost.Hide();
    base.Menu = CreateMainMenu();


    this.MainToolBar = CreateToolBar();

    statusBar.Panels[0].Text = "";
    contentPanel.Controls.Remove(currentView.Content);
    currentView.HideView();
    currentView = null;
    AppHost.MainWindow.Text = "DietOrganizer";
    }

  private void ShowNavigatorMenu(object sender, MouseEventArgs args)

    {
    ContextMenu menu = CreateNavigatorContextMenu();

    // The menu opens at the click point, in the header's own coordinates.
    menu.Show(splitPane.NavigatorHeader, new Point(args.X, args.Y));
    }


  private void ShowContentMenu(object sender, MouseEventArgs args)

    {
    ContextMenu menu = CreateViewContextMenu();

    menu.Show(splitPane.ContentHeader, new Point(args.X, args.Y));
    }

  public bool IsActionChecked(object sender, Core.ActionId id, object tag)
 	{
 	bool result;
 switch(id)
 	 {
    case Core.ActionId.ToolBar:
 	   result = MainToolBar.Visible;
 	   break;

    case Core.ActionId.StatusBar:
 	   result = statusBar.Visible;
 	   break;

 	  case Core.ActionId.Navigator:
 	   result = navigator.Visible;
 	   break;

    case Core.ActionId.ShowProfile:
      // A user's item is checked while that user is the document's current user.
      result = tag != null && AppHost.CurrentDocument != null && tag == (object)AppHost.CurrentDocument.GetCurrentUser();
      break;

    case Core.ActionId.CurrentView:
      // This is a reference comparison: only the exact view object that is current is checked.
      if (tag == (object)currentView)
       result = true;
      else
   	   result = false;
 	   break;

 	  default:
 	   result = false;
 	   break;
 	 }
 	 return result;
   	}

  private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)

    {
    // Application.Exit in Shutdown closes this form once more; that second round just lets it go.
    if (shuttingDown)
      return;
    // If the user declines, the close is cancelled. The flag is set before Shutdown is called, so
    // it is already true when the second close arrives.
    if (AppHost.ConfirmSaveChanges() )
      {
      shuttingDown = true;
      AppHost.Shutdown();
      }
    else e.Cancel = true;
    }

  /// <summary>
  /// Each Replace method hands the edit to the view that owns that kind of line or text.
  /// </summary>
  public void ReplaceFood(UserProfile user, DayEntry entry, FoodLine fl, Food food)
 	{
  this.foodView.SaveFood(user, entry, fl, food);
  }

  public void ReplaceExercise(UserProfile user, DayEntry entry, ExerciseLine fl, Exercise exercise)

   {
    exerciseView.SaveExercise(user, entry, fl, exercise);
   }


  public void ReplaceText(UserProfile user, DayEntry entry, int pos, int len, string s)

    {
    journalView.ReplaceText(user, entry, pos, len, s);
    }


  private void Navigator_VisibleChanged(object sender, System.EventArgs e)

    {
    // The navigator header is shown exactly while the navigator is hidden, and the new state is
    // saved.
    splitPane.NavigatorHeader.Visible = (navigator.Visible) == false;
    AppHost.Config.SetBool(Setting.NavigatorVisible, navigator.Visible);
    }

  private void StatusBar_VisibleChanged(object sender, System.EventArgs e)

    {
    AppHost.Config.SetBool(Setting.StatusBarVisible, statusBar.Visible);
    }

  private void ToolbarPanel_VisibleChanged(object sender, System.EventArgs e)

    {
    AppHost.Config.SetBool(Setting.ToolBarVisible, toolbarPanel.Visible);
    }

  private void MainForm_BoundsChanged(object sender, System.EventArgs e)

    {
    // Bounds are saved only in the normal state, so a maximized or minimized window keeps the last
    // normal rectangle. The maximized flag is saved on every change; for example, it becomes true
    // after maximizing while the rectangle stays unchanged.
    if (WindowState == FormWindowState.Normal)
      {
      AppHost.Config.SetRectangle(Setting.WindowBounds, Bounds);
      }
    AppHost.Config.SetBool(Setting.WindowMaximized, WindowState == FormWindowState.Maximized);
    }

  private void MainForm_Load(object sender, System.EventArgs e)

 	{

   startTime = System.DateTime.Now;

   if (!ProductLicense.Instance.IsRegistered)
 	 {
 	  // Example: ReuseLimit 30 and InstanceIndex 27 show "Trials remaining: 3"; at 0 or below the
 	  // trial has expired.
 	  int remain = AppHost.ReuseLimit - AppHost.InstanceIndex;
 	  if (remain > 0)
 	  	{
 	    System.Windows.Forms.MessageBox.Show(AppHost.MainWindow, string.Format("Trials remaining: {0}", remain), "DietOrganizer", MessageBoxButtons.OK, MessageBoxIcon.Information);
 	  	}
 	  else
 	  	{
 	    MessageBox.Show(this, string.Format(
 	     "Your free trial has expired!\nThank you for trying {0}.\nYou must register to continue using this software.", "DietOrganizer"), "DietOrganizer", MessageBoxButtons.OK, MessageBoxIcon.Information);
      // After registration is offered, the application exits unless the trial is active again;
      // returning skips the file opening and splash closing below.
      ShowRegistration();
 	    if (!ProductLicense.Instance.IsTrialActive)
 	    {
 	     Application.Exit();
       return;
 	    }
 	  	}

    }
   // With no startup file, the last file is opened only when auto-open is on. An empty saved path
   // runs DefaultAction instead, and with auto-open off nothing is opened.
   if (startupFile == null)
 	 {
 	  string filePath = AppHost.Config.GetString(Setting.LastFile);
 	  bool autoFileOpenning = AppHost.Config.GetBool(Setting.AutoOpenLastFile);
 	  if (autoFileOpenning == true)
 	  	{
 	    if (filePath == "")
 	    	DoAction(this, Core.ActionId.DefaultAction, null);
 	    else
 	    	OpenFile(filePath);
 	  	}

  }
   else OpenFile(startupFile);
  // Splash must be assigned before the form loads; the splash then hides once its own timer has
  // also fired.
  Splash.CloseSplash();
 	}
  public void ShowRegistration()
 	{
  App.Views.RegistrationForm regPanel = new App.Views.RegistrationForm();
  Core.CommonHelpers.CenterForm(regPanel);
  // The dialog is shown modally, so MainForm_Load rechecks the trial only after it closes.
  regPanel.ShowDialog();
 	}
}

}
