/*
 * Base for a screen that the main window can show: its content control, caption, icon, shortcut,
 * order and description, plus overridable hooks. Subclasses set the protected fields directly,
 * because Shortcut and Description have no setters. The hooks do nothing here, and the menu and
 * toolbar builders return empty instances.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Core
{
    public  class View
    {
        public Control Content
        {
            get
            {
                return this.contentControl;
            }
            set
            {
                this.contentControl = value;
            }
        }

        public string Caption
        {
            get
            {
                return this.caption;
            }
            set
            {
                this.caption = value;
            }
        }

        public Shortcut Shortcut
        {
            get
            {
                return this.keyShortcut;
            }
        }

        public Image Icon
        {
            get
            {
                return this.icon;
            }
            set
            {
                this.icon = value;
            }
        }

        public int Order
        {
            get
            {
                return this.order;
            }
            set
            {
                this.order = value;
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }
        }

        /// <summary>
        /// The three lifecycle hooks have empty bodies, so a subclass overrides only the ones it
        /// needs.
        /// </summary>
        public virtual void ShowView()
        {
        }

        public virtual void LoadView()
        {
        }

        public virtual void HideView()
        {
        }

        /// <summary>
        /// The menu and toolbar the main window merges in while the view is shown; empty unless a
        /// view supplies its own.
        /// </summary>
        public virtual MainMenu GetMenu()
        {
            // A new empty menu is built on each call, so callers never share one instance between
            // calls.
            return new MainMenu();
        }

        public virtual ToolBar GetToolBar()
        {
            return new ToolBar();
        }

        protected Control contentControl;
        protected string caption;
        protected Shortcut keyShortcut;
        protected Image icon;
        protected int order;
        protected string description;
    }
}
