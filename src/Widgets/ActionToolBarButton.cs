/*
 * A toolbar button that carries a command id, the handler that runs it and a tag, which
 * ActionToolBar uses when the button is clicked. The Selected flag is only stored and is separate
 * from the inherited Pushed state.
 */
using System;
using System.Windows.Forms;

namespace Widgets
{
    public class ActionToolBarButton : ToolBarButton
    {
        public ActionToolBarButton(Core.ActionId id, Core.IActionHandler handler, object tag)
        {
            this.commandId = id;
            this.handler = handler;
            // The tag goes on the inherited Tag property, which ActionToolBar passes to the
            // handler with the command id.
            this.Tag = tag;
        }

        public bool Selected
        {
            get
            {
                return this.selected;
            }
            set
            {
                this.selected = value;
            }
        }

        public Core.ActionId CommandId
        {
            get
            {
                return this.commandId;
            }
        }

        public Core.IActionHandler Action
        {
            get
            {
                return this.handler;
            }
        }

        private Core.ActionId commandId;
        private object tag;
        private Core.IActionHandler handler;
        private bool selected;
    }
}
