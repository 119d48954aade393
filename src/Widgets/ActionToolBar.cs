/*
 * A toolbar that handles a click on an ActionToolBarButton by asking the button's handler whether
 * its command is enabled and running it if so. It then raises the normal ButtonClick event for
 * every button.
 */
using System;
using System.Windows.Forms;

namespace Widgets
{
    public class ActionToolBar : ToolBar
    {
        public ActionToolBar()
        {
        }

        protected override void OnButtonClick(ToolBarButtonClickEventArgs e)
        {
            if (e.Button is ActionToolBarButton)
            {
                ActionToolBarButton button = (ActionToolBarButton)e.Button;
                if (button.Action.IsActionEnabled(this, button.CommandId, button.Tag))
                   button.Action.DoAction(this, button.CommandId, button.Tag);
            }

            base.OnButtonClick(e);
        }
    }
}
