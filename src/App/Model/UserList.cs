/*
 * Keeps user profiles in a SortedList keyed by the trimmed, upper-cased name. Lookups therefore
 * ignore case and surrounding spaces, and enumeration and indexing follow key order.
 */
using System;
using System.Collections;

namespace App.Model
{
	public class UserList : IEnumerable
	{
		private SortedList users;

		public UserList()
		{
			users = new SortedList();
		}

		public int Count
		{
			get {return users.Count;}
		}

		public void Clear()
		{
			users.Clear();
		}

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return users.Values.GetEnumerator();
		}

		#endregion

		public UserProfile this[int index]
		{
			get
			{
				return (UserProfile)users.GetByIndex(index);
			}
		}

		public int IndexOf(UserProfile user)
		{
			return users.IndexOfValue(user);
		}

		public UserProfile FindByName(string name)
		{
			return (UserProfile)users[name.Trim().ToUpper()];
		}

		/// <summary>
		/// The key is taken from the name at this moment, so a profile renamed after being added
		/// stays under its old key while Remove and FindByName use the new name. A second profile
		/// whose name normalizes to the same key makes SortedList.Add throw.
		/// </summary>
		public void Add(UserProfile user)
		{
			users.Add(user.Name.Trim().ToUpper(), user);
		}
		
		public void Remove(UserProfile user)
		{
			users.Remove(user.Name.Trim().ToUpper());
		}
	}
}
