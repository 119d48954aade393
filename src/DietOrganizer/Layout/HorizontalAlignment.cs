/*
 * Horizontal positions, where Start and End are aliases equal to Left and Right.
 */
namespace DietOrganizer.Layout
{
  public enum HorizontalAlignment
  {
    Left = 1,
    Center = 2,
    Right = 3,
    Start = 1,
    End = 3,
  }
}
