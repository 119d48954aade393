/*
 * A plain 300 by 300 form titled "test" whose only resource is a component container, disposed
 * along with the form when disposing is true.
 */
namespace App.Views
{
  using System.Drawing;
  using System.Windows.Forms;
  using System.ComponentModel;

public class BlankForm : Form

  {
  private System.ComponentModel.Container components = null;

  public BlankForm()
 	{
   // This call is required by the Windows Form Designer.
   this.InitializeComponent();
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
 this.Size = new System.Drawing.Size(300, 300);
 this.Text = "test";
 }


 #endregion
}
}
