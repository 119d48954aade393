/*
 * A ContextMenu subclass that adds no behaviour of its own.
 */
using System.Windows.Forms;

namespace Widgets {
public class DefaultContextMenu:ContextMenu {
  public DefaultContextMenu() {
  }
}
}
