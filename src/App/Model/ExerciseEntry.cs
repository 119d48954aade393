using System;




namespace App.Model
{
	/// <summary>
	/// Snapshot of an exercise line taken at construction; later changes to the source line are not
	/// reflected here.
	/// </summary>
	[Serializable]
	public class ExerciseEntry {
		int reps;
		float weight;

		public ExerciseEntry(ExerciseLine exerciseLine) {
			// Reps holds the exercise id and Weight holds the minutes, so readers of this entry
			// must use those meanings, not the property names.
			reps = exerciseLine.Exercise.ExerciseId;
			weight = exerciseLine.Minutes;
		}
		public int Reps {
			get {
				return reps;
			}
		}
		public float Weight {
			get {
				return weight;
			}
		}
	}
}
