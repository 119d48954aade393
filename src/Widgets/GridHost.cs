using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Core;

namespace Widgets
{
	public class GridHost : FramedControl
	{
		protected ScrollPanel scrollPanel;

		protected GridControl grid;

		public GridControl Grid
		{
			get
			{
				return this.grid;
			}
		}

		public ScrollPanel ScrollPanel
		{
			get
			{
				return this.scrollPanel;
			}
		}

		/// <summary>
		/// Columns are owned by the grid, which shares them.
		/// </summary>
		public ColumnHeader Columns
		{
			get
			{
				return this.grid.Columns;
			}
		}

		/// <summary>
		/// After column changes the grid must recalculate, because cell bounds come from the
		/// columns.
		/// </summary>
		public virtual void ColChanged()
		{
			this.grid.Recalculate();
		}

		public GridHost() : this(new GridControl())
		{
		}

		/// <summary>
		/// Shows the grid in a scroll panel, with the grid's column header as the panel's header.
		/// </summary>
		public GridHost(GridControl grid) : base()
		{
			this.scrollPanel = new ScrollPanel();
			this.grid = grid;
			this.grid.ScrollParent = this.scrollPanel;
			this.grid.Columns.ColumnResized += new ChangeHandler(this.ColChanged);
			this.scrollPanel.SetContent(this.grid, this.grid.Columns, null);
			// The columns fill the part of the panel that shows the grid, and the grid follows
			// the header's width.
			this.grid.Columns.Owner = this.grid.Parent;
			this.grid.Columns.Resize += new System.EventHandler(this.OnHeaderResize);
			base.Controls.Add(this.scrollPanel);
			this.Recalculate();
		}

		/// <summary>
		/// The scroll panel fills the area inside the insets.
		/// </summary>
		public override void Recalculate()
		{
			if (this.scrollPanel != null)
			{
				this.scrollPanel.Bounds = this.ContentRectangle;
			}
			base.Recalculate();
		}

		private void OnHeaderResize(object sender, System.EventArgs e)
		{
			this.ColChanged();
		}

		protected override void OnBackColorChanged(System.EventArgs e)
		{
			base.OnBackColorChanged(e);
			this.scrollPanel.BackColor = this.BackColor;
			this.grid.BackColor = this.BackColor;
		}
	}
}
