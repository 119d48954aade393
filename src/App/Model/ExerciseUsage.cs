/*
 * Counts how often each exercise is in use, in a hash table keyed by the Exercise reference. An
 * entry exists only while its count is positive, so DistinctCount is the number of exercises in
 * use. Enumeration yields those exercises, not their counts.
 */
using System.Collections;

namespace App.Model
{
	public class ExerciseUsage : System.Collections.IEnumerable
	{
		private Hashtable counts;

		public ExerciseUsage() { counts = new Hashtable(); }

		public int DistinctCount
		{ get{ return counts.Count; } }

		public void Clear()
		{ counts.Clear(); }

		//---------------------------------------------
		public System.Collections.IEnumerator GetEnumerator()
		{ return counts.Keys.GetEnumerator(); }

		public int GetCount( Exercise exercise )
		{
			object obj = counts[exercise];
		
			if( obj != null ) {

				return (int) obj;

			} else {

				return 0;
			}
		}
				
		public void Increment( Exercise exercise )
		{
			// Exercise.Empty is never counted, so a blank line does not show up in the usage.
			if( exercise == Exercise.Empty ) {
				
				return;
			}
		
			int count = 0;

			// Counts are stored boxed; a missing key reads as null, which starts the count at 1.
			object obj = counts[exercise];
			
			if( obj != null ) {

				count = (int) obj + 1;
				counts[exercise] = count;

			} else {

				count = 1;
				counts[exercise] = count;
			}							
		}
									
		public void Decrement( Exercise exercise )
		{
			if( exercise == Exercise.Empty ) {
				
				return;
			}
		
			int count = 0;

			object obj = counts[exercise];
			
			// Decrementing an exercise with no entry does nothing, so counts never go below zero,
			// and reaching 0 removes the key.
			if( obj != null ) {
				
				count = (int) obj - 1;

				if( count == 0 ) {

					counts.Remove( exercise );

				} else {

					counts[exercise] = count;
				}
			}
		}
	}
}
