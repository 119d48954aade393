using System;
using System.Collections;
using System.Windows.Forms;

namespace App.Views2
{
	/// <summary>
	/// Drop-down list of the document's exercises in name order. Exercise.Empty, shown as a blank
	/// first item, means no exercise is chosen.
	/// </summary>
	public class ExercisePicker : UserControl, Widgets.ICharReceiver
	{
		ComboBox comboBox;
		/// <summary>
		/// The exercises in the order of the list's items, which hold their names.
		/// </summary>
		ArrayList exercises = new ArrayList();
		/// <summary>
		/// Set while the list is refilled, which is no change of the chosen exercise.
		/// </summary>
		bool loading;
		EventHandler changed;

		public ExercisePicker()
		{
			comboBox = new ComboBox();
			comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBox.Dock = DockStyle.Fill;
			comboBox.DropDown += new EventHandler(OnDropDown);
			comboBox.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);
			comboBox.KeyDown += new KeyEventHandler(OnComboKeyDown);
			Controls.Add(comboBox);
			Height = comboBox.Height;
			LoadExercises(App.Model.Exercise.Empty);
		}

		/// <summary>
		/// Raised when the chosen exercise changes, by the user or by the setter.
		/// </summary>
		public event EventHandler Changed
		{
			add { changed += value; }
			remove { changed -= value; }
		}

		public App.Model.Exercise SelectedExercise
		{
			get
			{
				if (comboBox.SelectedIndex < 0)
					return App.Model.Exercise.Empty;
				return (App.Model.Exercise) exercises[comboBox.SelectedIndex];
			}
			set
			{
				if (value == null)
					value = App.Model.Exercise.Empty;
				if (!exercises.Contains(value))
					LoadExercises(value);
				comboBox.SelectedIndex = exercises.IndexOf(value);
			}
		}

		public new bool Focus()
		{
			return comboBox.Focus();
		}

		/// <summary>
		/// The catalogue may have changed since the list was filled, so it is read again each time
		/// the list opens.
		/// </summary>
		void OnDropDown(object sender, EventArgs e)
		{
			App.Model.Exercise selected = SelectedExercise;
			LoadExercises(selected);
			loading = true;
			comboBox.SelectedIndex = exercises.IndexOf(selected);
			loading = false;
		}

		void LoadExercises(App.Model.Exercise selected)
		{
			exercises.Clear();
			exercises.Add(App.Model.Exercise.Empty);
			App.Model.Document document = App.Model.AppHost.CurrentDocument;
			if (document != null)
			{
				foreach (App.Model.Exercise exercise in document.GetExercises())
					exercises.Add(exercise);
			}
			if (selected != null && !exercises.Contains(selected))
				exercises.Add(selected);
			loading = true;
			comboBox.BeginUpdate();
			comboBox.Items.Clear();
			foreach (App.Model.Exercise exercise in exercises)
				comboBox.Items.Add(exercise.Name == null ? "" : exercise.Name);
			comboBox.EndUpdate();
			loading = false;
		}

		/// <summary>
		/// Used as an in-place editor: a typed character picks the first exercise starting with it.
		/// </summary>
		public void SendChar(char c)
		{
			int index = comboBox.FindString(c.ToString());
			if (index >= 0)
				comboBox.SelectedIndex = index;
		}

		/// <summary>
		/// The keys that close an in-place editor are passed on to whoever listens to this control.
		/// </summary>
		void OnComboKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape || e.KeyCode == Keys.Tab)
				OnKeyDown(e);
		}

		void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			if (!loading && changed != null)
				changed(this, EventArgs.Empty);
		}
	}
}
