/*
 * An ImageButton subclass that adds no behaviour of its own.
 */
using System.Windows.Forms;

namespace Widgets {
public class SimpleImageButton : ImageButton {
  public SimpleImageButton() {
  }
}
}
