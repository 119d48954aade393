/*
 * Keeps at most one Measurement per MeasurementKind for a day, in a Hashtable keyed by kind. The
 * indexer replaces an existing entry, while Add throws on a second measurement of the same kind.
 * Enumeration yields the Measurement values in no fixed order.
 */
using System.Collections;

namespace App.Model
{
	// =======================================================================
	// The measurements of one day, one for each kind of measurement.
	// =======================================================================
	public class Measurements : IEnumerable
	{
		private Hashtable values;

		public Measurements()
		{
			values = new Hashtable();
		}

		#region Indexer

		public Measurement this[MeasurementKind m]
		{
			get { return (Measurement)values[m]; }
			set { values[m] = value; }
		}

		#endregion

		#region Add/Remove

		public void Add( Measurement mv )
		{
			// The key is taken from mv.Kind at add time. Changing Kind later leaves the entry
			// under its old key.
			values.Add( mv.Kind, mv );
		}

		public void Remove( MeasurementKind m )
		{
			values.Remove( m );
		}

		#endregion

		#region Properties


		public int Count
		{
			get { return values.Count; }
		}

		#endregion

		#region Clear

		public void Clear()
		{
			values.Clear();
		}

		#endregion

		#region IEnumerable

		public IEnumerator GetEnumerator()
		{
			return values.Values.GetEnumerator();
		}

		#endregion
	}
}
