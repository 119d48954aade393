using System;

namespace Core
{
    /// <summary>
    /// Base for registry items with an id, a display name and a position set by NamedItemList.
    /// </summary>
    public class NamedItem
    {
        public int Index
        {
            get
            {
                int result = this.index;
                return result;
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
                string result = this.name;
                return result;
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
                string result = this.id;
                return result;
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

        /// <summary>
        /// Lists and combo boxes display the name.
        /// </summary>
        public override string ToString()
        {
            string result = this.name;
            return result;
        }

        private int index;
        private string id;
        private string name;
    }
}
