/*
 * Base for items that carry an id, a display name and a position index. ToString returns the name,
 * so list controls show it. The constructor is protected, so only subclasses create items, and
 * NamedItemList sets Index to the list position when an item is added.
 */
using System;

namespace Core
{
    public class NamedItem
    {
        public int Index
        {
            get
            {
                return this.index;
            }
            set
            {
                this.index = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public string Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        protected NamedItem(string id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public override string ToString()
        {
            return this.name;
        }

        private int index;
        private string id;
        private string name;
    }
}
