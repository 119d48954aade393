namespace App.Model {
	using System;
	using System.Windows.Forms;
	using App.Commands;

	public partial class AppHost {
		/// <summary>
		/// The program's one undo/redo history; every undoable action runs through it.
		/// </summary>
		public static CommandHistory GetCommandStack() {
			return commandStack;
		}

		/// <summary>
		/// Writes the current document to fileName. It then carries that name, is clean, heads the
		/// recent files and is the file opened at start. Returns false when the write fails.
		/// </summary>
		public static bool SaveDocument(string fileName) {
			try {
				document.Save(fileName);
				recentFiles.AddFile(fileName);
				config.SetString(Setting.LastFile, fileName);
			}
			catch (Exception e) {
				Console.WriteLine(e);
				if (mainForm != null && mainForm.Visible)
					MessageBox.Show(mainForm, "Could not save " + fileName + "\n" + e.Message, "DietOrganizer", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Raised when a measurement of a diary entry is set or removed. A weight change re-costs
		/// the exercise lines from that day on.
		/// </summary>
		public static void OnMeasurementChanged(UserProfile user, DayEntry entry, MeasurementKind measurement) {
			if (measurementChanged != null)
				measurementChanged(user, entry, measurement);
			if (measurement == MeasurementKind.Weight)
				UpdateExerciseLines(user, entry.Date);
			MarkDirty();
		}

		/// <summary>
		/// Raised after a document is made, opened or closed.
		/// </summary>
		public static void OnReloaded() {
			if (reloaded != null)
				reloaded();
		}
	}
}
