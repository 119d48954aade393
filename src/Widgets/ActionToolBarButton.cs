using System;
using System.Windows.Forms;

namespace Widgets
{
    /// <summary>
    /// Toolbar button that carries an action id and handler, run by ActionToolBar on click.
    /// </summary>
    public class ActionToolBarButton : ToolBarButton
    {
        public ActionToolBarButton(Core.ActionId id, Core.IActionHandler handler, object tag)
        {
            this.commandId = id;
            this.handler = handler;
            // Sets the base ToolBarButton.Tag, which is what ActionToolBar passes to the handler.
            this.Tag = tag;
        }

        /// <summary>
        /// Plain flag; nothing here changes the button's pushed state from it.
        /// </summary>
        public bool Selected
        {
            get
            {
                bool result = this.selected;
                return result;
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
                Core.ActionId result = this.commandId;
                return result;
            }
        }

        public Core.IActionHandler Action
        {
            get
            {
                Core.IActionHandler result = this.handler;
                return result;
            }
        }

        private Core.ActionId commandId;
        private object tag;
        private Core.IActionHandler handler;
        private bool selected;
    }
}
