/*
 * Shared contracts for the command system: an action handler that performs actions and reports
 * whether each is enabled or checked, action ids and groups, a listener for report sums and level
 * breaks, and delegates that format search keys and receive search results.
 */
namespace Core
{
  using System;
  using System.Collections;

  /// <summary>
  /// Each method takes the same sender, action id and tag. MainForm, for example, compares the tag
  /// with the current user for ShowProfile and with the current view for CurrentView.
  /// </summary>
  public interface IActionHandler
  {
    void DoAction(object sender, ActionId id, object tag);
    bool IsActionEnabled(object sender, ActionId id, object tag);
    bool IsActionChecked(object sender, ActionId id, object tag);
  }

  public enum ActionGroup
  {
    Primary = 1,
    Secondary = 2,
    Tertiary = 3,
  }

  public enum ActionId
  {
    /// <summary>
    /// DefaultAction is zero, so it is also the value of an unset ActionId.
    /// </summary>
    DefaultAction = 0,
    NewFile = 1,
    OpenFile = 2,
    SaveFile = 3,
    SaveAs = 4,
    Close = 5,
    Print = 6,
    PrintPreview = 7,
    Exit = 8,
    Undo = 9,
    Redo = 10,
    Cut = 11,
    Copy = 12,
    Paste = 13,
    Delete = 14,
    SelectAll = 15,
    Find = 16,
    Replace = 17,
    Settings = 18,
    Options = 19,
    Help = 20,
    About = 21,
    Register = 22,
    Import = 23,
    Export = 24,
    Refresh = 25,
    CurrentView = 26,
    ToolBar = 27,
    StatusBar = 28,
    Navigator = 29,
    ZoomIn = 30,
    ZoomOut = 31,
    ZoomReset = 32,
    NextView = 33,
    PreviousView = 34,
    FirstView = 35,
    LastView = 36,
    AddFood = 37,
    EditFood = 38,
    RemoveFood = 39,
    AddMeal = 40,
    EditMeal = 41,
    RemoveMeal = 42,
    AddExercise = 43,
    EditExercise = 44,
    RemoveExercise = 45,
    MoveUp = 46,
    MoveDown = 47,
    AddNote = 48,
    EditNote = 49,
    RemoveNote = 50,
    ShowChart = 51,
    ShowSummary = 52,
    ShowGoals = 53,
    ShowProfile = 54,
    ShowWeight = 55,
    ShowReport = 56,
    PrintReport = 57,
    ExportChart = 58,
    EmailReport = 59,
    SortAscending = 60,
    SortDescending = 61,
    FilterByDate = 62,
    ClearFilter = 63,
    ResetView = 64,
    ShowTips = 65,
  }

  public interface IReportListener
  {
    void Sum(DateTime date, App.Model.DayEntry entry);
    void LevelBreak(DateTime date, bool isNull);
  }

  public delegate string SearchKeyFormatter(object masterObj, object searchObj);

  public delegate void SearchResultHandler(object searchObj, SortedList foundList);
}
