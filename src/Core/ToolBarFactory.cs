/*
 * Builds a toolbar button styled as a separator, for splitting groups of buttons.
 */
using System.Windows.Forms;

namespace Core
{
    public class ToolBarFactory
    {
        public static ToolBarButton CreateSeparator()
        {
            ToolBarButton result = new ToolBarButton();
            result.Style = ToolBarButtonStyle.Separator;
            return result;
        }
    }
}
