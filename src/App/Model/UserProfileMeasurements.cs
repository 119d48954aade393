using System;
using Core;

namespace App.Model
{
	public partial class UserProfile
	{
		/// <summary>
		/// The latest measurement of the kind on or before the date, times its unit factor (so a
		/// weight is in grams and a length in cm); 0 when none is recorded.
		/// </summary>
		public float GetMeasurement(MeasurementKind kind, DateTime date)
		{
			Measurement latest = null;
			foreach (DayEntry entry in entries)
			{
				// Entries come in date order.
				if (CommonHelpers.CompareDates(entry.Date, date) > 0)
					break;
				Measurement mv = entry.Measurements[kind];
				if (mv != null)
					latest = mv;
			}
			if (latest == null)
				return 0f;
			float factor = (latest.Unit != null) ? latest.Unit.Factor : 1f;
			return latest.Value * factor;
		}
	}
}
