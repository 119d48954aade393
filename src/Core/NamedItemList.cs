using System;
using System.Collections;

namespace Core
{
    /// <summary>
    /// Ordered list of named items with case-insensitive lookup by id and by name.
    /// </summary>
    public class NamedItemList : IEnumerable
    {
        public NamedItemList()
        {
            this.items = new ArrayList();
            this.byId = new Hashtable();
            this.byName = new Hashtable();
        }

        public IEnumerator GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        public int Count
        {
            get
            {
                return this.items.Count;
            }
        }

        [System.Runtime.CompilerServices.IndexerName("Item")]
        public NamedItem this[int index]
        {
            get
            {
                return (NamedItem)this.items[index];
            }
        }

        /// <summary>
        /// Looks up by name ignoring case; returns null when absent and throws on a null argument.
        /// </summary>
        public NamedItem FindByName(string s)
        {
            return (NamedItem)this.byName[s.ToUpper()];
        }

        public NamedItem FindById(string s)
        {
            return (NamedItem)this.byId[s.ToUpper()];
        }

        public void Add(NamedItem obj)
        {
            // Index equals the item's position because items are only ever appended.
            obj.Index = this.items.Count;
            this.items.Add(obj);
            // Duplicate ids or names, ignoring case, throw; the item remains in the list even
            // then. An item with a null id or name is listed but can't be found by it.
            if (obj.Id != null)
                this.byId.Add(obj.Id.ToUpper(), obj);
            if (obj.Name != null)
                this.byName.Add(obj.Name.ToUpper(), obj);
        }
        
        private ArrayList items;
        private Hashtable byName;
        private Hashtable byId;
    }
}
