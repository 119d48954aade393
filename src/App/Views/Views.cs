/*
 * Windows Forms views: an about dialog, a button that cannot take focus and carries a string
 * Value, a quantity dialog that asks for minutes, and a modeless find-and-replace form over the
 * diary. The find form keeps a cursor of currentUser, currentDate and entryIndex, where a line is
 * a food line, an exercise line or a character offset in the notes, according to the selected tab.
 * Editing a find or replace value sets relocate, so the next FindNext starts over through
 * Relocate; MoveToNextLine and MoveToNextEntry then step the cursor across lines, days and users.
 * Replace edits the match through AppHost.MainWindow and searches on, and closing only hides the
 * form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Core;
using App.Model;

namespace App.Views
{
	/// <summary>
	/// Summary description for AboutBox.
	/// </summary>
	public partial class AboutBox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button
			btnOK;
		private System.Windows.Forms.Label
			lblAppName;
		private System.Windows.Forms.Label
			lblAppVersion;
		private System.Windows.Forms.LinkLabel
			lblWebLink;
		private System.Windows.Forms.Label
			lblRegistered;
		private System.Windows.Forms.PictureBox
			pictureBox1;
		private System.Windows.Forms.Panel
			panel1;
		private System.Windows.Forms.Label
			lblDisclaimer;
		private System.Windows.Forms.Label
			lblCopyright;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container
			components = null;

		public AboutBox()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Runs after InitializeComponent, so the labels exist when the application details are
			// written into them.
			ShowAppInfo();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool
			disposing
							 )
		{
			if (
				disposing
				)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager
				resources = new
				System.Resources.ResourceManager( typeof( AboutBox ) );
			this.btnOK = new System.Windows.Forms.Button();
			this.lblAppName = new System.Windows.Forms.Label();
			this.lblAppVersion = new System.Windows.Forms.Label();
			this.lblWebLink = new System.Windows.Forms.LinkLabel();
			this.lblRegistered = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblDisclaimer = new System.Windows.Forms.Label();
			this.lblCopyright = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOK_
			// 
			this.btnOK.Anchor = ( ( System.Windows.Forms.AnchorStyles.Bottom
				| System.Windows.Forms.AnchorStyles.Right ) ) ;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point( 346, 256 );
			this.btnOK.Name = "btnOK_";
			this.btnOK.Size = new System.Drawing.Size( 80, 24 );
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			// 
			// lblAppName_
			// 
			this.lblAppName.Anchor = ( ( System.Windows.Forms.AnchorStyles.Top
				| System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ;
			this.lblAppName.Font = new System.Drawing.Font( "Arial", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )
0 ) );
			this.lblAppName.ForeColor = System.Drawing.Color.Navy;
			this.lblAppName.Location = new System.Drawing.Point( 88, 8 );
			this.lblAppName.Name = "lblAppName_";
			this.lblAppName.Size = new System.Drawing.Size( 338, 41 );
			this.lblAppName.TabIndex = 1;
			this.lblAppName.Text = "AppName";
			this.lblAppName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblAppVersion_
			// 
			this.lblAppVersion.Anchor = ( ( System.Windows.Forms.AnchorStyles.Top
				| System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ;
			this.lblAppVersion.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )
0 ) );
			this.lblAppVersion.ForeColor = System.Drawing.Color.Navy;
			this.lblAppVersion.Location = new System.Drawing.Point( 88, 54 );
			this.lblAppVersion.Name = "lblAppVersion_";
			this.lblAppVersion.Size = new System.Drawing.Size( 338, 17 );
			this.lblAppVersion.TabIndex = 2;
			this.lblAppVersion.Text = "AppVersion";
			this.lblAppVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblWebLink_
			// 
			this.lblWebLink.Anchor = ( ( System.Windows.Forms.AnchorStyles.Bottom
				| System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ;
			this.lblWebLink.Location = new System.Drawing.Point( 88, 260 );
			this.lblWebLink.Name = "lblWebLink_";
			this.lblWebLink.Size = new System.Drawing.Size( 240, 16 );
			this.lblWebLink.TabIndex = 3;
			this.lblWebLink.TabStop = true;
			this.lblWebLink.Text = "www.name.com";
			this.lblWebLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblWebLink.Click += new System.EventHandler( this.lblWebLink_Click );
			// 
			// lblRegistered_
			// 
			this.lblRegistered.Anchor = ( ( System.Windows.Forms.AnchorStyles.Top
				| System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ;
			this.lblRegistered.Font = new System.Drawing.Font( "Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )
0 ) );
			this.lblRegistered.ForeColor = System.Drawing.Color.Red;
			this.lblRegistered.Location = new System.Drawing.Point( 88, 74 );
			this.lblRegistered.Name = "lblRegistered_";
			this.lblRegistered.Size = new System.Drawing.Size( 338, 63 );
			this.lblRegistered.TabIndex = 4;
			this.lblRegistered.Text = "registration state";
			this.lblRegistered.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Image = ( ( System.Drawing.Image )
((resources.GetObject( "pictureBox1.Image" ))) );
			this.pictureBox1.Location = new System.Drawing.Point( 16, 14 );
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size( 32, 32 );
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Anchor = ( ( System.Windows.Forms.AnchorStyles.Top
				| System.Windows.Forms.AnchorStyles.Bottom )
				| System.Windows.Forms.AnchorStyles.Left ) ;
			this.panel1.BackColor = System.Drawing.Color.Navy;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.AddRange( new System.Windows.Forms.Control[] {
																				this.pictureBox1} );
			this.panel1.Location = new System.Drawing.Point( 8, 8 );
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size( 64, 272 );
			this.panel1.TabIndex = 5;
			// 
			// lblDisclaimer_
			// 
			this.lblDisclaimer.Anchor = ( ( ( System.Windows.Forms.AnchorStyles.Top
				| System.Windows.Forms.AnchorStyles.Bottom )
				| System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ;
			this.lblDisclaimer.Font = new System.Drawing.Font( "Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )
0 ) );
			this.lblDisclaimer.ForeColor = System.Drawing.Color.Navy;
			this.lblDisclaimer.Location = new System.Drawing.Point( 88, 142 );
			this.lblDisclaimer.Name = "lblDisclaimer_";
			this.lblDisclaimer.Size = new System.Drawing.Size( 338, 80 );
			this.lblDisclaimer.TabIndex = 6;
			this.lblDisclaimer.Text = "Disclaimer";
			this.lblDisclaimer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblCopyright_
			// 
			this.lblCopyright.Anchor = ( ( System.Windows.Forms.AnchorStyles.Bottom
				| System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ;
			this.lblCopyright.Font = new System.Drawing.Font( "Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )
0 ) );
			this.lblCopyright.ForeColor = System.Drawing.Color.Navy;
			this.lblCopyright.Location = new System.Drawing.Point( 88, 232 );
			this.lblCopyright.Name = "lblCopyright_";
			this.lblCopyright.Size = new System.Drawing.Size( 338, 16 );
			this.lblCopyright.TabIndex = 7;
			this.lblCopyright.Text = "Copyright © ";
			this.lblCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// AboutBox
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size( 434, 287 );
			this.Controls.AddRange( new System.Windows.Forms.Control[] {
																		 this.lblCopyright,
																		 this.lblDisclaimer,
																		 this.panel1,
																		 this.lblRegistered,
																		 this.lblWebLink,
																		 this.lblAppVersion,
																		 this.lblAppName,
																		 this.btnOK} );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.panel1.ResumeLayout( false );
			this.ResumeLayout( false );
		}
		#endregion

		/// <summary>
		/// Process.Start hands AppHost.WebsiteUrl to the shell, which opens it with its default
		/// handler.
		/// </summary>
		private void lblWebLink_Click( object sender, System.EventArgs e )
		{
			System.Diagnostics.Process.Start( AppHost.WebsiteUrl );
		}
	}

	public class FocuslessButton : System.Windows.Forms.Button
	{
		private string
			valueText;

		public FocuslessButton()
		{
			// With Selectable off, clicking the button does not move focus to it, so the control
			// that had focus keeps it.
			SetStyle( System.Windows.Forms.ControlStyles.Selectable, false );
		}

		/// <summary>
		/// A string the button only carries; setting it does not change what the button shows.
		/// </summary>
		public string Value
		{
			get
			{
				return valueText;
			}
			set
			{
				valueText = value;
			}
		}
	}

	public partial class VersionedForm : QuantityDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer
			components = null;

		public VersionedForm()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool
			disposing
							 )
		{
			if (
				disposing
				&& components != null
				)
			{
				components.Dispose();
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// The unit label shows the value followed by the minute unit's name, so "30" becomes "30 "
		/// plus that name.
		/// </summary>
		protected override void SetText( string
			value
								   )
		{
			unitLabel.Text = value + " " + MeasurementUnit.Minute.Name;
		}

		/// <summary>
		/// The quantity asked is the minutes of an exercise line.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.SuspendLayout();
			this.promptLabel.Text = "&Minutes:";
			this.quantityLabel.Visible = false;
			this.Name = "VersionedForm";
			this.Text = "Minutes";
			this.ResumeLayout(false);
		}
	}

	public partial class FindReplaceForm : System.Windows.Forms.Form
	{
		private Button btnClose;
		private TabControl tabControl;
		private TabPage tabFood;
		private TabPage tabExercise;
		private TabPage tabText;
		private FoodUi.FoodPicker findFood;
		private FoodUi.FoodPicker replaceFood;
		private Label lblFindFood;
		private Label lblReplaceFood;
		private Button btnFindNext;
		private Button btnReplace;
		private Button btnReplaceAll;
		private GroupBox grpDate;
		private DateTimePicker dtpDate;
		private RadioButton rbFromDate;
		private GroupBox grpDirection;
		private RadioButton rbForward;
		private RadioButton rbBackward;
		private Button btnHelp;
		private GroupBox grpScope;
		private RadioButton rbAllDates;
		private RadioButton rbCurrentUser;
		private RadioButton rbAllUsers;
		private System.ComponentModel.Container
			components;
		private UserProfile currentUser; // current user
		private DateTime currentDate; // current date
		/// <summary>
		/// On the food and exercise tabs this indexes FoodLines or ExerciseLog of the current day;
		/// on the text tab it is a character offset into Notes.
		/// </summary>
		private int entryIndex; // entry index
		/// <summary>
		/// True when the next FindNext must discard the cursor and start again from Relocate; set
		/// when a find or replace value changes and when a search reaches the end.
		/// </summary>
		private bool relocate; // relocate
		private Label lblFindExercise;
		private Label lblReplaceExercise;
		private App.Views2.ExercisePicker findExercise;
		private App.Views2.ExercisePicker replaceExercise;
		private Label lblFindText;
		private Label lblReplaceText;
		private TextBox txtFind;
		private TextBox txtReplace;
		private CheckBox chkMatchCase;
		private HelpProvider helpProvider;
		/// <summary>
		/// Counted by ReplaceCurrent for each replacement made; btnReplaceAll_Click resets and
		/// reports it.
		/// </summary>
		private int replaceCount;

		public FindReplaceForm()
		{
			components = null;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			InitializeCustomComponents();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool
			disposing
							 )
		{
			if (
				disposing
				)
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public Food SelectedFood

		{

			get
			{
				return findFood.SelectedFood;
			}
			set
			{
				findFood.SelectedFood = value;
			}
		}

		public Food SelectedReplacementFood

		{

			get
			{
				return replaceFood.SelectedFood;
			}
			set
			{
				replaceFood.SelectedFood = value;
			}
		}

		public Exercise SelectedExercise

		{

			get
			{
				return findExercise.SelectedExercise;
			}
			set
			{
				findExercise.SelectedExercise = value;
			}
		}

		public Exercise SelectedReplacementExercise

		{

			get
			{
				return replaceExercise.SelectedExercise;
			}
			set
			{
				replaceExercise.SelectedExercise = value;
			}
		}

		public string FindText

		{

			get
			{
				return txtFind.Text;
			}
			set
			{
				txtFind.Text = value;
			}
		}

		public string ReplaceText

		{

			get
			{
				return txtReplace.Text;
			}
			set
			{
				txtReplace.Text = value;
			}
		}

		public void ResetSearchOptions()
		{
			rbAllDates.Checked = true;
			rbForward.Checked = true; // forward
			rbCurrentUser.Checked = true;
			chkMatchCase.Checked = false; // case insensitive
		}

		private void tabControl_SelectedIndexChanged( object sender, EventArgs e )
		{
			UpdateButtons();
			FocusSearchField();
		}

		/// <summary>
		/// Replace and Replace All need both a find and a replacement value; on the text tab an
		/// empty replacement text keeps them disabled.
		/// </summary>
		private void UpdateButtons()
		{
			if ( tabControl.SelectedTab == tabFood )
			{
				btnFindNext.Enabled =
					findFood.SelectedFood != Food.Empty; // Find next

				btnReplace.Enabled =
					findFood.SelectedFood != Food.Empty
					&& replaceFood.SelectedFood != Food.Empty; // replace

				btnReplaceAll.Enabled = btnReplace.Enabled; // replace all
			}
			else if ( tabControl.SelectedTab == tabExercise )
			{
				btnFindNext.Enabled =
					findExercise.SelectedExercise != Exercise.Empty; // Find next

				btnReplace.Enabled =
					findExercise.SelectedExercise != Exercise.Empty
					&& replaceExercise.SelectedExercise != Exercise.Empty; // replace

				btnReplaceAll.Enabled = btnReplace.Enabled; // replace all
			}
			else
			{
				btnFindNext.Enabled =
					txtFind.Text != ""; // Find next

				btnReplace.Enabled =
					btnFindNext.Enabled
					&& txtReplace.Text != ""; // replace

				btnReplaceAll.Enabled = btnReplace.Enabled; // replace all
			}
		}

		/// <summary>
		/// Each change to a find or replace value invalidates the cursor, so the next search
		/// restarts from the beginning of the scope.
		/// </summary>
		private void findFood_Changed( object sender, EventArgs e )
		{
			UpdateButtons();
			relocate = true; // relocate
		}

		private void replaceFood_Changed( object sender, EventArgs e )
		{
			UpdateButtons();
			relocate = true; // relocate
		}

		private void findExercise_Changed( object sender, EventArgs e )
		{
			UpdateButtons();
			relocate = true; // relocate
		}

		private void replaceExercise_Changed( object sender, EventArgs e )
		{
			UpdateButtons();
			relocate = true; // relocate
		}

		private void txtFind_TextChanged( object sender, EventArgs e )
		{
			UpdateButtons();
			relocate = true; // relocate
		}

		private void txtReplace_TextChanged( object sender, EventArgs e )
		{
			UpdateButtons();
			relocate = true; // relocate
		}

		/// <summary>
		/// tab is a tab index; FocusSearchField focuses findFood for 0, findExercise for 1 and
		/// txtFind for 2.
		/// </summary>
		public void ShowTab( int
			tab
					  )
		{
			tabControl.SelectedIndex = tab;

			Show();
			FocusSearchField();
		}

		private void FocusSearchField()
		{
			switch ( tabControl.SelectedIndex )
			{
			case 0:
				findFood.Focus();
				break;
			case 1:
				findExercise.Focus();
				break;
			case 2:
				txtFind.Focus();
				break;
			}
		}

		private void btnClose_Click( object sender, EventArgs e )
		{
			Owner.Activate();
			Hide();
		}

		/// <summary>
		/// Steps day by day through currentUser's entries, skipping days with no lines on the
		/// active tab. Running off either end calls Relocate to move to the next user in that
		/// direction, and returns false when none is left. The cursor lands on the first line of
		/// the day found when inc is 1, otherwise on its last line.
		/// </summary>
		private bool MoveToNextEntry( int
			inc
						   )
		{
			Document
				database = AppHost.CurrentDocument;
			DayEntry
				entry = null;
			int
				index = currentUser.Entries.IndexOfDate( currentDate );
			do
			{
				index += inc;
				if ( index < 0 || index >= currentUser.Entries.Count )
				{
					if ( !Relocate( inc ) )
						return false;
					// Relocate has already chosen a day with lines, so the loop ends on it.
					index = currentUser.Entries.IndexOfDate( currentDate );
				}
				entry = currentUser.Entries.GetAt( index );
			}
			while ( GetLineCount( entry ) == 0 );

			currentDate = entry.Date;
			if ( inc == 1 )
			{ // forward
				entryIndex = 0;
			}
			else
			{ // backward
				entryIndex = GetLineCount( entry ) - 1;
			}

			return true;
		}

		/// <summary>
		/// Moves entryIndex by inc within the current day; stepping below 0 or to the line count
		/// hands over to MoveToNextEntry.
		/// </summary>
		private bool MoveToNextLine( int
			inc
					   )
		{
			Document
				database = AppHost.CurrentDocument;
			DayEntry
				entry = currentUser.Entries[currentDate];
			entryIndex += inc;
			if ( entryIndex < 0 || entryIndex >= GetLineCount( entry ) )
			{
				return MoveToNextEntry( inc );
			}

			return true;
		}

		/// <summary>
		/// Places the search on the first line (forward) or the last line (backward) of the next
		/// day with lines on the active tab. With no current user it starts at the user in scope,
		/// from the picker date or from 01/01/0001; otherwise it steps on to the next user. Returns
		/// false, and leaves no current user, when no user is left.
		/// </summary>
		private bool Relocate( int
			inc
						)
		{
			Document
				database = AppHost.CurrentDocument;
			UserList
				users = database.GetUsers();
			int
				userIndex;
			if ( currentUser == null )
			{ // start of a search
				if ( rbCurrentUser.Checked )
				{
					userIndex = users.IndexOf( database.GetCurrentUser() );
				}
				else if ( inc == 1 )
				{ // forward - first user
					userIndex = 0;
				}
				else
				{ // backward - last user
					userIndex = users.Count - 1;
				}
			}
			else
			{ // next user
				// Continues from the user next to the one just searched, in the search direction.
				userIndex = users.IndexOf( currentUser ) + inc;
			}

			for ( ; userIndex >= 0 && userIndex < users.Count; userIndex += inc )
			{
				UserProfile
					user = users[userIndex];
				// Forward starts at the user's first entry, backward at the last.
				int
					index = ( inc == 1 ) ? 0 : user.Entries.Count - 1;
				for ( ; index >= 0 && index < user.Entries.Count; index += inc )
				{
					DayEntry
						entry = user.Entries.GetAt( index );
					// Days before the picker date (forward) or after it (backward) are passed over.
					if ( rbFromDate.Checked && inc * CommonHelpers.CompareDates( entry.Date, dtpDate.Value ) < 0 )
					{
						continue;
					}
					int
						count = GetLineCount( entry );
					if ( count > 0 )
					{
						currentUser = user;
						currentDate = entry.Date;
						entryIndex = ( inc == 1 ) ? 0 : count - 1;
						return true;
					}
				}
			}
			// Clearing currentUser ends FindNext's loop and makes the next Relocate start a new
			// search.
			currentUser = null;
			return false;
		}

		private void rbFromDate_CheckedChanged( object sender, EventArgs e )
		{ // not this date...
			dtpDate.Enabled = true;
		}

		private void rbAllDates_CheckedChanged( object sender, EventArgs e )
		{
			dtpDate.Enabled = false;
		}

		private void btnFindNext_Click( object sender, EventArgs e )
		{
			FindNext( true );
		}

		private bool FindNext( bool
			showEndOfDataMessage
						   )
		{ // find next
			int
				inc = 1;
			if ( rbBackward.Checked )
			{ // backward
				inc = -1;
			}

			return FindNext( showEndOfDataMessage, inc );
		}

		/// <summary>
		/// When relocate is set, Relocate rebuilds the cursor, which is then moved one line against
		/// the search direction so the first MoveToNextLine returns to the line Relocate chose and
		/// tests it: forward, 0 becomes -1 and the step makes it 0 again. If Relocate finds
		/// nothing, currentUser is null and the loop does not run.
		/// </summary>
		public bool FindNext( bool
			showEndOfDataMessage, int
			inc
					  )
		{ // find next
			if ( relocate )
			{ // relocate
				currentUser = null; // to user specified date from 01/01/0001...
				Relocate( inc );
				if ( inc == 1 )
				{ // forward - previous should be examined again
					entryIndex--;
				}
				else
				{ // backward
					entryIndex++;
				}
			}
			relocate = false;

			bool
				found = false;
			while ( currentUser != null && MoveToNextLine( inc ) )
			{
				bool
					inScope = true;

				// MoveToNextLine does not filter by date, so each line is checked against the
				// picker date here: forward, days before it are out of scope; backward, days after
				// it.
				if ( rbFromDate.Checked )
				{
					if ( inc == 1 && CommonHelpers.CompareDates( currentDate, dtpDate.Value ) < 0 )
					{ // forward - if really earlier
						inScope = false;
					}
					else if ( inc == -1 && CommonHelpers.CompareDates( currentDate, dtpDate.Value ) > 0 )
					{ // backward - if really greater
						inScope = false;
					}
				}
				// With current-user scope, lines of other users are skipped, though the cursor
				// still passes through them.
				if ( rbCurrentUser.Checked // if current user only
					&& currentUser != AppHost.CurrentDocument.GetCurrentUser() )
				{
					inScope = false;
				}
				if ( inScope )
				{ // datum found
					if ( IsMatch() )
					{ // line match found
						found = true;
						break;
					}
				}
			}
			if ( found )
			{ // line match found
				SelectCurrent();
			}
			else
			{ // end
				if ( showEndOfDataMessage )
				{
					MessageBox.Show( AppHost.MainWindow, "End of Data.", "DietOrganizer" );
				}
				// After reaching the end, the next search starts over from the beginning of the
				// scope.
				relocate = true; // relocate
				return false;
			}
			return true;
		} // find next

		private void btnReplace_Click( object sender, EventArgs e )
		{
			Replace( true );
		}

		/// <summary>
		/// Replaces the line under the cursor only when the cursor points at a valid line, then
		/// searches on; it returns FindNext's result, and false ends Replace All's loop.
		/// </summary>
		private bool Replace( bool
			showEndOfDataMessage
						   )
		{ // replace
			if ( currentUser != null )
			{
				DayEntry
					entry = currentUser.Entries[currentDate];
				if ( entryIndex >= 0 && entryIndex < GetLineCount( entry ) )
				{ // if valid found
					ReplaceCurrent( entry );
				}
			}
			return FindNext( showEndOfDataMessage );
		}

		/// <summary>
		/// On the text tab every character offset counts as a line, so the search tests each
		/// position of Notes in turn.
		/// </summary>
		private int GetLineCount( DayEntry entry
			)
		{
			int
				count;
			if ( tabControl.SelectedTab == tabFood )
			{ // if food meal
				count = entry.FoodLines.Count;
			}
			else if ( tabControl.SelectedTab == tabExercise )
			{ // if exercise category
				count = entry.ExerciseLog.Count;
			}
			else if ( tabControl.SelectedTab == tabText )
			{ // if text entry
				count = entry.Notes.Length;
			}
			else
			{
				count = 0;
			}
			return count;
		}

		/// <summary>
		/// The text tab compares the find text with the same number of characters at entryIndex,
		/// cut short at the end of Notes. Example: Notes "Hello", entryIndex 3, find "lox": the
		/// slice is "lo", shorter than the find text, so no match. Without Match case both sides
		/// are compared upper-cased.
		/// </summary>
		private bool IsMatch()
		{
			DayEntry
				entry = currentUser.Entries[currentDate];

			bool
				matched;
			if ( tabControl.SelectedTab == tabFood )
			{ // if food dairy
				FoodLine
					foodLine = entry.FoodLines[entryIndex];
				matched = ( foodLine.Food == findFood.SelectedFood );
			}
			else if ( tabControl.SelectedTab == tabExercise )
			{ // if exercise category
				ExerciseLine
					exerciseLine = entry.ExerciseLog[entryIndex];
				matched = ( exerciseLine.Exercise == findExercise.SelectedExercise );
			}
			else if ( tabControl.SelectedTab == tabText )
			{ // if text entry
				string
					text = entry.Notes.Substring( entryIndex, Math.Min( entry.Notes.Length - entryIndex, txtFind.Text.Length ) );
				matched = ( !chkMatchCase.Checked && text.ToUpper() == txtFind.Text.ToUpper()
					|| chkMatchCase.Checked && text == txtFind.Text );
			}
			else
			{
				matched = false;
			}
			return matched;
		}

		/// <summary>
		/// Each branch checks the match again before replacing, so a line that no longer matches is
		/// left alone and not counted. The main window performs the edit for the cursor's user and
		/// entry.
		/// </summary>
		private void ReplaceCurrent( DayEntry entry
			)
		{
			if ( tabControl.SelectedTab == tabFood )
			{ // if food dairy
				FoodLine
					foodLine = entry.FoodLines[entryIndex];
				if ( foodLine.Food == findFood.SelectedFood )
				{ // take care of foodline's user and date; undo...
					AppHost.MainWindow.ReplaceFood( currentUser, entry, foodLine, replaceFood.SelectedFood );
					replaceCount++;
				}
			}
			else if ( tabControl.SelectedTab == tabExercise )
			{ // if exercise category
				ExerciseLine
					exerciseLine = entry.ExerciseLog[entryIndex];
				if ( exerciseLine.Exercise == findExercise.SelectedExercise )
				{ // take care of foodline's user and date; undo...
					AppHost.MainWindow.ReplaceExercise( currentUser, entry, exerciseLine, replaceExercise.SelectedExercise );
					replaceCount++;
				}
			}
			else if ( tabControl.SelectedTab == tabText )
			{ // if text entry
				string
					text = entry.Notes.Substring( entryIndex, Math.Min( entry.Notes.Length - entryIndex, txtFind.Text.Length ) );
				if ( !chkMatchCase.Checked && text.ToUpper() == txtFind.Text.ToUpper()
					|| chkMatchCase.Checked && text == txtFind.Text )
				{ // if match
					AppHost.MainWindow.ReplaceText( currentUser, entry, entryIndex, txtFind.Text.Length, txtReplace.Text );
					replaceCount++;
					// Forward, skips past the inserted text; MoveToNextLine adds the last 1. Example:
					// "hello" replaced by "helloWorld" at 0 puts entryIndex at 9, and the next
					// test starts at 10, so the new text is not matched again. Backward, the next
					// test starts before the inserted text, so entryIndex stays.
					if ( !rbBackward.Checked )
					{ // forward
						entryIndex += txtReplace.Text.Length - 1; // to avoid endless cycle (when helloWorld --> hello -> helloWorldWorld)
					}
				}
			}
		}

		/// <summary>
		/// On the text tab the selection starts at entryIndex and spans the length of the find
		/// text.
		/// </summary>
		private void SelectCurrent()
		{
			if ( tabControl.SelectedTab == tabFood )
			{ // if food dairy
				AppHost.MainWindow.SelectFoodLine( currentUser, currentDate, entryIndex );
			}
			else if ( tabControl.SelectedTab == tabExercise )
			{ // if exercise category
				AppHost.MainWindow.SelectExerciseLine( currentUser, currentDate, entryIndex );
			}
			else if ( tabControl.SelectedTab == tabText )
			{ // if text entry
				AppHost.MainWindow.SelectText( currentUser, currentDate, entryIndex, txtFind.Text.Length );
			} // text entry
		}

		/// <summary>
		/// Setting relocate makes the search start from the beginning of the scope; each Replace
		/// call replaces the current match and finds the next, until FindNext returns false. The
		/// end-of-data message is suppressed, so only the count is shown. Example: with no cursor
		/// and three matching lines, the first call only finds, the next three replace, and the
		/// last of them returns false, showing "Replaced 3 entries."
		/// </summary>
		private void btnReplaceAll_Click( object sender, EventArgs e )
		{
			relocate = true; // relocate
			replaceCount = 0;
			while ( Replace( false ) )
			{ /* do nothing */
			}
			MessageBox.Show( this, "Replaced " + replaceCount + " entries.", "DietOrganizer" );
		} // replace all

		/// <summary>
		/// Cancelling the close and hiding instead keeps the form and its search state for the next
		/// ShowTab.
		/// </summary>
		private void FindReplaceForm_Closing( object sender, CancelEventArgs e
						  )
		{ // FormClosing
			Hide();
			e.Cancel = true;
		}

		/// <summary>
		/// Opens help with the namespace, navigator and keyword that helpProvider holds for this
		/// form.
		/// </summary>
		private void btnHelp_Click( object sender, EventArgs e )
		{
			Help.ShowHelp( this, helpProvider.HelpNamespace, helpProvider.GetHelpNavigator( this
				), helpProvider.GetHelpKeyword( this ) );
		}
	}
}
