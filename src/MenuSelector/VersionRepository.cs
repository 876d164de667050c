/*
 * Loads version data from XML into a DataSet and caches one VersionItem per distinct name in its
 * Version table, keyed by lower-cased name. Both constructors read the XML first and then fill the
 * cache through Init. Name lookups use the cache, while GetVersionItems filters the table
 * directly.
 */
namespace Renreza.MenuSelector
{
    using System;
    using System.Data;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;

    using Renreza.Cryptography;

    using Renreza.Common;

    public class VersionRepository
    {
        #region Private fields
        private string datafile = "Version.xml";
        private DataSet dataSet = new DataSet("DatabaseVersion");
        /// <summary>
        /// Keys are lower-cased names, so lookups ignore case. When a name repeats, the first row
        /// read keeps the slot.
        /// </summary>
        private Dictionary<string, VersionItem> versionItems = new Dictionary<string, VersionItem>();
        #endregion

        #region Constructor

        public VersionRepository(string filename)
        {
            this.datafile = filename;
            // Reading must come before Init, because the cache is built from the loaded Version
            // table.
            this.dataSet.ReadXml(this.datafile);
            this.Init();
        }

        public VersionRepository(Stream reader)
        {
            this.dataSet.ReadXml(reader);
            this.Init();
        }
        #endregion

        #region Public methods
        public List<VersionItem> GetVersionItems(string filter)
        {
            // Items are built fresh from the rows, not taken from the cache, so a repeated name
            // appears once for each matching row.
            var query = this.GetVersionTableRows(filter);
            List<VersionItem> items = new List<VersionItem>();
            
            if (query == null)
            {
                return items;
            }

            foreach (var row in query)
            {
                VersionItem item = this.GetVersionItem(row);

                if (this.versionItems.ContainsKey(item.Name.ToLower()))
                {
                    items.Add(item);
                }
            }

            return items;
        }

        public VersionItem GetVersionItem(string name)
        {
            // Returns null when no item has this name. The name itself must not be null, because
            // ToLower is called on it.
            if (this.versionItems.ContainsKey(name.ToLower()))
            {
                return this.versionItems[name.ToLower()];
            }

            return null;
        }

        #endregion

        #region Private methods
        private void Init()
        {
            this.PopulateVersionItems();
        }

        private DataTable GetVersionTable()
        {
            return this.dataSet.Tables["Version"];
        }
       
        private IEnumerable<DataRow> GetVersionTableRows(string filter)
        {
            // The filter uses DataTable.Select expression syntax, such as "Id > 2", and an empty
            // filter returns every row.
            var query = from item in this.GetVersionTable().Select(filter).AsEnumerable() select item;
            return query;
        }

        private VersionItem GetVersionItem(DataRow row)
        {
            // Id must hold text that int.Parse accepts, or a FormatException stops the load.
            return new VersionItem(row["Name"].ToString(), int.Parse(row["Id"].ToString()), row["Link"].ToString());
        }

        private void PopulateVersionItems()
        {
            var query = this.GetVersionTableRows(string.Empty);

            foreach (var row in query)
            {
                VersionItem item = this.GetVersionItem(row);

                if (item == null)
                {
                    return;
                }

                if (!this.versionItems.ContainsKey(item.Name.ToLower()))
                {
                    this.versionItems.Add(item.Name.ToLower(), item);
                }
            }
        }
        #endregion
    }
}
