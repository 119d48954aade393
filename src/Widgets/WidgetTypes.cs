namespace Widgets
{
  using System.Drawing;

  public delegate void DrawCellHandler(Graphics g, Rectangle r, int type, int day);

  public delegate string LabelFormatter(Charting.ChartArea chart, Charting.IDataSet ds, int index);

  public interface ICharReceiver
  {
    void SendChar(char c);
  }

  /// <summary>
  /// Numbered 0 to 4 from smallest to largest, so levels can be compared by value.
  /// </summary>
  public enum SizeLevel
  {
    Small = 0,
    Medium = 1,
    Large = 2,
    Larger = 3,
    Largest = 4,
  }

  /// <summary>
  /// Where a child goes inside its parent along one axis: at the start, centred, or at the end.
  /// </summary>
  public enum SortDirection
  {
    Near = 0,
    Center = 1,
    Far = 2,
  }

  public enum Period
  {
    Daily = 0,
    Weekly = 1,
    Monthly = 2,
    Yearly = 3,
  }

  public delegate void ChangeHandler();

  public delegate void RefreshHandler();

  public enum ToggleState
  {
    Off = 0,
    On = 1,
  }

  public interface IBorderPainter
  {
    void PaintBorder(Graphics g, Rectangle r);

    /// <summary>
    /// The widths of the border's edges; a framed control lays out its content inside them.
    /// </summary>
    Insets Insets
    {
      get;
    }
  }

  public delegate void PaintBorderHandler(Graphics g, Rectangle r);

  /// <summary>
  /// Paints one row of a RowGrid in place of the grid's default rendering.
  /// </summary>
  public delegate void ListRowPaint(Graphics g, RowGrid.GridRow row);
}
