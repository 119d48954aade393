/*
 * A borderless splash screen that shows a picture and hides only once its timer has fired and
 * CloseSplash has been called, in either order. Load sets the timer to 2 seconds for a registered
 * product and 5 seconds otherwise, and the timer stops after its first tick.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using App.Model;

namespace App.Views {
public partial class SplashForm : Form

{
 private System.Windows.Forms.Timer timer;
 private System.ComponentModel.IContainer components;
 private bool closeRequested;
 private System.Windows.Forms.PictureBox pictureBox;
 private bool timerElapsed;

 public SplashForm()
 	{
  this.InitializeComponent();
  InitializeFlags();
 }


 protected override void Dispose( bool disposing )
 {
 if( disposing )
  {
   if(components != null)
   {
  		components.Dispose();
   }
  }
 base.Dispose( disposing );
 }

	#region Windows Form Designer generated code
 private void InitializeComponent()
 {
 this.components = new System.ComponentModel.Container();
 System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SplashForm));
 this.timer = new System.Windows.Forms.Timer(this.components);
 this.pictureBox = new System.Windows.Forms.PictureBox();
 this.SuspendLayout();
 //
 // timer1
 //
 this.timer.Interval = 5000;
 this.timer.Tick += new System.EventHandler(this.Timer_Tick);
 //
 // pictureBox1
 //
 this.pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
 this.pictureBox.Image = ((System.Drawing.Bitmap)(resources.GetObject("pictureBox1.Image")));
 this.pictureBox.Name = "pictureBox1";
 this.pictureBox.Size = new System.Drawing.Size(400, 230);
 this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
 this.pictureBox.TabIndex = 0;
 this.pictureBox.TabStop = false;
 this.pictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.PictureBox_Paint);
 //
 // SplashScreen
 //
 this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
 this.BackColor = System.Drawing.Color.White;
 this.ClientSize = new System.Drawing.Size(400, 230);
 this.Controls.AddRange(new System.Windows.Forms.Control[] {
  this.pictureBox});
 this.Cursor = System.Windows.Forms.Cursors.AppStarting;
 this.ForeColor = System.Drawing.Color.Black;
 this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
 this.MaximizeBox = false;
 this.MinimizeBox = false;
 this.Name = "SplashScreen";
 this.ShowInTaskbar = false;
 this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
 this.Load += new System.EventHandler(this.SplashForm_Load);
 this.ResumeLayout(false);

 }
	#endregion

 private void InitializeFlags()

 {
 // Set our intial flags.
 closeRequested = false;

 }

 // SplashScreen Load event.

 private void SplashForm_Load(System.Object sender, System.EventArgs e)

 {
 // Start a timer.
 // When this timer fires, remove the
 // splash screen form.
 if (ProductLicense.Instance.IsRegistered)
  {
  timer.Interval = 2000;
  }
 else
  {
  timer.Interval = 5000;
  }
 timer.Start();
 }

 // SplashScreen timer event.

 private void Timer_Tick(System.Object sender, System.EventArgs e)

 {
 // If CloseSplash came first, the form hides now; otherwise timerElapsed lets the later
 // CloseSplash hide it.
 if (closeRequested)

  {
  this.Hide();
  }
 timerElapsed = true;
 timer.Stop();
 }

 // Call this method to tell our SplashScreen that it should
 // hide itself during next timer event.

 public void CloseSplash()

 {
 if (timerElapsed)
  this.Hide();
 closeRequested = true;
 }
}
}
