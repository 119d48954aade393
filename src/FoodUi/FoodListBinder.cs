/*
 * Keeps a FoodLineGrid in step with the model for one user and one day entry. The constructor
 * subscribes to AppHost's line and list events, StateChanged and Cleared, and registers the grid's
 * lineActions and listActions as views. Unsubscribe undoes each of these. Each line and list
 * handler acts only when the event's user and entry match currentUser and currentEntry, so edits
 * to other days leave the grid as it is.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FoodUi
{
	public
	partial class FoodListBinder: FoodLineGrid
	{
		/// <summary>
		/// This field and currentEntry decide which events reach the grid; each handler compares
		/// both with ==.
		/// </summary>
		App.Model.UserProfile currentUser;
		App.Model.DayEntry currentEntry;
		
		
		public
		FoodListBinder()
		{
			Font = App.Model.AppHost.Config.GetFont(App.Model.Setting.DisplayFont);
			App.Model.AppHost.FoodLineChanged += new App.Model.FoodLineAddedHandler(OnLineChanged);
			App.Model.AppHost.FoodLinesAdded += new App.Model.EntryListAddedHandler(OnListAdded);
			// FoodLinesRemoved is raised when lines are removed; OnListRemoved removes them.
			App.Model.AppHost.FoodLinesRemoved += new App.Model.EntryListRemovedHandler(OnListRemoved);
			App.Model.AppHost.FoodLinesMoved += new App.Model.EntryListMovedHandler(OnListMoved);
			App.Model.AppHost.StateChanged += new App.Model.StateChangedHandler(OnStateChanged);
			
			App.Model.AppHost.Views.Add(lineActions);
			App.Model.AppHost.Views.Add(listActions);
			App.Model.AppHost.Cleared += new App.Model.RefreshHandler(OnCleared);
		}
		
		/// <summary>
		/// Detaches the model events, the action handler registrations and the Cleared handler
		/// added in the constructor.
		/// </summary>
		public
		void Unsubscribe()
		{
			// Removing a newly made delegate works because C# delegates are equal when their
			// target and method match, so this detaches the handler added in the constructor.
			App.Model.AppHost.FoodLineChanged -= new App.Model.FoodLineAddedHandler(OnLineChanged);
			App.Model.AppHost.FoodLinesAdded -= new App.Model.EntryListAddedHandler(OnListAdded);
			App.Model.AppHost.FoodLinesRemoved -= new App.Model.EntryListRemovedHandler(OnListRemoved);
			App.Model.AppHost.FoodLinesMoved -= new App.Model.EntryListMovedHandler(OnListMoved);
			App.Model.AppHost.StateChanged -= new App.Model.StateChangedHandler(OnStateChanged);
			App.Model.AppHost.Views.Remove(lineActions);
			App.Model.AppHost.Views.Remove(listActions);
			App.Model.AppHost.Cleared -= new App.Model.RefreshHandler(OnCleared);
		}
		
		
		public
		void OnLineChanged(App.Model.UserProfile user, App.Model.DayEntry entry, App.Model.FoodLine line)
		{
			if (user == currentUser && entry == currentEntry)
				UpdateLine(line);
		}
			
		public
		void OnListAdded(App.Model.UserProfile user, App.Model.DayEntry entry, App.Commands.ItemList list)
		{
			if (user == currentUser && entry == currentEntry)
				InsertList(list);
		}
		
		public
		void OnListRemoved(App.Model.UserProfile user, App.Model.DayEntry entry, App.Commands.ItemList list)
		{
			if (user == currentUser && entry == currentEntry)
				DeleteList(list);
		}
		
		public
		void OnListMoved(App.Model.UserProfile user, App.Model.DayEntry entry, App.Commands.ItemList list, bool up)
		{
			if (user == currentUser && entry == currentEntry)
				MoveList(list, up);
		}
		
		void OnCleared()
		{
			// The grid is reloaded, then DisplayFont is read again so the current font setting
			// applies, then the control is repainted.
			Load();
			Font = App.Model.AppHost.Config.GetFont(App.Model.Setting.DisplayFont);
			Invalidate();
		}
	}
}
