namespace App.Views {
using App.Model;

public partial class IngredientsView
{
 /// <summary>
 /// Follows the ingredient notices of every food; the handlers keep those of the loaded food.
 /// </summary>
 public IngredientsView()
 	{
  AppHost.IngredientLineChanged += new FoodIngredientAddedHandler(OnLineChanged);
  AppHost.IngredientLinesAdded += new FoodListAddedHandler(OnListAdded);
  AppHost.IngredientLinesRemoved += new FoodListRemovedHandler(OnListRemoved);
  AppHost.IngredientLinesMoved += new FoodListMovedHandler(OnItemMoved);
 	}

 /// <summary>
 /// The rows are the loaded food's ingredient lines.
 /// </summary>
 protected override FoodLineList GetLines()
 	{
  if (food == null)
   {
   return null;
   }
  return food.Ingredients;
 	}
}

}
