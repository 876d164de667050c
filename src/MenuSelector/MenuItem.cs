/*
 * Describes one dish: its name, preparation and cooking times, type, cuisine and a multi-valued
 * category, with its name used as its display text.
 */
namespace Renreza.MenuSelector
{
    public class MenuItem
    {
        int id;

        public string Name { get; set; }
        public int PreprationTime { get; set; }
        public int CookingTime { get; set; }

        public MultiFieldInfo Category
        {
            get
            {
                return category;
            }
            set
            {
                // Assigning does not replace the category: the value goes to AddInfo on the object
                // created with the item, so the getter keeps returning that same instance.
                category.AddInfo(value);
            }
        }

        FieldInfo type;

        string description = string.Empty;

        MultiFieldInfo category = new MultiFieldInfo();

        public FieldInfo Cusine { get; set; }

        public void SetId(int id)
        {
            this.id = id;
        }

        public FieldInfo GetItemType()
        {
            return type;
        }

        public void SetItemType(FieldInfo type)
        {
            this.type = type;
        }

        public int GetId()
        {
            return id;
        }

        public override string ToString()
        {
            return Name;
        }
        
        

    }
}
