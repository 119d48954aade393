using System.Windows.Forms;
using System.Drawing;

namespace Core
{
    /// <summary>
    /// Describes one switchable screen: its control, caption, icon, sort order and show/load/hide
    /// hooks.
    /// </summary>
    public  class View
    {
        public Control Content
        {
            get
            {
                Control result = this.contentControl;
                return result;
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
                string result = this.caption;
                return result;
            }
            set
            {
                this.caption = value;
            }
        }

        /// <summary>
        /// Returns the keyboard shortcut; it has no setter, so only subclasses can assign it
        /// through the protected field.
        /// </summary>
        public Shortcut ActionId
        {
            get
            {
                Shortcut result = this.keyShortcut;
                return result;
            }
        }

        public Image Icon
        {
            get
            {
                Image result = this.icon;
                return result;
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
                int result = this.order;
                return result;
            }
            set
            {
                this.order = value;
            }
        }

        /// <summary>
        /// Read-only here; subclasses set the protected field.
        /// </summary>
        public string Description
        {
            get
            {
                string result = this.description;
                return result;
            }
        }

        /// <summary>
        /// Hooks do nothing by default; subclasses override the ones they need.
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
            MainMenu result = new MainMenu();
            return result;
        }

        public virtual ToolBar GetToolBar()
        {
            ToolBar result = new ToolBar();
            return result;
        }

        protected Control contentControl;
        protected string caption;
        protected Shortcut keyShortcut;
        protected Image icon;
        protected int order;
        protected string description;
    }
}
