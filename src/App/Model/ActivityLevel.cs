/*
 * Defines named activity levels, each with a float factor. Every constructed instance adds itself
 * to the shared registry, and FromId and FromName look instances up there by id or by name.
 */
using System;
using System.Windows.Forms;
using Core;
using Controls;

namespace App.Model {
	public class ActivityLevel : NamedItem {
		public static ActivityLevel FromId(string id) {
			return (ActivityLevel)registry.FindById(id);
		}

		public static ActivityLevel FromName(string name) {
			return (ActivityLevel)registry.FindByName(name);
		}

		private float m_factor;

		public float Factor {
			get {
				return m_factor;
			}
			set {
				m_factor = value;
			}
		}

		/// <summary>
		/// Static fields initialise in textual order. The registry must stay above the four
		/// instances below, or the constructor would add to a null list.
		/// </summary>
		public static NamedItemList registry = new NamedItemList();

		public ActivityLevel( string id, string name, float factor ) : base(id, name) {
			m_factor = factor;
			registry.Add(this);
		}

		public static ActivityLevel Sedentary = new ActivityLevel("0", "Sedentary", 1.22f);
		public static ActivityLevel LightlyActive = new ActivityLevel("1", "Lightly active", 1.375f);
		public static ActivityLevel ModeratelyActive = new ActivityLevel("2", "Moderately active", 1.55f);
		public static ActivityLevel HeavyExercise = new ActivityLevel("3", "Heavy exercise", 1.725f);
	}
}
