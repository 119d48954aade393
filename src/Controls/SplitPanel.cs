using System;
using System.Drawing;
using System.Windows.Forms;

namespace Controls
{
    /// <summary>
    /// The main window's client area: the navigator on the left, a splitter, and the content side
    /// with a header bar (the view's caption and the view's own header control in HeaderPanel) over
    /// the content. While the navigator is hidden a narrow NavigatorHeader strip takes its place.
    /// </summary>
    public class SplitPanel : Panel
    {
        private HeaderStrip navigatorHeader;
        private Control navigator;
        private Splitter splitter;
        private Panel contentSide;
        private HeaderStrip contentHeader;
        private Panel headerPanel;
        private Control content;

        public SplitPanel()
        {
            this.navigatorHeader = new HeaderStrip(true);
            this.splitter = new Splitter();
            this.contentSide = new Panel();
            this.contentHeader = new HeaderStrip(false);
            this.headerPanel = new Panel();

            this.SuspendLayout();

            this.navigatorHeader.Dock = DockStyle.Left;
            this.navigatorHeader.Width = 20;
            this.navigatorHeader.Text = "Navigator";
            this.navigatorHeader.Visible = false;

            this.splitter.Dock = DockStyle.Left;
            this.splitter.Width = 4;

            this.headerPanel.Dock = DockStyle.Fill;
            this.contentHeader.Dock = DockStyle.Top;
            this.contentHeader.Height = 26;
            this.contentHeader.Controls.Add(this.headerPanel);
            // A click on the view's header control counts as a click on the header bar.
            this.headerPanel.MouseUp += new MouseEventHandler(this.OnHeaderMouseUp);
            this.headerPanel.ControlAdded += new ControlEventHandler(this.OnHeaderControlAdded);
            this.headerPanel.ControlRemoved += new ControlEventHandler(this.OnHeaderControlRemoved);

            this.contentSide.Dock = DockStyle.Fill;
            this.contentSide.Controls.Add(this.contentHeader);

            // Docking goes by reverse order of adding: the fill side first, then splitter,
            // navigator and the strip at the far left.
            this.Controls.Add(this.contentSide);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.navigatorHeader);

            this.ResumeLayout(false);
        }

        /// <summary>
        /// The strip shown in the navigator's place while the navigator is hidden.
        /// </summary>
        public Control NavigatorHeader
        {
            get
            {
                return this.navigatorHeader;
            }
        }

        /// <summary>
        /// The header bar over the content; its Text is the current view's caption.
        /// </summary>
        public Control ContentHeader
        {
            get
            {
                return this.contentHeader;
            }
        }

        /// <summary>
        /// The part of the header bar that holds the current view's header control.
        /// </summary>
        public Panel HeaderPanel
        {
            get
            {
                return this.headerPanel;
            }
        }

        /// <summary>
        /// The control on the left of the splitter; the splitter shows and hides with it.
        /// </summary>
        public Control Navigator
        {
            get
            {
                return this.navigator;
            }
            set
            {
                this.SuspendLayout();
                if (this.navigator != null)
                {
                    this.navigator.VisibleChanged -= new EventHandler(this.OnNavigatorVisibleChanged);
                    this.Controls.Remove(this.navigator);
                }
                this.navigator = value;
                if (value != null)
                {
                    value.Dock = DockStyle.Left;
                    this.Controls.Add(value);
                    // Docked controls are laid out from the highest index down, so the navigator
                    // goes between the strip and the splitter.
                    this.Controls.SetChildIndex(value, this.Controls.GetChildIndex(this.splitter));
                    this.Controls.SetChildIndex(this.navigatorHeader, this.Controls.Count - 1);
                    value.VisibleChanged += new EventHandler(this.OnNavigatorVisibleChanged);
                }
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// The control below the header bar on the right of the splitter.
        /// </summary>
        public Control Content
        {
            get
            {
                return this.content;
            }
            set
            {
                this.contentSide.SuspendLayout();
                if (this.content != null)
                    this.contentSide.Controls.Remove(this.content);
                this.content = value;
                if (value != null)
                {
                    value.Dock = DockStyle.Fill;
                    this.contentSide.Controls.Add(value);
                    value.BringToFront();
                }
                this.contentSide.ResumeLayout();
            }
        }

        private void OnHeaderControlAdded(object sender, ControlEventArgs e)
        {
            e.Control.MouseUp += new MouseEventHandler(this.OnHeaderMouseUp);
        }

        private void OnHeaderControlRemoved(object sender, ControlEventArgs e)
        {
            e.Control.MouseUp -= new MouseEventHandler(this.OnHeaderMouseUp);
        }

        private void OnHeaderMouseUp(object sender, MouseEventArgs e)
        {
            Point p = this.contentHeader.PointToClient(((Control)sender).PointToScreen(new Point(e.X, e.Y)));
            this.contentHeader.RaiseMouseUp(new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta));
        }

        private void OnNavigatorVisibleChanged(object sender, EventArgs e)
        {
            // Only the navigator's own flag counts, not the window's visibility.
            if (this.Visible)
                this.SyncNavigator();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Once shown, the navigator's Visible reports its own flag, which may have been set
            // while the window was still hidden.
            if (this.Visible && this.navigator != null)
                this.SyncNavigator();
        }

        private void SyncNavigator()
        {
            this.splitter.Visible = this.navigator.Visible;
            this.navigatorHeader.Visible = !this.navigator.Visible;
        }

        /// <summary>
        /// A flat bar that paints its Text: horizontally on the left for the content header,
        /// vertically for the navigator strip.
        /// </summary>
        private class HeaderStrip : Panel
        {
            private bool vertical;

            public HeaderStrip(bool vertical)
            {
                this.vertical = vertical;
                this.BackColor = SystemColors.ControlDark;
                this.ForeColor = SystemColors.ControlLightLight;
                this.Font = new Font(Control.DefaultFont, FontStyle.Bold);
                this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            }

            public void RaiseMouseUp(MouseEventArgs e)
            {
                this.OnMouseUp(e);
            }

            protected override void OnTextChanged(EventArgs e)
            {
                base.OnTextChanged(e);
                if (!this.vertical)
                {
                    // The header control is kept clear of the caption painted on the left.
                    int width = 0;
                    if (this.Text.Length > 0)
                    {
                        using (Graphics g = this.CreateGraphics())
                            width = (int)g.MeasureString(this.Text, this.Font).Width + 16;
                    }
                    this.DockPadding.Left = width;
                }
                this.Invalidate();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                using (StringFormat f = new StringFormat())
                using (Brush brush = new SolidBrush(this.ForeColor))
                {
                    f.LineAlignment = StringAlignment.Center;
                    f.Trimming = StringTrimming.EllipsisCharacter;
                    f.FormatFlags = StringFormatFlags.NoWrap;
                    Rectangle r = this.ClientRectangle;
                    if (this.vertical)
                    {
                        // Turned a quarter clockwise, reading top to bottom.
                        e.Graphics.TranslateTransform(r.Width, 0);
                        e.Graphics.RotateTransform(90);
                        r = new Rectangle(6, 0, r.Height - 6, r.Width);
                    }
                    else
                    {
                        r.X += 6;
                        r.Width -= 6;
                    }
                    e.Graphics.DrawString(this.Text, this.Font, brush, r, f);
                    e.Graphics.ResetTransform();
                }
            }
        }
    }
}
