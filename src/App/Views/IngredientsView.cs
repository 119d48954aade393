/*
 * Shows the ingredient lines of one loaded Food in a FoodLine grid and keeps the grid in step with
 * AppHost's ingredient events, ignoring events for any other food. Edits made in the grid go as
 * commands to AppHost's command stack. Every change except a move raises IngredientsChanged.
 * Unsubscribe, which Dispose also runs, detaches the view from the static AppHost events.
 */
namespace App.Views {
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using App.Model;

public partial class IngredientsView : FoodUi.FoodLineGrid {
 private Callback ingredientsChanged;
 private Food food;
 private Control header;
 private Control footer;

 /// <summary>
 /// Both accessors lock on the view instance, so handlers added and removed from different threads
 /// do not lose each other's changes.
 /// </summary>
 public event Callback IngredientsChanged

  {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add{ingredientsChanged +=value;}
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove{ingredientsChanged-= value;}
  }
 protected override void Dispose(bool disposing)
 	{
  if(disposing)
   {
   Unsubscribe();

  	}

  base.Dispose(disposing);

  }

  public void Unsubscribe()
 	{

    // A new delegate with the same target and method compares equal to the one added earlier, so
    // this removes that subscription; removing one never added does nothing.
    AppHost.IngredientLineChanged -= new FoodIngredientAddedHandler(OnLineChanged);
    AppHost.IngredientLinesAdded -= new FoodListAddedHandler(OnListAdded);
    AppHost.IngredientLinesRemoved -= new FoodListRemovedHandler(OnListRemoved);
    AppHost.IngredientLinesMoved -= new FoodListMovedHandler(OnItemMoved);
  }

 protected virtual void OnIngredientsChanged()
  {
  // Copying the delegate first means a handler removed between the null check and the call cannot
  // turn the call into a null dereference.
  Callback handler = ingredientsChanged;
  if (handler != null)
   {
   handler();
   }

  }

 public Control Header
  {
  get
  	{
   return header;
  	}

  set
  	{
   header = value;
  	}
  }
 public Control Footer
  {
  get
  	{
   return footer;
  	}

  set
  	{
   footer = value;
  	}
  }

 public void OnLineChanged(Food food, FoodLine line)

 {
 if (food==this.food)
  {
  UpdateLine(line);
  OnIngredientsChanged();
 	}

 }


 public void OnListAdded(Food food, App.Commands.ItemList list)

 {
 if (food==this.food)
  {
  base.InsertList(list);
  OnIngredientsChanged();
  }
 }

 public void OnListRemoved(Food food, App.Commands.ItemList list)

 {
 if (food==this.food)
  {
  base.DeleteList(list);
  OnIngredientsChanged();
  }

 }

 public void OnItemMoved(Food food, App.Commands.ItemList list, bool up)

 {
 if (food==this.food)
  {
  base.MoveList(list, up);
  }

 }

 /// <summary>
 /// The food is assigned before the base Load, so the food filter in the handlers and the commands
 /// below already see it.
 /// </summary>
 public void Load(Food food)

 {
 this.food = food;
 Load();
 }

 /// <summary>
 /// Deletions and moves from the grid become commands run through AppHost's command stack, carrying
 /// the loaded food, and are not applied to the grid here.
 /// </summary>
 protected override void DbDelete(App.Commands.ItemList list)
  {
  AppHost.GetCommandStack().Execute(new App.Commands.RemoveIngredientLinesCommand(food, list));
  }

 protected override void DbMove(App.Commands.ItemList list, bool up)
  {
  AppHost.GetCommandStack().Execute(new App.Commands.MoveIngredientLinesCommand(food, list, up));
  }

 public override void DbUpdate(FoodLine foodLine, Meal meal, Food food, float qty, MeasurementUnit unit)
  {
  AppHost.GetCommandStack().Execute(new App.Commands.UpdateIngredientFoodLineCommand(this.food, foodLine, meal, food, qty, unit));
  }

}

}
