using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Core;
using App.Model;

namespace App.Views
{
	public partial class FindReplaceForm
	{
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnClose = new System.Windows.Forms.Button();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabFood = new System.Windows.Forms.TabPage();
			this.lblFindFood = new System.Windows.Forms.Label();
			this.findFood = new FoodUi.FoodPicker();
			this.lblReplaceFood = new System.Windows.Forms.Label();
			this.replaceFood = new FoodUi.FoodPicker();
			this.tabExercise = new System.Windows.Forms.TabPage();
			this.lblFindExercise = new System.Windows.Forms.Label();
			this.findExercise = new App.Views2.ExercisePicker();
			this.lblReplaceExercise = new System.Windows.Forms.Label();
			this.replaceExercise = new App.Views2.ExercisePicker();
			this.tabText = new System.Windows.Forms.TabPage();
			this.lblFindText = new System.Windows.Forms.Label();
			this.txtFind = new System.Windows.Forms.TextBox();
			this.lblReplaceText = new System.Windows.Forms.Label();
			this.txtReplace = new System.Windows.Forms.TextBox();
			this.chkMatchCase = new System.Windows.Forms.CheckBox();
			this.btnFindNext = new System.Windows.Forms.Button();
			this.btnReplace = new System.Windows.Forms.Button();
			this.btnReplaceAll = new System.Windows.Forms.Button();
			this.btnHelp = new System.Windows.Forms.Button();
			this.grpDate = new System.Windows.Forms.GroupBox();
			this.rbAllDates = new System.Windows.Forms.RadioButton();
			this.rbFromDate = new System.Windows.Forms.RadioButton();
			this.dtpDate = new System.Windows.Forms.DateTimePicker();
			this.grpDirection = new System.Windows.Forms.GroupBox();
			this.rbForward = new System.Windows.Forms.RadioButton();
			this.rbBackward = new System.Windows.Forms.RadioButton();
			this.grpScope = new System.Windows.Forms.GroupBox();
			this.rbCurrentUser = new System.Windows.Forms.RadioButton();
			this.rbAllUsers = new System.Windows.Forms.RadioButton();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.tabControl.SuspendLayout();
			this.tabFood.SuspendLayout();
			this.tabExercise.SuspendLayout();
			this.tabText.SuspendLayout();
			this.grpDate.SuspendLayout();
			this.grpDirection.SuspendLayout();
			this.grpScope.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Controls.AddRange( new System.Windows.Forms.Control[] {
				this.tabFood,
				this.tabExercise,
				this.tabText} );
			this.tabControl.Location = new System.Drawing.Point( 8, 8 );
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size( 332, 134 );
			this.tabControl.TabIndex = 0;
			this.tabControl.SelectedIndexChanged += new System.EventHandler( this.tabControl_SelectedIndexChanged );
			// 
			// tabFood
			// 
			this.tabFood.Controls.AddRange( new System.Windows.Forms.Control[] {
				this.lblFindFood,
				this.findFood,
				this.lblReplaceFood,
				this.replaceFood} );
			this.tabFood.Location = new System.Drawing.Point( 4, 22 );
			this.tabFood.Name = "tabFood";
			this.tabFood.Size = new System.Drawing.Size( 324, 108 );
			this.tabFood.TabIndex = 0;
			this.tabFood.Text = "Food";
			// 
			// lblFindFood
			// 
			this.lblFindFood.Location = new System.Drawing.Point( 8, 16 );
			this.lblFindFood.Name = "lblFindFood";
			this.lblFindFood.Size = new System.Drawing.Size( 88, 20 );
			this.lblFindFood.TabIndex = 0;
			this.lblFindFood.Text = "Find food:";
			// 
			// findFood
			// 
			this.findFood.Location = new System.Drawing.Point( 100, 14 );
			this.findFood.Name = "findFood";
			this.findFood.Size = new System.Drawing.Size( 212, 21 );
			this.findFood.TabIndex = 1;
			this.findFood.Changed += new System.EventHandler( this.findFood_Changed );
			// 
			// lblReplaceFood
			// 
			this.lblReplaceFood.Location = new System.Drawing.Point( 8, 52 );
			this.lblReplaceFood.Name = "lblReplaceFood";
			this.lblReplaceFood.Size = new System.Drawing.Size( 88, 20 );
			this.lblReplaceFood.TabIndex = 2;
			this.lblReplaceFood.Text = "Replace with:";
			// 
			// replaceFood
			// 
			this.replaceFood.Location = new System.Drawing.Point( 100, 50 );
			this.replaceFood.Name = "replaceFood";
			this.replaceFood.Size = new System.Drawing.Size( 212, 21 );
			this.replaceFood.TabIndex = 3;
			this.replaceFood.Changed += new System.EventHandler( this.replaceFood_Changed );
			// 
			// tabExercise
			// 
			this.tabExercise.Controls.AddRange( new System.Windows.Forms.Control[] {
				this.lblFindExercise,
				this.findExercise,
				this.lblReplaceExercise,
				this.replaceExercise} );
			this.tabExercise.Location = new System.Drawing.Point( 4, 22 );
			this.tabExercise.Name = "tabExercise";
			this.tabExercise.Size = new System.Drawing.Size( 324, 108 );
			this.tabExercise.TabIndex = 1;
			this.tabExercise.Text = "Exercise";
			// 
			// lblFindExercise
			// 
			this.lblFindExercise.Location = new System.Drawing.Point( 8, 16 );
			this.lblFindExercise.Name = "lblFindExercise";
			this.lblFindExercise.Size = new System.Drawing.Size( 88, 20 );
			this.lblFindExercise.TabIndex = 0;
			this.lblFindExercise.Text = "Find exercise:";
			// 
			// findExercise
			// 
			this.findExercise.Location = new System.Drawing.Point( 100, 14 );
			this.findExercise.Name = "findExercise";
			this.findExercise.Size = new System.Drawing.Size( 212, 21 );
			this.findExercise.TabIndex = 1;
			this.findExercise.Changed += new System.EventHandler( this.findExercise_Changed );
			// 
			// lblReplaceExercise
			// 
			this.lblReplaceExercise.Location = new System.Drawing.Point( 8, 52 );
			this.lblReplaceExercise.Name = "lblReplaceExercise";
			this.lblReplaceExercise.Size = new System.Drawing.Size( 88, 20 );
			this.lblReplaceExercise.TabIndex = 2;
			this.lblReplaceExercise.Text = "Replace with:";
			// 
			// replaceExercise
			// 
			this.replaceExercise.Location = new System.Drawing.Point( 100, 50 );
			this.replaceExercise.Name = "replaceExercise";
			this.replaceExercise.Size = new System.Drawing.Size( 212, 21 );
			this.replaceExercise.TabIndex = 3;
			this.replaceExercise.Changed += new System.EventHandler( this.replaceExercise_Changed );
			// 
			// tabText
			// 
			this.tabText.Controls.AddRange( new System.Windows.Forms.Control[] {
				this.lblFindText,
				this.txtFind,
				this.lblReplaceText,
				this.txtReplace,
				this.chkMatchCase} );
			this.tabText.Location = new System.Drawing.Point( 4, 22 );
			this.tabText.Name = "tabText";
			this.tabText.Size = new System.Drawing.Size( 324, 108 );
			this.tabText.TabIndex = 2;
			this.tabText.Text = "Text";
			// 
			// lblFindText
			// 
			this.lblFindText.Location = new System.Drawing.Point( 8, 16 );
			this.lblFindText.Name = "lblFindText";
			this.lblFindText.Size = new System.Drawing.Size( 88, 20 );
			this.lblFindText.TabIndex = 0;
			this.lblFindText.Text = "Find what:";
			// 
			// txtFind
			// 
			this.txtFind.Location = new System.Drawing.Point( 100, 14 );
			this.txtFind.Name = "txtFind";
			this.txtFind.Size = new System.Drawing.Size( 212, 20 );
			this.txtFind.TabIndex = 1;
			this.txtFind.Text = "";
			this.txtFind.TextChanged += new System.EventHandler( this.txtFind_TextChanged );
			// 
			// lblReplaceText
			// 
			this.lblReplaceText.Location = new System.Drawing.Point( 8, 52 );
			this.lblReplaceText.Name = "lblReplaceText";
			this.lblReplaceText.Size = new System.Drawing.Size( 88, 20 );
			this.lblReplaceText.TabIndex = 2;
			this.lblReplaceText.Text = "Replace with:";
			// 
			// txtReplace
			// 
			this.txtReplace.Location = new System.Drawing.Point( 100, 50 );
			this.txtReplace.Name = "txtReplace";
			this.txtReplace.Size = new System.Drawing.Size( 212, 20 );
			this.txtReplace.TabIndex = 3;
			this.txtReplace.Text = "";
			this.txtReplace.TextChanged += new System.EventHandler( this.txtReplace_TextChanged );
			// 
			// chkMatchCase
			// 
			this.chkMatchCase.Location = new System.Drawing.Point( 100, 80 );
			this.chkMatchCase.Name = "chkMatchCase";
			this.chkMatchCase.Size = new System.Drawing.Size( 212, 20 );
			this.chkMatchCase.TabIndex = 4;
			this.chkMatchCase.Text = "Match case";
			// 
			// btnFindNext
			// 
			this.btnFindNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnFindNext.Location = new System.Drawing.Point( 350, 30 );
			this.btnFindNext.Name = "btnFindNext";
			this.btnFindNext.Size = new System.Drawing.Size( 84, 24 );
			this.btnFindNext.TabIndex = 1;
			this.btnFindNext.Text = "Find Next";
			this.btnFindNext.Click += new System.EventHandler( this.btnFindNext_Click );
			// 
			// btnReplace
			// 
			this.btnReplace.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnReplace.Location = new System.Drawing.Point( 350, 60 );
			this.btnReplace.Name = "btnReplace";
			this.btnReplace.Size = new System.Drawing.Size( 84, 24 );
			this.btnReplace.TabIndex = 2;
			this.btnReplace.Text = "Replace";
			this.btnReplace.Click += new System.EventHandler( this.btnReplace_Click );
			// 
			// btnReplaceAll
			// 
			this.btnReplaceAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnReplaceAll.Location = new System.Drawing.Point( 350, 90 );
			this.btnReplaceAll.Name = "btnReplaceAll";
			this.btnReplaceAll.Size = new System.Drawing.Size( 84, 24 );
			this.btnReplaceAll.TabIndex = 3;
			this.btnReplaceAll.Text = "Replace All";
			this.btnReplaceAll.Click += new System.EventHandler( this.btnReplaceAll_Click );
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClose.Location = new System.Drawing.Point( 350, 120 );
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size( 84, 24 );
			this.btnClose.TabIndex = 4;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler( this.btnClose_Click );
			// 
			// btnHelp
			// 
			this.btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnHelp.Location = new System.Drawing.Point( 350, 150 );
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size( 84, 24 );
			this.btnHelp.TabIndex = 5;
			this.btnHelp.Text = "Help";
			this.btnHelp.Click += new System.EventHandler( this.btnHelp_Click );
			// 
			// grpDate
			// 
			this.grpDate.Controls.AddRange( new System.Windows.Forms.Control[] {
				this.rbAllDates,
				this.rbFromDate,
				this.dtpDate} );
			this.grpDate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpDate.Location = new System.Drawing.Point( 8, 150 );
			this.grpDate.Name = "grpDate";
			this.grpDate.Size = new System.Drawing.Size( 132, 100 );
			this.grpDate.TabIndex = 6;
			this.grpDate.TabStop = false;
			this.grpDate.Text = "Dates";
			// 
			// rbAllDates
			// 
			this.rbAllDates.Location = new System.Drawing.Point( 10, 18 );
			this.rbAllDates.Name = "rbAllDates";
			this.rbAllDates.Size = new System.Drawing.Size( 114, 20 );
			this.rbAllDates.TabIndex = 0;
			this.rbAllDates.Text = "All dates";
			this.rbAllDates.CheckedChanged += new System.EventHandler( this.rbAllDates_CheckedChanged );
			// 
			// rbFromDate
			// 
			this.rbFromDate.Location = new System.Drawing.Point( 10, 42 );
			this.rbFromDate.Name = "rbFromDate";
			this.rbFromDate.Size = new System.Drawing.Size( 114, 20 );
			this.rbFromDate.TabIndex = 1;
			this.rbFromDate.Text = "From date:";
			this.rbFromDate.CheckedChanged += new System.EventHandler( this.rbFromDate_CheckedChanged );
			// 
			// dtpDate
			// 
			this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpDate.Location = new System.Drawing.Point( 10, 68 );
			this.dtpDate.Name = "dtpDate";
			this.dtpDate.Size = new System.Drawing.Size( 112, 20 );
			this.dtpDate.TabIndex = 2;
			// 
			// grpDirection
			// 
			this.grpDirection.Controls.AddRange( new System.Windows.Forms.Control[] {
				this.rbForward,
				this.rbBackward} );
			this.grpDirection.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpDirection.Location = new System.Drawing.Point( 148, 150 );
			this.grpDirection.Name = "grpDirection";
			this.grpDirection.Size = new System.Drawing.Size( 94, 100 );
			this.grpDirection.TabIndex = 7;
			this.grpDirection.TabStop = false;
			this.grpDirection.Text = "Direction";
			// 
			// rbForward
			// 
			this.rbForward.Location = new System.Drawing.Point( 10, 18 );
			this.rbForward.Name = "rbForward";
			this.rbForward.Size = new System.Drawing.Size( 78, 20 );
			this.rbForward.TabIndex = 0;
			this.rbForward.Text = "Forward";
			// 
			// rbBackward
			// 
			this.rbBackward.Location = new System.Drawing.Point( 10, 42 );
			this.rbBackward.Name = "rbBackward";
			this.rbBackward.Size = new System.Drawing.Size( 78, 20 );
			this.rbBackward.TabIndex = 1;
			this.rbBackward.Text = "Backward";
			// 
			// grpScope
			// 
			this.grpScope.Controls.AddRange( new System.Windows.Forms.Control[] {
				this.rbCurrentUser,
				this.rbAllUsers} );
			this.grpScope.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpScope.Location = new System.Drawing.Point( 250, 150 );
			this.grpScope.Name = "grpScope";
			this.grpScope.Size = new System.Drawing.Size( 184, 100 );
			this.grpScope.TabIndex = 8;
			this.grpScope.TabStop = false;
			this.grpScope.Text = "Users";
			// 
			// rbCurrentUser
			// 
			this.rbCurrentUser.Location = new System.Drawing.Point( 10, 18 );
			this.rbCurrentUser.Name = "rbCurrentUser";
			this.rbCurrentUser.Size = new System.Drawing.Size( 166, 20 );
			this.rbCurrentUser.TabIndex = 0;
			this.rbCurrentUser.Text = "Current user";
			// 
			// rbAllUsers
			// 
			this.rbAllUsers.Location = new System.Drawing.Point( 10, 42 );
			this.rbAllUsers.Name = "rbAllUsers";
			this.rbAllUsers.Size = new System.Drawing.Size( 166, 20 );
			this.rbAllUsers.TabIndex = 1;
			this.rbAllUsers.Text = "All users";
			// 
			// FindReplaceForm
			// 
			this.AcceptButton = this.btnFindNext;
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size( 442, 258 );
			this.Controls.AddRange( new System.Windows.Forms.Control[] {
				this.tabControl,
				this.btnFindNext,
				this.btnReplace,
				this.btnReplaceAll,
				this.btnClose,
				this.btnHelp,
				this.grpDate,
				this.grpDirection,
				this.grpScope} );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.helpProvider.SetShowHelp( this, true );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FindReplaceForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Find and Replace";
			this.Closing += new System.ComponentModel.CancelEventHandler( this.FindReplaceForm_Closing );
			this.tabControl.ResumeLayout( false );
			this.tabFood.ResumeLayout( false );
			this.tabExercise.ResumeLayout( false );
			this.tabText.ResumeLayout( false );
			this.grpDate.ResumeLayout( false );
			this.grpDirection.ResumeLayout( false );
			this.grpScope.ResumeLayout( false );
			this.ResumeLayout( false );
		}
		#endregion

		/// <summary>
		/// Settings the designer cannot hold: the help file, the default options, and a search that
		/// starts over.
		/// </summary>
		private void InitializeCustomComponents()
		{
			// The help file is looked up next to the executable.
			helpProvider.HelpNamespace = Application.StartupPath + "\\DietOrganizerHelp.chm";
			dtpDate.Value = DateTime.Today;
			ResetSearchOptions();
			replaceCount = 0;
			relocate = true; // relocate
			UpdateButtons();
		}
	}
}
