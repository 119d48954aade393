using System;
using System.Drawing;
using System.Globalization;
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
		App.Model.Measurement measurement;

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

		/// <summary>
		/// The day's measurement of this kind, or null when none is recorded.
		/// </summary>
		public
		App.Model.Measurement Measurement
		{
			get
			{
				return measurement;
			}
			set
			{
				measurement = value;
			}
		}

		public
		string Name
		{
			get
			{
				return kind.Name;
			}
		}
	}

	/// <summary>
	/// The kinds of measurement for the shown day (the current user on the selected date), with
	/// their values and units. A value is recorded, changed or cleared (an empty value) through
	/// the edit row below the list, as a SetMeasurementValueCommand.
	/// </summary>
	public
	class MeasurementList: UserControl
	{
		ListView listView;
		ColumnHeader kindColumn;
		ColumnHeader valueColumn;
		ColumnHeader unitColumn;
		Panel editPanel;
		Label valueLabel;
		TextBox valueBox;
		ComboBox unitBox;
		Button setButton;

		App.Model.UserProfile user;
		DateTime date;

		/// <summary>
		/// Raised when another kind is selected.
		/// </summary>
		public
		event EventHandler SelectedIndexChanged;

		public
		MeasurementList()
		{
			InitializeComponent();

			App.Model.AppHost.MeasurementChanged += new App.Model.MeasurementChangedHandler(OnMeasurementChanged);
			App.Model.AppHost.StateChanged += new App.Model.StateChangedHandler(OnStateChanged);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				App.Model.AppHost.MeasurementChanged -= new App.Model.MeasurementChangedHandler(OnMeasurementChanged);
				App.Model.AppHost.StateChanged -= new App.Model.StateChangedHandler(OnStateChanged);
			}
			base.Dispose(disposing);
		}

		void InitializeComponent()
		{
			this.listView = new ListView();
			this.kindColumn = new ColumnHeader();
			this.valueColumn = new ColumnHeader();
			this.unitColumn = new ColumnHeader();
			this.editPanel = new Panel();
			this.valueLabel = new Label();
			this.valueBox = new TextBox();
			this.unitBox = new ComboBox();
			this.setButton = new Button();
			this.editPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// listView
			//
			this.listView.BorderStyle = BorderStyle.None;
			this.listView.Columns.AddRange(new ColumnHeader[] {this.kindColumn, this.valueColumn, this.unitColumn});
			this.listView.Dock = DockStyle.Fill;
			this.listView.FullRowSelect = true;
			this.listView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this.listView.HideSelection = false;
			this.listView.MultiSelect = false;
			this.listView.Name = "listView";
			this.listView.TabIndex = 0;
			this.listView.View = View.Details;
			this.listView.SelectedIndexChanged += new EventHandler(OnListSelectedIndexChanged);
			this.listView.DoubleClick += new EventHandler(OnListDoubleClick);
			this.kindColumn.Text = "Measurement";
			this.kindColumn.Width = 160;
			this.valueColumn.Text = "Value";
			this.valueColumn.TextAlign = HorizontalAlignment.Right;
			this.valueColumn.Width = 80;
			this.unitColumn.Text = "Unit";
			this.unitColumn.Width = 80;
			//
			// editPanel
			//
			this.editPanel.Controls.AddRange(new Control[] {this.valueLabel, this.valueBox, this.unitBox, this.setButton});
			this.editPanel.Dock = DockStyle.Bottom;
			this.editPanel.Height = 32;
			this.editPanel.Name = "editPanel";
			this.valueLabel.Location = new Point(6, 8);
			this.valueLabel.Name = "valueLabel";
			this.valueLabel.Size = new Size(150, 18);
			this.valueLabel.Text = "";
			this.valueBox.Location = new Point(160, 5);
			this.valueBox.Name = "valueBox";
			this.valueBox.Size = new Size(80, 20);
			this.valueBox.TabIndex = 1;
			this.valueBox.KeyDown += new KeyEventHandler(OnValueKeyDown);
			this.unitBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.unitBox.Location = new Point(246, 5);
			this.unitBox.Name = "unitBox";
			this.unitBox.Size = new Size(80, 21);
			this.unitBox.TabIndex = 2;
			this.setButton.Location = new Point(332, 4);
			this.setButton.Name = "setButton";
			this.setButton.Size = new Size(60, 23);
			this.setButton.TabIndex = 3;
			this.setButton.Text = "Set";
			this.setButton.Click += new EventHandler(OnSetClick);
			//
			// MeasurementList
			//
			this.Controls.AddRange(new Control[] {this.listView, this.editPanel});
			this.Name = "MeasurementList";
			this.editPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			UpdateEditRow();
		}

		public new
		Color BackColor
		{
			get
			{
				return listView.BackColor;
			}
			set
			{
				base.BackColor = value;
				listView.BackColor = value;
			}
		}

		public
		MeasurementItem SelectedItem
		{
			get
			{
				if (listView.SelectedItems.Count == 0)
					return null;
				return (MeasurementItem)listView.SelectedItems[0].Tag;
			}
		}

		/// <summary>
		/// Shows the current user's measurements on the selected date. The rows, one per kind, are
		/// made once; the selection stays on its kind.
		/// </summary>
		public
		void LoadItems()
		{
			App.Model.Document document = App.Model.AppHost.CurrentDocument;
			user = (document == null) ? null : document.GetCurrentUser();
			date = App.Model.AppHost.SharedJournal.SelectedDate.Date;

			if (listView.Items.Count == 0 && App.Model.MeasurementKind.Registry != null)
			{
				listView.BeginUpdate();
				foreach (App.Model.MeasurementKind kind in App.Model.MeasurementKind.Registry)
				{
					MeasurementItem item = new MeasurementItem(kind);
					ListViewItem row = new ListViewItem(new string[] {item.Name, "", ""});
					row.Tag = item;
					listView.Items.Add(row);
				}
				listView.EndUpdate();
				if (listView.Items.Count > 0)
					listView.Items[0].Selected = true;
			}

			App.Model.DayEntry entry = (user == null) ? null : user.Entries[date];
			foreach (ListViewItem row in listView.Items)
			{
				MeasurementItem item = (MeasurementItem)row.Tag;
				item.Measurement = (entry == null) ? null : entry.Measurements[item.Kind];
				if (item.Measurement == null)
				{
					row.SubItems[1].Text = "";
					row.SubItems[2].Text = "";
				}
				else
				{
					row.SubItems[1].Text = item.Measurement.Value.ToString(CultureInfo.CurrentCulture);
					row.SubItems[2].Text = UnitName(item.Measurement.Unit);
				}
			}
			UpdateEditRow();
		}

		static
		string UnitName(App.Model.MeasurementUnit unit)
		{
			return (unit == null) ? "" : unit.Name;
		}

		/// <summary>
		/// The edit row shows the selected kind, its value and its unit; the units offered are the
		/// kind's own.
		/// </summary>
		void UpdateEditRow()
		{
			MeasurementItem item = SelectedItem;
			bool enabled = item != null && user != null;
			valueBox.Enabled = enabled;
			unitBox.Enabled = enabled;
			setButton.Enabled = enabled;

			unitBox.Items.Clear();
			if (item == null)
			{
				valueLabel.Text = "";
				valueBox.Text = "";
				return;
			}
			valueLabel.Text = item.Name + ":";
			App.Model.MeasurementUnit[] units = item.Kind.Units;
			if (units != null)
			{
				foreach (App.Model.MeasurementUnit unit in units)
					unitBox.Items.Add(new UnitChoice(unit));
			}
			App.Model.Measurement m = item.Measurement;
			if (m != null && m.Unit != null && FindUnit(m.Unit) < 0)
				unitBox.Items.Add(new UnitChoice(m.Unit));
			valueBox.Text = (m == null) ? "" : m.Value.ToString(CultureInfo.CurrentCulture);
			if (unitBox.Items.Count > 0)
				unitBox.SelectedIndex = (m == null || m.Unit == null) ? 0 : FindUnit(m.Unit);
		}

		int FindUnit(App.Model.MeasurementUnit unit)
		{
			for (int i = 0; i < unitBox.Items.Count; i++)
			{
				if (((UnitChoice)unitBox.Items[i]).Unit == unit)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Records the edit row for the selected kind on the shown day: a number sets the value in
		/// the chosen unit, an empty box clears it. Undo selects the kind again.
		/// </summary>
		void ApplyValue()
		{
			MeasurementItem item = SelectedItem;
			if (item == null || user == null)
				return;

			object newValue = null;
			string text = valueBox.Text.Trim();
			if (text != "")
			{
				float value;
				if (!float.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
				{
					valueBox.Focus();
					valueBox.SelectAll();
					return;
				}
				newValue = value;
			}
			else if (item.Measurement == null)
			{
				// Nothing recorded and nothing to record.
				return;
			}
			App.Model.MeasurementUnit unit = (unitBox.SelectedItem == null) ? null : ((UnitChoice)unitBox.SelectedItem).Unit;

			App.Model.DayEntry entry = user.GetOrCreateEntry(date);
			App.Commands.SetMeasurementValueCommand command = new App.Commands.SetMeasurementValueCommand(
				user, entry, item.Kind, newValue, unit, this, item.Kind);
			App.Model.AppHost.GetCommandStack().Execute(command);
		}

		void SelectKind(App.Model.MeasurementKind kind)
		{
			foreach (ListViewItem row in listView.Items)
			{
				if (((MeasurementItem)row.Tag).Kind == kind)
				{
					row.Selected = true;
					row.EnsureVisible();
				}
			}
		}

		void OnListSelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateEditRow();
			if (SelectedIndexChanged != null)
				SelectedIndexChanged(this, EventArgs.Empty);
		}

		void OnListDoubleClick(object sender, EventArgs e)
		{
			valueBox.Focus();
			valueBox.SelectAll();
		}

		void OnValueKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				ApplyValue();
			}
		}

		void OnSetClick(object sender, EventArgs e)
		{
			ApplyValue();
		}

		/// <summary>
		/// Every change, including undo and redo, reloads the values shown.
		/// </summary>
		void OnMeasurementChanged(App.Model.UserProfile user, App.Model.DayEntry entry, App.Model.MeasurementKind measurement)
		{
			LoadItems();
		}

		/// <summary>
		/// Undo and redo of an edit made here select its kind again.
		/// </summary>
		void OnStateChanged(object sender, object state)
		{
			if (sender == this && state is App.Model.MeasurementKind)
				SelectKind((App.Model.MeasurementKind)state);
		}

		/// <summary>
		/// A unit in the unit box, shown by its name.
		/// </summary>
		class UnitChoice
		{
			App.Model.MeasurementUnit unit;

			public
			UnitChoice(App.Model.MeasurementUnit unit)
			{
				this.unit = unit;
			}

			public
			App.Model.MeasurementUnit Unit
			{
				get
				{
					return unit;
				}
			}

			public override
			string ToString()
			{
				return UnitName(unit);
			}
		}
	}
}
