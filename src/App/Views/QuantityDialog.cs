namespace App.Views {
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

/// <summary>
/// Asks how much of an item: the item's name, a quantity box and a label that repeats the
/// quantity as it is typed. Subclasses word that label (SetText) and may add their own controls.
/// ShowQuantity shows the dialog modally; the answer is read from DialogResult and Quantity.
/// </summary>
public class QuantityDialog : Widgets.ButtonDialog
{
 protected string quantityText;
 protected Label quantityLabel;
 protected Label unitLabel;
 protected Label nameLabel;
 protected Label promptLabel;
 protected TextBox quantityBox;

 public QuantityDialog()
 	{
  quantityText = "";
  nameLabel = new Label();
  promptLabel = new Label();
  quantityBox = new TextBox();
  unitLabel = new Label();
  quantityLabel = new Label();

  SuspendLayout();
  nameLabel.Location = new Point(12, 12);
  nameLabel.Size = new Size(270, 32);
  nameLabel.Font = new Font(Font, FontStyle.Bold);
  nameLabel.Name = "nameLabel";

  promptLabel.Location = new Point(12, 52);
  promptLabel.Size = new Size(60, 20);
  promptLabel.TextAlign = ContentAlignment.MiddleLeft;
  promptLabel.Text = "&Quantity:";
  promptLabel.Name = "promptLabel";

  quantityBox.Location = new Point(76, 52);
  quantityBox.Size = new Size(80, 20);
  quantityBox.TabIndex = 0;
  quantityBox.Name = "quantityBox";
  quantityBox.TextChanged += new EventHandler(OnQuantityChanged);

  unitLabel.Location = new Point(162, 52);
  unitLabel.Size = new Size(120, 20);
  unitLabel.TextAlign = ContentAlignment.MiddleLeft;
  unitLabel.Name = "unitLabel";

  quantityLabel.Location = new Point(12, 80);
  quantityLabel.Size = new Size(270, 20);
  quantityLabel.TextAlign = ContentAlignment.MiddleLeft;
  quantityLabel.Name = "quantityLabel";

  Controls.AddRange(new Control[] {nameLabel, promptLabel, quantityBox, unitLabel, quantityLabel});
  ClientSize = new Size(294, 150);
  HelpBtn.Visible = false;
  Text = "Quantity";
  OkClicked += new EventHandler(OnOkClicked);
  ResumeLayout(false);

  // Subclasses override SetText and may not have built their own controls yet.
  SetText(quantityText);
 	}

 /// <summary>
 /// The quantity typed, or 0 when the text is not a number.
 /// </summary>
 public float Quantity
  {
  get
   {
   float result;
   if (!float.TryParse(quantityText, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
    {
    result = 0f;
    }
   return result;
   }
  }

 /// <summary>
 /// Shows the prompt for the named item, starting from qty. previous says the quantity is the
 /// one an existing line already has, so the dialog offers to change it rather than to add.
 /// </summary>
 public DialogResult ShowQuantity(string name, float qty, bool previous)
 	{
  nameLabel.Text = name;
  quantityBox.Text = qty.ToString(CultureInfo.CurrentCulture);
  Text = previous ? "Change Quantity" : "Enter Quantity";
  okButton.Text = previous ? "Change" : "Add";
  SetText(quantityText);
  quantityBox.SelectAll();
  ActiveControl = quantityBox;
  if (Visible)
   {
   return DialogResult;
   }
  return ShowDialog(Form.ActiveForm);
 	}

 /// <summary>
 /// Repeats the quantity in the label; subclasses add the unit.
 /// </summary>
 protected virtual void SetText(string value)
 	{
  quantityLabel.Text = value;
 	}

 private void OnQuantityChanged(object sender, EventArgs e)
 	{
  quantityText = quantityBox.Text.Trim();
  SetText(quantityText);
 	}

 /// <summary>
 /// Only a positive number closes the dialog.
 /// </summary>
 private void OnOkClicked(object sender, EventArgs e)
 	{
  if (Quantity > 0f)
   {
   DialogResult = DialogResult.OK;
   }
  else
   {
   MessageBox.Show(this, "Please enter a quantity greater than zero.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
   quantityBox.Focus();
   quantityBox.SelectAll();
   }
 	}
}

}
