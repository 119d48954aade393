/*
 * Shows a tab strip docked on the left and a panel that fills the rest. Each tab's Tag holds its
 * page control. Selecting a tab swaps that control into the panel and raises SelectedTabChanged.
 * AddTab must be used to add tabs, because it is what stores the control on the tab.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Widgets
{
    public class TabContainer : FramedControl
    {
        public event EventHandler SelectedTabChanged;

        public TabContainer()
        {
            this.tabStrip = new ThemedTabStrip();
            this.tabStrip.SelectedIndexChanged +=  new EventHandler(this.OnSelectedTabChanged) ;

            this.tabStrip.Dock = DockStyle.Left;
            this.tabStrip.ToggleState = ToggleState.On;
            this.tabStrip.BackColor = SystemColors.ControlLightLight;


            this.contentPanel = new Panel();
            this.contentPanel.Dock = DockStyle.Fill;
            // The fill panel is added before the left-docked strip, so the strip takes its width
            // first and the panel fills what remains.
            base.Controls.Add(this.contentPanel);

            base.Controls.Add(this.tabStrip);
        }

        public void AddTab(TabStrip.TabItem tab, Control control)
        {
            this.tabStrip.Tabs.Add(tab);
            // The control must be set on the tab's Tag before the tab can be selected, because
            // OnSelectedTabChanged reads it from there.
            tab.Tag = control;
            control.Dock = DockStyle.Fill;

            this.tabStrip.Recalculate();
            
            // When the new tab is the one already selected, as with the first tab at index 0, the
            // handler is called directly so its control is shown.
            if (tab.index == this.tabStrip.SelectedIndex)
                this.OnSelectedTabChanged(this, null);
        }

        private void OnSelectedTabChanged(object sender, EventArgs args)
        {
            this.tabStrip.Focus();
            // Clear only removes the previous page from the panel without disposing it, so it can
            // be shown again when its tab is reselected.
            this.contentPanel.Controls.Clear();
            this.currentControl = (Control)this.tabStrip.SelectedTab.Tag;
            this.contentPanel.Controls.Add(this.currentControl);
            this.currentControl.Focus();
            if (this.SelectedTabChanged != null)
                this.SelectedTabChanged(this, EventArgs.Empty);
        }

        public Control CurrentControl
        {
            get
            {
                return this.currentControl;
            }
        }

        private ThemedTabStrip tabStrip;
        private Panel contentPanel;
        private Control currentControl;
    }
}
