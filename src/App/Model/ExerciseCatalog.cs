/*
 * Stores exercises under their integer id in a hash table and, once BuildNameIndex has run, also
 * under their trimmed upper-case name in a sorted list. Until then FindByName finds nothing and
 * enumeration follows hash order. Afterwards, AddExercise keeps both indexes in step and
 * enumeration runs in name order.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using Core;

namespace App.Model
{
	public class ExerciseCatalog : System.Collections.IEnumerable
	{
		private SortedList byName;
		private Hashtable byId;

		/// <summary>
		/// Set once by BuildNameIndex and left set by Clear, so exercises added after a Clear still
		/// go into the name index.
		/// </summary>
		private bool isNameIndexed = false;

		public ExerciseCatalog()
		{
			byName = new SortedList();
			byId = new Hashtable();
			isNameIndexed = false;
		}

		//-------------------------------------------------------------------------
		public void BuildNameIndex()
		{
			if( isNameIndexed == false ) {

				foreach( Exercise exercise in byId.Values ) {
					
					// Keys are trimmed and upper-cased, so " Run " and "run" collide, and
					// SortedList.Add throws ArgumentException on such a duplicate.
					byName.Add( exercise.Name.Trim().ToUpper(), exercise );
				}

				isNameIndexed = true;
			}
		}

		//-------------------------------------------------------------------------
		public int Count
		{
			get{ return byId.Count; }
		}

		//-------------------------------------------------------------------------
		public void Clear()
		{		
			byName.Clear();
			byId.Clear();
		}

		//---------------------------------
		public System.Collections.IEnumerator GetEnumerator()
		{
			if( isNameIndexed == true ) {

				return byName.Values.GetEnumerator();			

			} else {

				return byId.Values.GetEnumerator();			
			}
		}
		
		public Exercise this[ int id ]
		{
			// Hashtable returns null for an id not present, and ExerciseLine.ReadXml falls back to
			// Exercise.Empty on that null.
			get{ return (Exercise) ( byId[id] ); } 
		}
					
		public Exercise FindByName( string name )
		{
			return (Exercise) ( byName[name.Trim().ToUpper()] );
		}

		//-------------------------------
		public void AddExercise( Exercise exercise )
		{	
			if( isNameIndexed == true ) {
				
				byName.Add( exercise.Name.Trim().ToUpper(), exercise );
			}

			// Hashtable.Add throws ArgumentException on an id already present; with the name index
			// on, the name has already been added by then.
			byId.Add( exercise.ExerciseId, exercise );
		}

		public void RemoveExercise( Exercise exercise )
		{	
			// Removing an absent key does nothing in either collection, so this also works before
			// the name index exists.
			byName.Remove( exercise.Name.Trim().ToUpper() );
			byId.Remove( exercise.ExerciseId );
		}		
	}
}
