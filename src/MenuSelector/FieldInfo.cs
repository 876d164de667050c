/*
 * Holds a numeric id, a display name and a visibility flag for one selectable value, and shows and
 * sorts it by its name.
 */
using System;

namespace Renreza.MenuSelector
{
    public class FieldInfo : IInfo
    {
        int id;
        /// <summary>
        /// Starts visible, so only SetVisible(false) hides it.
        /// </summary>
        bool visible = true;

        public FieldInfo(int id, string name)
        {
            this.id = id;
            Name = name;
        }

        public string Name { get; set; }

        public int GetId()
        {
            return id;
        }

        public string GetIdString()
        {
            return GetId().ToString();
        }

        public void SetId(int id)
        {
            this.id = id;
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Comparison usable with List.Sort: orders by Name with culture-sensitive string
        /// comparison, so "Bread" sorts before "Soup".
        /// </summary>
        public static int Sort(FieldInfo fi1, FieldInfo fi2)
        {
            return fi1.Name.CompareTo(fi2.Name);
        }
        public void SetVisible(bool value)
        {
            visible = value;
        }

        public bool GetVisible()
        {
            return visible;
        }
    }
}
