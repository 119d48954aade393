/*
 * Keeps exercise lines in an ordered ArrayList and offers indexed access, insertion, removal and a
 * content comparison. Order matters throughout, since ContentEquals compares lines by position.
 */
using System.Collections;

namespace App.Model
{
	public class ExerciseLineCollection : System.Collections.IEnumerable
	{
		private ArrayList lines;

		public ExerciseLineCollection()
		{ lines = new ArrayList(); }

		public int Count
		{
			get{ return lines.Count; }
		}

		public bool ContentEquals( ExerciseLineCollection list )
		{
			// Different counts end the comparison early. With equal counts, each pair is checked
			// in order with ExerciseLine.IsEquivalentTo, so the same lines in another order do not
			// match.
			if( list != null && list.Count != lines.Count ) {

				return false;
			}

			for( int i=0; i<lines.Count; i++ ) {
				
				ExerciseLine mine = (ExerciseLine) lines[i];
				ExerciseLine theirs = (ExerciseLine) list[i];
				
				if( !mine.IsEquivalentTo( theirs ) ) { 
					
					return false;
				}
			}
			
			return true;
		}		
	
		public void Clear()
		{ lines.Clear(); }

		//-------------------------------
		public System.Collections.IEnumerator GetEnumerator()
		{ return lines.GetEnumerator(); }

		public ExerciseLine this[ int index ]
		{ get{ return (ExerciseLine) lines[index]; } }

		//-------------------------------
		public void InsertAt( int pos, ExerciseLine line )
		{ lines.Insert( pos, line ); }

		public void Add( ExerciseLine line )
		{ lines.Add( line ); }

		public void RemoveAt( int pos )
		{ lines.RemoveAt( pos ); }
		
		/// <summary>
		/// ExerciseLine does not override Equals, so the line is found by reference, and -1 comes
		/// back when it is absent.
		/// </summary>
		public int IndexOf( ExerciseLine line )
		{ return lines.IndexOf( line ); }
	}
}
