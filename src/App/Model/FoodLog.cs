/*
 * Serializable, ordered list of FoodEntry items; the indexer casts each stored object back to
 * FoodEntry, and enumeration uses the ArrayList's own enumerator.
 */
using System;

using System.Collections;



namespace App.Model
{
	[Serializable]
	public class FoodLog : IEnumerable {
		ArrayList lines; 
		
		public FoodLog(){
			lines = new ArrayList();
		}
		public int Count {
			get {
				return lines.Count;
			}
		}
		public void Clear(){
			lines.Clear();
		}

		public IEnumerator GetEnumerator() {
			return lines.GetEnumerator();
		}

		public FoodEntry this[int index] {
			get {
				return (FoodEntry)lines[index];
			}
		}
		public void Add(FoodEntry line) {
			lines.Add(line);
		}		
	}
}
