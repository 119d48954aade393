/*
 * Copies an exercise line's exercise id and minutes into a serializable entry, which keeps only
 * those two values and no link back to the line.
 */
using System;




namespace App.Model
{
	[Serializable]
	public class ExerciseEntry {
		int exerciseId;
		float minutes;

		public ExerciseEntry(ExerciseLine exerciseLine) {
			exerciseId = exerciseLine.Exercise.ExerciseId;
			minutes = exerciseLine.Minutes;
		}
		public int ExerciseId {
			get {
				return exerciseId;
			}
		}
		public float Minutes {
			get {
				return minutes;
			}
		}
	}
}
