/*
 * Serializable, ordered list of ExerciseEntry items, with indexing, a count and enumeration over
 * an ArrayList; changing the log during a foreach makes the enumerator throw.
 */
using System;

using System.Collections;



namespace App.Model
{
	[Serializable]
	public class ExerciseLog: IEnumerable {
		ArrayList lines; 
		
		public ExerciseLog(){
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

		public ExerciseEntry this[int index] {
			get {
				return (ExerciseEntry)lines[index];
			}
		}
		public void Add(ExerciseEntry line) {
			lines.Add(line);
		}		

	}
}
