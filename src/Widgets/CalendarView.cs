/*
 * A month-grid calendar control. Recalculate lays out a list of cells: a header band, a row of
 * weekday names, an optional week-summary column and 6×7 day cells. Painting, hit testing and
 * focus drawing all walk that list. Each day cell stores only its day offset from gridStart, so a
 * new month re-anchors gridStart and needs a repaint, not a new layout. Mouse clicks and keys
 * change SelectedDate, which moves the grid and raises SelectionChanged, MonthChanged and
 * DayActivated as fits.
 */
using System;
using System.Globalization;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Widgets {
public class CalendarView: FramedControl {
  /// <summary>
  /// One laid-out cell. Index depends on Kind: a day offset from gridStart for DayCell, a DayOfWeek
  /// number for DayNameCell, the row's first day offset (r*7) for WeekSummaryCell, and 0 otherwise.
  /// </summary>
  public class CellInfo {
    public Rectangle Bounds;
    public int Kind;
    public int Index;

    public CellInfo( Rectangle rect, int type, int index ) {
      Bounds = rect;
      Kind = type;
      Index = index;
    }
  }

  /// <summary>
  /// Kind codes stored in CellInfo.Kind and passed to DayPainting handlers.
  /// </summary>
  public static int HeaderCell = 1;
  public static int DayNameCell = 2;
  public static int SummaryCell = 3;
  public static int SummaryHeaderCell = 4;
  public static int WeekSummaryCell = 5;
  public static int ReservedCell = 6;
  public static int DayCell = 7;

  public event EventHandler MonthChanged;
  public event EventHandler SelectionChanged;
  public event EventHandler DayActivated;
  /// <summary>
  /// While any handler is attached, it draws every cell in place of DrawCell.
  /// </summary>
  public event DrawCellHandler DayPainting;

  /// <summary>
  /// Rebuilt only by Recalculate; bounds are relative to the content rectangle's origin.
  /// </summary>
  protected ArrayList cells;
  protected DateTime firstOfMonth;
  /// <summary>
  /// First date shown in the grid: on or before the 1st of the month, on the culture's
  /// FirstDayOfWeek.
  /// </summary>
  protected DateTime gridStart;

  protected CultureInfo culture;
  protected DateTimeFormatInfo dateFormat;
  protected int spacing;
  protected int headerHeight;
  protected int summaryWidth;

  /// <summary>
  /// Day cells compare to this with ==, which works because gridStart is derived from it and keeps
  /// the same time of day.
  /// </summary>
  protected DateTime selectedDate;

  /// <summary>
  /// Indexed by DayOfWeek number, with Sunday at 0, as DateTimeFormatInfo supplies them.
  /// </summary>
  protected string[] dayNames;
  protected string[] abbreviatedDayNames;
  protected int abbreviatedWidth;
  protected int dayNamesWidth;

  /// <summary>
  /// Order matters: ComputeSize needs headerHeight and the day names. Setting Size triggers
  /// Recalculate through FramedControl. SelectedDate comes last because it relies on dateFormat for
  /// the grid start.
  /// </summary>
  public CalendarView() {
    cells = new ArrayList();
    culture = CultureInfo.CurrentCulture;
    dateFormat = culture.DateTimeFormat;
    dayNames = dateFormat.DayNames;
    abbreviatedDayNames = dateFormat.AbbreviatedDayNames;

    spacing = 2;
    headerHeight = Font.Height+4;
    summaryWidth = 0;

    Size = ComputeSize();
    TabStop = true;

    SelectedDate = DateTime.Now;
  }

  /// <summary>
  /// A zero headerHeight or summaryWidth makes Recalculate leave out the header band or the summary
  /// column.
  /// </summary>
  public void SetLayout( int headerHeight, int summaryWidth, int spacing ) {
    this.headerHeight = headerHeight;
    this.summaryWidth = summaryWidth;
    this.spacing = spacing;
    Recalculate();
  }

  /// <summary>
  /// The first of the month shown: the setter moves to the first of the month, then steps back to
  /// the culture's first weekday for the grid's first day.
  /// </summary>
  public DateTime MonthStart {
    get {
      return firstOfMonth;
    }
    set {
      // Steps back Day-1 days, so the 17th becomes the 1st, keeping the time of day.
      firstOfMonth = value.AddDays(-value.Day+1);
      DateTime dd = firstOfMonth;
      // Steps back at most six days. If the 1st is a Friday and weeks start on Monday, it goes
      // back four days.
      while ( dd.DayOfWeek != dateFormat.FirstDayOfWeek )
        dd = dd.AddDays(-1);
      // firstOfMonth is always updated; repainting happens only when the grid start actually
      // moved.
      if ( dd != gridStart ) {
        gridStart = dd;
        Invalidate();
      }
    }
  }

  public DateTime GridStart {
    get {
      return gridStart;
    }
  }

  public DateTime SelectedDate {
    get {
      return selectedDate;
    }
    set {
      // Assigning the current value does nothing and raises no events.
      if ( value != selectedDate ) {
        DateTime od = selectedDate;
        selectedDate = value;
        MonthStart = selectedDate;
        // A different month repaints everything and raises MonthChanged. Within the same month,
        // only the cells of the old and new dates are invalidated.
        if ( od.Year != value.Year || od.Month != value.Month ) {
          Invalidate();
          OnChangeMonth();
        }
        else {
          foreach ( CellInfo item in cells ) {
            DateTime dt = gridStart.AddDays(item.Index);
            if ( dt == od || dt == value )
              Invalidate(item.Bounds);
          }
        }
        // Raised in both branches, after the repaint is requested.
        OnSelectionChanged();
      }
    }
  }

  protected override void OnPaintCenter( Graphics g, Rectangle rect ) {
    // Shifts the origin so cell bounds measured from the content corner land inside it; the clip
    // read afterwards is in those same coordinates.
    g.TranslateTransform(rect.X,rect.Y);
    Rectangle clip = Rectangle.Round(g.VisibleClipBounds);
    foreach ( CellInfo item in cells ) {
      // Only cells touching the dirty area are drawn.
      if ( item.Bounds.IntersectsWith(clip) )
        OnPaintRect(g,item);
    }
    g.TranslateTransform(-rect.X,-rect.Y);
  }

  protected virtual void OnPaintRect( Graphics g, CellInfo item ) {
    if ( DayPainting != null )
      DayPainting(g,item.Bounds,item.Kind,item.Index);
    else
      DrawCell(g,item);
  }

  /// <summary>
  /// Public so a DayPainting handler can fall back to the default look. Kinds other than header,
  /// day-name and day draw nothing.
  /// </summary>
  public void DrawCell( Graphics g, CellInfo item ) {
    StringFormat f = new StringFormat(StringFormat.GenericTypographic);
    f.FormatFlags = StringFormatFlags.NoWrap;
    f.Trimming = StringTrimming.None;
    f.Alignment = StringAlignment.Center;
    f.LineAlignment = StringAlignment.Center;
    string s = "";
    Brush b = SystemBrushes.ControlText;

    if ( item.Kind == HeaderCell ) {
      Rectangle r = item.Bounds;
      // The header draws only a line along its bottom edge; the day names sit in the same band.
      g.DrawLine(SystemPens.ControlText,r.Left,r.Bottom,r.Right-1,r.Bottom);
    }
    else if ( item.Kind == DayNameCell ) {
      // Uses full names if the cell fits the widest one, else abbreviations if they fit, else the
      // first letter of the abbreviation.
      if ( item.Bounds.Width >= dayNamesWidth )
        s = dayNames[item.Index];
      else if ( item.Bounds.Width >= abbreviatedWidth )
        s = abbreviatedDayNames[item.Index];
      else
        s = abbreviatedDayNames[item.Index].Substring(0,1);
      b = SystemBrushes.Highlight;
      g.DrawString(s,Font,b,item.Bounds,f);
    }
    else if ( item.Kind == DayCell ) {
      DateTime dt = gridStart.AddDays(item.Index);
      int d = dt.Day;
      // The selected day gets a highlight disc; days outside the shown month are grey, but
      // selection overrides the grey.
      if ( dt == selectedDate )
        g.FillEllipse(SystemBrushes.Highlight,item.Bounds);
      if ( dt.Month != MonthStart.Month )
        b = SystemBrushes.GrayText;
      if ( dt == selectedDate )
        b = SystemBrushes.HighlightText;
      s = String.Format("{0}",d);
      g.DrawString(s,Font,b,item.Bounds,f);
      // The focus rectangle is drawn only while the control holds focus.
      if ( dt == selectedDate && focused )
        ControlPaint.DrawFocusRectangle(g,item.Bounds);
    }
  }

  public override void Recalculate() {
    dayNamesWidth = MeasureMaxWidth(dayNames,Font);
    abbreviatedWidth = MeasureMaxWidth(abbreviatedDayNames,Font);
    cells.Clear();
    // 7 columns by 6 rows, 42 days, enough for any month.
    int x = 7;
    int y = 6;
    // Removes the gaps of spacing around and between the cells. With client 200×150, spacing 2 and
    // header 17: w=184, so cw=26; h=136-19=117, so ch=19. Leftover pixels stay at the right and
    // bottom.
    int w = ( ClientSize.Width - (x+1)*spacing );
    int h = ( ClientSize.Height - (y+1)*spacing );
    if ( headerHeight != 0 )
      h -= spacing+headerHeight;
    if ( summaryWidth != 0 )
      w -= spacing+summaryWidth;
    int cw = w/x;
    int ch = h/y;
    int iy = 0;
    int ix = 0;
    // The day-name columns start at the culture's first weekday and wrap from 6 back to 0.
    int di = (int)dateFormat.FirstDayOfWeek;
    if ( headerHeight != 0 ) {
      Rectangle r1 = new Rectangle(spacing,spacing,ClientSize.Width-spacing*2,headerHeight);
      cells.Add(new CellInfo(r1,HeaderCell,0));
      iy += spacing;
      ix = 0;
      if ( summaryWidth != 0 ) {
        // The summary column runs down the right side, below the header to the bottom spacing, and
        // its header cell sits above it.
        r1 = new Rectangle(r1.Right-spacing-summaryWidth,spacing+headerHeight+spacing,summaryWidth,ClientSize.Height-spacing*3-headerHeight);
        cells.Add(new CellInfo(r1,SummaryCell,0));
        r1 = new Rectangle(r1.X,spacing,summaryWidth,headerHeight);
        cells.Add(new CellInfo(r1,SummaryHeaderCell,0));
      }
      for ( int c = 0; c < x; c++ ) {
        ix += spacing;
        r1 = new Rectangle(ix,iy,cw,headerHeight);
        cells.Add(new CellInfo(r1,DayNameCell,di));
        ix += cw;
        di++;
        if ( di == 7 )
          di = 0;
      }
      iy += headerHeight;
    }
    // x of the summary column, at the right edge inside spacing.
    ix = ClientSize.Width-spacing-summaryWidth;
    if ( summaryWidth != 0 ) {
      for ( int r = 0; r < y; r++ ) {
        iy += spacing;
        Rectangle r2 = new Rectangle(ix,iy,summaryWidth,ch);
        cells.Add(new CellInfo(r2,WeekSummaryCell,r*7));
        iy += ch;
      }
    }
    DateTime dd = gridStart;
    // Day rows start below the header band, level with the week-summary rows.
    if ( headerHeight != 0 )
      iy = spacing+headerHeight;
    else
      iy = 0;
    ix = 0;
    int ii = 0;
    for ( int r = 0; r < y; r++ ) {
      iy += spacing;
      ix = 0;
      for ( int c = 0; c < x; c++ ) {
        ix += spacing;
        Rectangle r2 = new Rectangle(ix,iy,cw,ch);
        // Index runs 0..41 as the day offset from gridStart.
        cells.Add(new CellInfo(r2,DayCell,ii));
        dd = dd.AddDays(1);
        ii++;
        ix += cw;
      }
      iy += ch;
    }
    Invalidate();
  }

  /// <summary>
  /// Preferred size: seven widest abbreviations across, six font heights plus the header down, each
  /// with 16 px and padding.
  /// </summary>
  public Size ComputeSize() {
    int dw = MeasureMaxWidth(abbreviatedDayNames,Font);
    int w = 16+dw*7+ContentPadding.HorizontalTotal;
    int h = 16+Font.Height*6+headerHeight+ContentPadding.VerticalTotal;
    return new Size(w,h);
  }

  /// <summary>
  /// Returns the widest string's width rounded up to whole pixels, or 0 for an empty array.
  /// </summary>
  protected int MeasureMaxWidth( string[] days, Font font ) {
    StringFormat f = new StringFormat(StringFormat.GenericTypographic);
    f.Trimming = StringTrimming.None;
    f.Alignment = StringAlignment.Center;
    f.LineAlignment = StringAlignment.Center;
    int r = 0;
    using ( Graphics g = CreateGraphics() ) {
      for ( int c = 0; c < days.Length; c++ ) {
        SizeF sz = g.MeasureString(days[c],font,0,f);
        if ( Math.Ceiling(sz.Width) > r )
          r = (int)Math.Ceiling(sz.Width);
      }
    }
    return r;
  }

  /// <summary>
  /// Only day cells respond. A grey day selects that date, which switches the month, and then
  /// DayActivated is raised.
  /// </summary>
  protected override void OnMouseDown( MouseEventArgs e ) {
    CellInfo item = HitTest(e.X,e.Y);
    if ( item != null ) {
      SelectedDate = gridStart.AddDays(item.Index);
      OnDayActivated();
    }
  }

  /// <summary>
  /// Every key except Tab, with any modifiers, reaches OnKeyDown, so arrows and paging stay in the
  /// calendar while Tab still moves focus.
  /// </summary>
  protected override bool IsInputKey( Keys keyData ) {
    bool res;
    if ( (keyData&Keys.KeyCode) == Keys.Tab )
      res = false;
    else
      res = true;
    return res;
  }

  protected override bool IsInputChar( char charCode ) {
    return true;
  }

  public void HandleKeyDown( KeyEventArgs e ) {
    OnKeyDown(e);
  }

  /// <summary>
  /// Arrows move a day or a week. PageUp and PageDown move a month, or a year with Ctrl or Shift.
  /// AddMonths clamps the day, so the 31st plus one month in a 30-day month gives the 30th.
  /// </summary>
  protected override void OnKeyDown( KeyEventArgs e ) {
    DateTime old = SelectedDate;
    if ( e.KeyCode == Keys.Up )
      SelectedDate = selectedDate.AddDays(-7);
    else if ( e.KeyCode == Keys.Down )
      SelectedDate = selectedDate.AddDays(7);
    else if ( e.KeyCode == Keys.Left )
      SelectedDate = selectedDate.AddDays(-1);
    else if ( e.KeyCode == Keys.Right )
      SelectedDate = selectedDate.AddDays(1);
    else if ( e.KeyCode == Keys.PageDown ) {
      if ( e.Control || e.Shift )
        SelectedDate = selectedDate.AddYears(1);
      else
        SelectedDate = selectedDate.AddMonths(1);
    }
    else if ( e.KeyCode == Keys.PageUp ) {
      if ( e.Control || e.Shift )
        SelectedDate = selectedDate.AddYears(-1);
      else
        SelectedDate = selectedDate.AddMonths(-1);
    }
    // Checked separately: Space or Enter activates the current selection without moving it.
    if ( e.KeyCode == Keys.Space || e.KeyCode == Keys.Enter )
      OnDayActivated();
    // Lets the base raise the KeyDown event for subscribers.
    base.OnKeyDown(e);
  }

  /// <summary>
  /// Only takes focus; base is not called, so no Click event is raised.
  /// </summary>
  protected override void OnClick( EventArgs e ) {
    Focus();
  }

  protected virtual void OnChangeMonth() {
    if ( MonthChanged != null )
      MonthChanged(this,EventArgs.Empty);
  }

  protected void OnSelectionChanged() {
    if ( SelectionChanged != null )
      SelectionChanged(this,EventArgs.Empty);
  }

  protected void OnDayActivated() {
    if ( DayActivated != null )
      DayActivated(this,EventArgs.Empty);
  }

  /// <summary>
  /// Resizes to the preferred size for the new font. Base is not called, so relayout comes from the
  /// size handlers.
  /// </summary>
  protected override void OnFontChanged( EventArgs e ) {
    Size = ComputeSize();
  }

  /// <summary>
  /// Returns the first day cell containing the point, or null.
  /// </summary>
  public CellInfo HitTest( int x, int y ) {
    foreach ( CellInfo item in cells ) {
      if ( item.Kind == DayCell && item.Bounds.Contains(x,y) )
        return item;
    }
    return null;
  }

  protected override void OnGotFocus( EventArgs e ) {
    // The focus rectangle on the selected day depends on focus, so everything is repainted; base
    // then updates the focused flag.
    Invalidate();
    base.OnGotFocus(e);
  }

  protected override void OnLostFocus( EventArgs e ) {
    Invalidate();
    base.OnLostFocus(e);
  }
}
}
