/*
 * Wraps a borderless RestrictedTextBox in a FramedControl, so the frame draws the border and the
 * inner box sits inside it with a small margin. Clicks and focus on the outer control are passed
 * to the inner box, which selects all its text when entered. SendChar lets a caller start an edit
 * from a typed character. Layout is redone whenever the size or font changes, and the back colour
 * is copied to the inner box so the two look like one control.
 */
using System;
using System.Windows.Forms;

namespace Widgets
{
    public class InlineTextBox : FramedControl, ICharReceiver
    {
        public InlineTextBox()
        {
            this.textBox = new RestrictedTextBox();
            this.textBox.BorderStyle = BorderStyle.None;
            base.Controls.Add(this.textBox);
            this.BackColor = this.textBox.BackColor;
            // The outer control is skipped by Tab, so keyboard focus lands on the inner box.
            this.TabStop = false;

            // This runs while autoHeight still holds its default of false, so building the control
            // never changes its height.
            this.LayoutEditor();
            
            this.autoHeight = false;
            this.textBox.Enter += new EventHandler(this.SelectAllOnEnter);
        }

        public RestrictedTextBox TextBox
        {
            get
            {
                return this.textBox;
            }
        }

        /// <summary>
        /// Changing this does not lay the control out again; the new setting takes effect on the
        /// next size or font change.
        /// </summary>
        public bool AutoHeight
        {
            get
            {
                return this.autoHeight;
            }
            set
            {
                this.autoHeight = value;
            }
        }

        public void SendChar(char c)
        {
            // Characters outside a non-empty AllowedChars are ignored; an accepted one replaces the
            // whole text and puts the caret after it.
            if (this.textBox.AllowedChars == "" || this.textBox.AllowedChars.IndexOf(c) != -1)
            {
                this.textBox.Text = c.ToString();
                this.textBox.SelectionStart = 1;
            }
        }
        
        protected void LayoutEditor()
        {
            if (this.autoHeight)
                base.Height = this.textBox.Height + 4;
            // Subtracting 4 and setting Left to 2 leaves a 2-pixel margin on each side.
            this.textBox.Width = base.Width - 4;
            this.textBox.Left = 2;
            // This centres the box vertically and shifts it down one pixel: for a 24-pixel control
            // and a 20-pixel box, Top is 3.
            this.textBox.Top = (base.Height - this.textBox.Height) / 2 + 1;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.LayoutEditor();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            // The base passes the font to the inner box first, so the layout sees its new height.
            base.OnFontChanged(e);
            this.LayoutEditor();
        }

        protected override void OnClick(EventArgs e)
        {
            // The base is not called, so the outer control's Click event is not raised; the click
            // only moves focus.
            this.textBox.Focus();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            this.textBox.Focus();
        }

        protected void SelectAllOnEnter(object sender, EventArgs e)
        {
            this.TextBox.SelectAll();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            // This runs after the base, so BackColor already holds the new colour.
            this.textBox.BackColor = this.BackColor;
        }

        private RestrictedTextBox textBox;
        private bool autoHeight;
    }
}
