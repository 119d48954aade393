using System;
using System.Drawing;
using System.Windows.Forms;

namespace App.Views2
{
	public partial class ExercisePanel
	{
		Widgets.ClosableBar listHeader;
		Widgets.ClosableBar headerPanel;

		/// <summary>
		/// Left: the search and entry pane under a closable bar. Right: the title, the day's lines and,
		/// at the bottom, the day log under its own closable bar.
		/// </summary>
		void InitializeComponent()
		{
			this.listPanel = new Panel();
			this.listHeader = new Widgets.ClosableBar();
			this.detailPane = new ExerciseDetailPane();
			this.listSplitter = new Splitter();
			this.contentPanel = new Panel();
			this.titleLabel = new Label();
			this.listHost = new ExerciseListHost();
			this.detailSplitter = new Splitter();
			this.detailPanel = new Panel();
			this.headerPanel = new Widgets.ClosableBar();
			this.dayLog = new DayLogControl();
			this.listPanel.SuspendLayout();
			this.contentPanel.SuspendLayout();
			this.detailPanel.SuspendLayout();
			this.SuspendLayout();

			this.listHeader.Text = "Add Exercise";
			this.listHeader.Dock = DockStyle.Top;
			this.listHeader.CloseClick += new EventHandler(this.OnListPaneClosed);
			this.detailPane.Dock = DockStyle.Fill;
			this.listPanel.Controls.Add(this.detailPane);
			this.listPanel.Controls.Add(this.listHeader);
			this.listPanel.Dock = DockStyle.Left;
			this.listPanel.Width = 260;

			this.listSplitter.Dock = DockStyle.Left;
			this.listSplitter.MinExtra = 100;
			this.listSplitter.MinSize = 100;

			this.titleLabel.Dock = DockStyle.Top;
			this.titleLabel.Height = 22;
			this.titleLabel.TextAlign = ContentAlignment.MiddleLeft;
			this.titleLabel.Font = new Font(this.Font, FontStyle.Bold);

			this.listHost.Dock = DockStyle.Fill;

			this.headerPanel.Text = "Day Log";
			this.headerPanel.Dock = DockStyle.Top;
			this.headerPanel.CloseClick += new EventHandler(this.OnDetailPaneClosed);
			this.dayLog.Dock = DockStyle.Fill;
			this.detailPanel.Controls.Add(this.dayLog);
			this.detailPanel.Controls.Add(this.headerPanel);
			this.detailPanel.Dock = DockStyle.Bottom;
			this.detailPanel.Height = 200;

			this.detailSplitter.Dock = DockStyle.Bottom;
			this.detailSplitter.MinExtra = 60;

			this.contentPanel.Controls.Add(this.listHost);
			this.contentPanel.Controls.Add(this.titleLabel);
			this.contentPanel.Controls.Add(this.detailSplitter);
			this.contentPanel.Controls.Add(this.detailPanel);
			this.contentPanel.Dock = DockStyle.Fill;

			this.Controls.Add(this.contentPanel);
			this.Controls.Add(this.listSplitter);
			this.Controls.Add(this.listPanel);
			this.Name = "ExercisePanel";
			this.Size = new Size(640, 480);
			this.listPanel.ResumeLayout(false);
			this.contentPanel.ResumeLayout(false);
			this.detailPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		public ExerciseDetailPane GetDetailPane()
		{
			return detailPane;
		}

		public ExerciseListHost GetListHost()
		{
			return listHost;
		}

		/// <summary>
		/// The exercise selected in the detail pane's list (the line grid reports through its own
		/// registration).
		/// </summary>
		public object GetStatusBarObject()
		{
			return detailPane.GetStatusBarObject();
		}

		/// <summary>
		/// Shows the current user's day taken from the program-wide date in the line grid.
		/// </summary>
		public void ShowDay()
		{
			App.Model.Document document = App.Model.AppHost.CurrentDocument;
			if (document == null || document.GetCurrentUser() == null)
			{
				listHost.LineView.ShowDay(null, null);
				return;
			}
			App.Model.UserProfile user = document.GetCurrentUser();
			DateTime date = App.Model.AppHost.SharedJournal.SelectedDate;
			// The same entry object the commands and events carry, so the grid recognises them.
			App.Model.DayEntry entry = user.GetOrCreateEntry(date);
			listHost.LineView.ShowDay(user, entry);
		}

		/// <summary>
		/// The title names the day and the user's weight on it, which the calories are based on.
		/// </summary>
		void UpdateWeight()
		{
			App.Model.Document document = App.Model.AppHost.CurrentDocument;
			if (document == null || document.GetCurrentUser() == null)
			{
				titleLabel.Text = "";
				return;
			}
			App.Model.UserProfile user = document.GetCurrentUser();
			DateTime date = App.Model.AppHost.SharedJournal.SelectedDate;
			string text = date.ToLongDateString();
			if (user.Name != null && user.Name.Length > 0)
				text = user.Name + " - " + text;
			// The weight the lines' calories are worked out from, shown in the user's weight unit.
			float grams = user.GetMeasurement(App.Model.MeasurementKind.Weight, date);
			App.Model.MeasurementUnit unit = user.StartWeightUnit;
			if (unit == null || unit.Factor <= 0)
				unit = App.Model.MeasurementUnit.Kilogram;
			if (grams > 0)
				text += " - Weight: " + (grams / unit.Factor).ToString("0.#") + " " + unit.Name;
			else
				text += " - No weight recorded";
			titleLabel.Text = text;
		}
	}
}
