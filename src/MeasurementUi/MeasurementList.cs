using System;
using System.Drawing;
using System.Windows.Forms;

namespace MeasurementUi
{
	/// <summary>
	/// One row of the measurement list: a kind of measurement and its value on the shown day.
	/// </summary>
	public
	class MeasurementItem
	{
		App.Model.MeasurementKind kind;

		public
		MeasurementItem(App.Model.MeasurementKind kind)
		{
			this.kind = kind;
		}

		public
		App.Model.MeasurementKind Kind
		{
			get
			{
				return kind;
			}
		}
	}

	/// <summary>
	/// The kinds of measurement for the shown day, with their values and units.
	/// </summary>
	public
	class MeasurementList: UserControl
	{
		public
		MeasurementItem SelectedItem
		{
			get
			{
				return null;
			}
		}
	}
}
