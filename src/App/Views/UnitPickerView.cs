/*
 * A quantity dialog with a list of the units a food offers. ShowUnits fills the list and picks a
 * unit, SelectedUnit reads the choice back, and the quantity label shows the quantity followed by
 * the selected unit's name.
 */
namespace App.Views {
using System;
using System.Collections;
using System.Windows.Forms;
using App.Model;


public partial class UnitPickerView : QuantityDialog

{

 private System.ComponentModel.Container components;
 private System.Windows.Forms.ListBox unitListBox;
 private ArrayList units;


 public UnitPickerView()
 	{
  components = null;
  InitializeComponent();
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


 public void ShowUnits(Food food, float qty, MeasurementUnit unit, bool previous)

 {
 units = food.GetUnits();

 MeasurementUnit metricUnit = (MeasurementUnit)MeasurementUnit.Registry.FindByName(AppHost.Config.GetString(Setting.MetricUnitName));
 MeasurementUnit englishUnit = (MeasurementUnit)MeasurementUnit.Registry.FindByName(AppHost.Config.GetString(Setting.EnglishUnitName));

 // With no unit given, the configured metric unit wins, then the configured English unit, then the
 // food's first unit. With no units at all, unit stays null and the loop below adds nothing.
 if (unit == null && units.Count > 0)
  {
  unit = (MeasurementUnit)units[0];

  if (units.Contains(metricUnit))
  	 {
    unit = metricUnit;
   	}
  else
  	{ if (units.Contains(englishUnit))
   	{
   	unit = englishUnit;
   	}
   	}
  }

 bool unitFound = false;

 unitListBox.Items.Clear();
 foreach(MeasurementUnit i in units)
  {
  int index = unitListBox.Items.Add(i.Name);
  // Units are matched by Id, so a unit object that is not itself in the list still selects its
  // equal entry; if none matches, the first entry is selected.
  if (i.Id == unit.Id)
  	{
   unitListBox.SetSelected(index, true);
   unitFound = true;
  	}
  }

 if (!unitFound&&unitListBox.Items.Count>0)
  {
  unitListBox.SetSelected(0, true);
  }
 this.ShowQuantity(food.Name, qty, previous);
 }


 public MeasurementUnit SelectedUnit
  {
  get
   {
   // Items are added in the same order as units, so the list box index also indexes units; an item
   // must be selected.
   return (MeasurementUnit)units[unitListBox.SelectedIndex];
   }
  }

 private void UnitList_SelectedIndexChanged(System.Object sender, System.EventArgs e)

 {
 SetText(quantityText);
 }

 private void UnitList_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)

 {
 // Typing a character jumps to the first unit whose name begins with it, and Handled stops the
 // list box's own key handling.
 int found = unitListBox.FindString(e.KeyChar.ToString());
 if (found != ListBox.NoMatches)
  {
  unitListBox.SelectedIndex = found;
  e.Handled = true;
  }
 }

 protected override void SetText(string value)
  {
  if (unitListBox != null)
   {
   quantityLabel.Text = value + " " + unitListBox.SelectedItem;
   }
  }
}

}
