/*
 * Declares a status-bar object source and a key delegate with modifier flags.
 */
using System.Windows.Forms;

namespace Controls
{
    public interface IStatusBarProvider
    {
        object GetStatusBarObject();
    }

    public delegate void KeyPressHandler(Keys key, bool shift, bool ctrl);
}
