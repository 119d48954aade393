/*
 * A date picker: a caption with month and year, year/month step buttons, a today button and a
 * CalendarView. Step handlers change CurrentDate, which drives the calendar's selection. The
 * calendar's month change repaints the caption. Day activation and Today raise DateSelected, and
 * Escape in the calendar raises Cancelled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Widgets {
public class DateNavigator : FramedControl {
  public event EventHandler DateSelected;
  public event EventHandler Cancelled;

  private ArrowButton prevButton;
  private ArrowButton nextButton;
  private HeaderPanel yearPanel;
  private HeaderPanel monthPanel;
  private ImageButton todayButton;
  private CalendarView calendar;
  private Rectangle captionRect;
  private int captionHeight;
  private bool allowNavigation;
  private bool showToday;
  private DateTime currentDate;
  private ToolTip toolTip;
  private bool navigationVisible;

  /// <summary>
  /// Shows or hides the previous and next buttons.
  /// </summary>
  public bool NavigationVisible {
    get {
      return navigationVisible;
    }
    set {
      // Applies to both the previous and next buttons at once.
      navigationVisible = value;
      prevButton.Visible = value;
      nextButton.Visible = value;
    }
  }

  /// <summary>
  /// The current date, passed on to the calendar's selection.
  /// </summary>
  public DateTime CurrentDate {
    get {
      return currentDate;
    }
    set {
      // Selecting in the calendar with keys does not update currentDate; only day activation
      // copies it back, so the step buttons work from currentDate.
      currentDate = value;
      calendar.SelectedDate = currentDate;
    }
  }

  public bool AllowNavigation {
    get {
      return allowNavigation;
    }
    set {
      allowNavigation = value;
    }
  }

  public bool ShowToday {
    get {
      return showToday;
    }
    set {
      showToday = value;
    }
  }

  private void OnPrevYear( object sender, MouseEventArgs args ) {
    CurrentDate = currentDate.AddYears(-1);
  }

  private void OnNextYear( object sender, MouseEventArgs args ) {
    CurrentDate = currentDate.AddYears(1);
  }

  /// <summary>
  /// AddMonths clamps the day to the target month's length.
  /// </summary>
  private void OnPrevMonth( object sender, MouseEventArgs args ) {
    CurrentDate = currentDate.AddMonths(-1);
  }

  private void OnNextMonth( object sender, MouseEventArgs args ) {
    CurrentDate = currentDate.AddMonths(1);
  }

  /// <summary>
  /// Uses the current date and time, then reports it like an activated day.
  /// </summary>
  private void OnTodayClick( object sender, MouseEventArgs args ) {
    CurrentDate = DateTime.Now;
    if ( DateSelected != null )
      DateSelected(this,EventArgs.Empty);
  }

  private void OnCalendarMonthChanged( object sender, EventArgs args ) {
    // Only the caption shows the month, so only its area is repainted.
    Invalidate(captionRect);
  }

  private void OnCalendarDayActivated( object sender, EventArgs args ) {
    CurrentDate = calendar.SelectedDate;
    if ( DateSelected != null )
      DateSelected(this,EventArgs.Empty);
  }

  public Size ComputeSize() {
    // Calendar size plus padding, plus the year panel, the today button and an 8 px gap.
    Size sz = calendar.ComputeSize();
    return new Size(
      sz.Width+ContentPadding.HorizontalTotal,
      sz.Height+yearPanel.Height+todayButton.Height+8+ContentPadding.VerticalTotal
    );
  }

  protected override void OnPaintCenter( Graphics g, Rectangle rect ) {
    StringFormat f = new StringFormat(StringFormat.GenericTypographic);
    f.FormatFlags = StringFormatFlags.NoWrap;
    f.Trimming = StringTrimming.EllipsisCharacter;
    f.Alignment = StringAlignment.Center;
    f.LineAlignment = StringAlignment.Center;
    // Full month name and four-digit year of the calendar's selection, in the current culture,
    // drawn over a ControlDark band, ending in an ellipsis if it is too wide.
    string s = String.Format("{0:MMMM yyyy}",calendar.SelectedDate);
    g.FillRectangle(SystemBrushes.ControlDark,new Rectangle(0,0,Width,captionHeight));
    g.DrawString(s,Font,SystemBrushes.ControlLightLight,captionRect,f);
    f.Dispose();
  }

  protected override void OnGotFocus( EventArgs e ) {
    // Focus goes straight to the calendar; base is not called.
    calendar.Focus();
  }

  private void OnCalendarKeyDown( object sender, KeyEventArgs e ) {
    if ( e.KeyCode == Keys.Escape && Cancelled != null )
      Cancelled(this,EventArgs.Empty);
  }
}
}
