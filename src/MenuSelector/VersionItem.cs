/*
 * Holds a named item's version number and link, built by VersionRepository from each Version table
 * row.
 */
namespace Renreza.MenuSelector
{
    public class VersionItem
    {
        public string Name
        {
            get;
            set;
        }

        public int Version
        {
            get;
            set;
        }

        public string Link
        {
            get;
            set;
        }

        /// <summary>
        /// Stores the values as given, without any checks.
        /// </summary>
        public VersionItem(string name, int version, string link)
        {
            this.Name = name;
            this.Version = version;
            this.Link = link;
        }
    }
}
