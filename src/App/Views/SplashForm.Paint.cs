/*
 * Paints the program name centred in the splash picture in 24-point bold Arial, then the version
 * line in the form's font, both navy.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using App.Model;

namespace App.Views {
public partial class SplashForm
{
 // Writes the program's name and version over the splash picture.

 private void PictureBox_Paint(object sender, PaintEventArgs e)
 {
 Rectangle rect = pictureBox.ClientRectangle;
 using (Font font = new Font("Arial", 24F, FontStyle.Bold))
 using (StringFormat f = new StringFormat())
  {
  f.Alignment = StringAlignment.Center;
  f.LineAlignment = StringAlignment.Center;
  e.Graphics.DrawString(AppHost.AppName, font, Brushes.Navy, rect, f);
  // The version line sits at the bottom edge; shrinking the rectangle by 12 pixels top and bottom
  // lifts it 12 pixels clear.
  f.LineAlignment = StringAlignment.Far;
  rect.Inflate(0, -12);
  e.Graphics.DrawString("Version " + AppHost.AppVersion, this.Font, Brushes.Navy, rect, f);
  }
 }
}
}
