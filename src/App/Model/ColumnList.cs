/*
 * Keeps an ordered list of report columns, each pairing a width with an id and reached by
 * position; widths can be changed in place, but an id is set only when its column is added.
 */
using System.Collections;



namespace App.Model
{
	public class ColumnList {
		ArrayList columns;
		public ColumnList() {
			columns = new ArrayList();
		}
		public void Clear() {
			columns.Clear();
		}
		public int Count {
			get {
				return columns.Count;
			}
		}
		public void Add(int width, string id) {
			Column item = new Column(width, id);
			columns.Add(item);
		}
		/// <summary>
		/// Position i runs from 0 to Count - 1, and any other index throws from the ArrayList.
		/// </summary>
		public int GetWidth(int i) {
			Column item = (Column)columns[i];
			return item.Width;
		}
		public void SetWidth(int i, int width) {
			Column item = (Column)columns[i];
			item.Width = width;
		}
		public string GetId(int i) {
			Column item = (Column)columns[i];
			return item.Id;
		}
		class Column {
			public int Width;
			public string Id;
			public Column(int width, string id) {
				this.Width = width;
				this.Id = id;
			}
		}
	}
}
