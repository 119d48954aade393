/*
 * A borderless form, kept out of the taskbar, that is shown next to a control as a drop-down.
 * ShowAt records the owner form and the invoking control, positions the form with ComputeBounds
 * and gives focus back to the owner. While visible, the form is registered with PopupTracker and
 * listed among the owner's owned forms.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Widgets
{
	public class DropDownForm : Form
	{
		protected Form ownerForm;

		protected Control invoker;

		private int minWidth;

		public DropDownForm() : base()
		{
			base.FormBorderStyle = FormBorderStyle.None;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.Manual;
		}

		public Control Invoker
		{
			get
			{
				return this.invoker;
			}
		}

		public int MinWidth
		{
			get
			{
				return this.minWidth;
			}
			set
			{
				this.minWidth = value;
			}
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == 33)
			{
				m.Result = new IntPtr(3);
			}
			else
			{
				base.WndProc(ref m);
			}
		}

		public void ShowAt(Form ownerForm, Control invoker)
		{
			this.ownerForm = ownerForm;
			this.invoker = invoker;
			base.Owner = ownerForm;
			Rectangle bounds = this.ComputeBounds();
			base.Show();
			base.Bounds = bounds;
			base.BringToFront();
			// Activating the owner after Show leaves keyboard focus on the owner form rather than
			// on the popup.
			ownerForm.Activate();
		}

		/// <summary>
		/// Places the form under the invoker in screen coordinates, at least MinWidth wide, and
		/// flips it above the invoker when it would pass the bottom of the primary screen's working
		/// area: an invoker at Y 500 and 20 high, with a form 300 high and a working area ending at
		/// 700, moves the form to Y 200. With no invoker it returns Rectangle.Empty and leaves
		/// Bounds alone; otherwise it applies the bounds as well as returning them.
		/// </summary>
		public Rectangle ComputeBounds()
		{
			Rectangle result;
			if (this.invoker == null)
			{
				result = Rectangle.Empty;
			}
			else
			{
				Rectangle rectangle = this.invoker.RectangleToScreen(this.invoker.ClientRectangle);
				Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
				Rectangle bounds = new Rectangle(rectangle.Left, rectangle.Bottom, Math.Max(this.minWidth, base.Bounds.Width), base.Bounds.Height);
				if (bounds.Bottom > workingArea.Bottom)
				{
					bounds.Y = rectangle.Top - base.Bounds.Height;
				}
				if (bounds.Left < 0)
				{
					bounds.X = 0;
				}
				if (bounds.Right > workingArea.Right)
				{
					bounds.X -= bounds.Right - workingArea.Right;
				}
				base.Bounds = bounds;
				result = bounds;
			}
			return result;
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			if (base.Visible)
			{
				PopupTracker.Instance.Register(this);
				if (this.ownerForm != null)
				{
					this.ownerForm.AddOwnedForm(this);
				}
			}
			else
			{
				PopupTracker.Instance.Unregister(this);
				if (this.ownerForm != null)
				{
					this.ownerForm.RemoveOwnedForm(this);
				}
			}
			base.OnVisibleChanged(e);
		}
	}
}
