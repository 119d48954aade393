namespace App.Views {
using System.Drawing;
using System.Windows.Forms;

public partial class UnitPickerView
{
 /// <summary>
 /// The unit list sits to the right of the quantity box; the dialog is widened for it.
 /// </summary>
 private void InitializeComponent()
 	{
  this.unitListBox = new System.Windows.Forms.ListBox();
  this.SuspendLayout();

  this.unitListBox.Location = new Point(300, 30);
  this.unitListBox.Size = new Size(124, 77);
  this.unitListBox.IntegralHeight = false;
  this.unitListBox.TabIndex = 1;
  this.unitListBox.Name = "unitListBox";
  this.unitListBox.SelectedIndexChanged += new System.EventHandler(this.UnitList_SelectedIndexChanged);
  this.unitListBox.KeyPress += new KeyPressEventHandler(this.UnitList_KeyPress);

  this.unitLabel.Text = "&Unit:";
  this.unitLabel.Location = new Point(300, 10);
  this.unitLabel.Size = new Size(124, 18);
  this.Controls.Add(this.unitListBox);
  this.ClientSize = new Size(436, 150);
  this.Name = "UnitPickerView";
  this.ResumeLayout(false);
 	}
}

}
