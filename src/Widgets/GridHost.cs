using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Core;

namespace Widgets
{
	public class GridHost : FramedControl
	{
		protected ScrollPanel scrollPanel;

		protected GridControl grid;

		public GridControl ContentPadding
		{
			get
			{
				GridControl result = this.grid;
				return result;
			}
		}

		public ScrollPanel Border
		{
			get
			{
				ScrollPanel result = this.scrollPanel;
				return result;
			}
		}

		/// <summary>
		/// Columns are owned by the grid, which shares them.
		/// </summary>
		public ColumnHeader Columns
		{
			get
			{
				ColumnHeader result = this.grid.ContentPadding;
				return result;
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

		public GridHost() : base()
		{
		}
	}
}
