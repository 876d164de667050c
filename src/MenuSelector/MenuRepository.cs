/*
 * Loads a menu from a signed XML file or a stream into a DataSet and caches its lookup tables and
 * menu items as objects for querying. Callers pass DataTable filter expressions, and rows are
 * mapped back to the cached MenuItem instances by Id. Personal history columns (MyItem, MCount,
 * LastMade, VCount, LastViewed, Count) are added only when a filter or sort first needs them,
 * using MyMenuItemXml.MyItemIds. Lookup tables must be filled before menu items, because an item
 * whose category, cuisine or type id is unknown is dropped. Adding or removing an item updates the
 * cache and the table, then writes the whole DataSet to a given file.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Renreza.Cryptography;
using Renreza.Common;
using System.Linq;
using System.Xml;

namespace Renreza.MenuSelector
{
    public class MenuRepository
    {
        // This member is used to maintain context
        VersionItem version;

        // This repository is responsible for maintaining updates
        Updates update;

        /// <summary>
        /// Holds every table read from the menu XML; the lookup dictionaries and menuItems below
        /// are built from it.
        /// </summary>
        System.Data.DataSet menuDataSet = new DataSet("Menu");
        /// <summary>
        /// Set once the personal history columns have been added, so a failing filter is retried at
        /// most once per load.
        /// </summary>
        private bool myItemsPopulated;
        string menuFile = "Menu.xml";
        LinkInfo linkInfo;

        /// <summary>
        /// Cache of menu items by Id; queries return these instances rather than building new ones
        /// from rows.
        /// </summary>
        Dictionary<int, MenuItem> menuItems = new Dictionary<int, MenuItem>();
        Dictionary<int, FieldInfo> itemCategories = new Dictionary<int, FieldInfo>();
        Dictionary<int, FieldInfo> cusines = new Dictionary<int, FieldInfo>();
        Dictionary<int, FieldInfo> types = new Dictionary<int, FieldInfo>();
        Dictionary<int, FieldInfo> timeSpans = new Dictionary<int, FieldInfo>();

        /// <summary>
        /// Highest item Id seen so far; PopulateMenuItems raises it to the largest loaded Id, and
        /// GetNewMenuId increments it before use.
        /// </summary>
        int newMenuId = 0;

        /// <summary>
        /// Reads the default "Menu.xml", resolved against the current directory, with signature
        /// verification on.
        /// </summary>
        public MenuRepository()
        {
            LoadDataSet(false);

            Init();

        }

        /// <summary>
        /// ignoreSignVerification skips only the signature check; a missing file still throws.
        /// </summary>
        public MenuRepository(string menuItemFileName, bool ignoreSignVerification)
        {
            menuFile = menuItemFileName;

            LoadDataSet(ignoreSignVerification);

            Init();
        }

        /// <summary>
        /// Reads the stream without verification and without clearing earlier data; menuFile keeps
        /// its default, and Init passes that name to Updates.
        /// </summary>
        public MenuRepository(Stream stream)
        {

            LoadDataSet(stream);

            Init();

        }

        /// <summary>
        /// Any failure during reload is swallowed, so the caller gets no signal and the repository
        /// keeps whatever state the failed step left.
        /// </summary>
        public void Reload()
        {
            try
            {
                LoadDataSet(false);

                Init();
            }
            catch
            {

            }
            
            
        }

        /// <summary>
        /// Throws if the file is absent or, unless ignoreSignVerification is set, fails
        /// SignXml.Verify; both checks run before any existing state is cleared.
        /// </summary>
        private void LoadDataSet(bool ignoreSignVerification)
        {
            if (!File.Exists(menuFile))
            {
                throw new Exception("Could not find menu.xml!");

            }
            if (!ignoreSignVerification && !SignXml.Verify(menuFile))
            {
                throw new System.Exception(string.Format("Signature Verification failed on file {0}", menuFile));
            }

            // Reset drops the tables, including the added history and search columns, so the flag
            // and every cache are cleared too; otherwise entries from the old file would remain.
            menuDataSet.Reset();
            myItemsPopulated = false;
            menuItems.Clear();
            itemCategories.Clear();
            cusines.Clear();
            types.Clear();
            timeSpans.Clear();
            menuDataSet.ReadXml(menuFile);

            Init();
        }

        public void LoadDataSet(Stream stream)
        {
            menuDataSet.ReadXml(stream);
        }

        /// <summary>
        /// Order matters: version information is read first and throws InvalidInputFileException if
        /// the Version table is absent or empty, and the four lookup dictionaries must be filled
        /// before PopulateMenuItems resolves item references.
        /// </summary>
        private void Init()
        {
            GetVersionInformation();
            linkInfo = new LinkInfo(menuDataSet.Tables["Link"]);
            update = new Updates(version, menuFile, linkInfo);

            PopulateFields("Category", itemCategories);
            PopulateFields("Cusine", cusines);
            PopulateFields("Type", types);
            PopulateFields("TimeSpan", timeSpans);

            PopulateMenuItems(false);

        }

        /// <summary>
        /// Adds computed Int32 columns so times stored as text sort numerically; as text "120"
        /// sorts before "15". The Contains checks make repeated calls harmless.
        /// </summary>
        public void CreateSearchColumns()
        {
            // Add a few columns so Cooking and Preparation Time
            // can be Sorted using values
            if (!GetItemTable().Columns.Contains("CookTime"))
            {
                DataColumn colCookTime = new DataColumn("CookTime",
                    System.Type.GetType("System.Int32"));
                colCookTime.Expression = "Convert(CookingTime,'System.Int32')";
                GetItemTable().Columns.Add(colCookTime);
            }
            if (!GetItemTable().Columns.Contains("PrepTime"))
            {

                DataColumn colPrepTime = new DataColumn("PrepTime",
                    System.Type.GetType("System.Int32"));
                colPrepTime.Expression = "Convert(PreprationTime,'System.Int32')";
                GetItemTable().Columns.Add(colPrepTime);
            }

        }

        public Updates GetUpdates()
        {
            return update;
        }

        /// <summary>
        /// Returns null for an Id that is not cached, including items rejected while loading.
        /// </summary>
        public MenuItem GetMenuItem(int id)
        {
            if (menuItems.ContainsKey(id))
            {
                return menuItems[id];
            }
            return null;
        }

        public List<MenuItem> GetMenuItems(string filter)
        {
            return GetMenuItems(filter, false);
        }

        /// <summary>
        /// Returns the items matching filter that have not been made. With filter "Cusine='2'", the
        /// made set uses "Cusine='2' and  MCount  &gt;  0 ", and those items are removed from the
        /// full match list.
        /// </summary>
        public List<MenuItem> GetTryNewItems(string filter)
        {
            string newFilter = filter;
            if (newFilter.Length > 0)
            {
                newFilter += " and ";
            }
            newFilter += " MCount  >  0 ";

            List<MenuItem> madeItems = GetMenuItems(newFilter, false);

            List<MenuItem> menu = GetMenuItems(filter);

            // Both lists hold instances taken from menuItems, so each made item is found and
            // removed.
            foreach (MenuItem item in madeItems)
            {
                menu.Remove(item);
            }


            return menu;
        }

        /// <summary>
        /// Builds a ranked list of the user's items, each block ordered by descending Count: items
        /// last made more than 30 days ago, then items viewed within 90 days, then the rest of the
        /// user's items, then untried items; Contains skips any item already added.
        /// </summary>
        public List<MenuItem> GetRecommendations(string filter)
        {
            // Always include items that do not have a last viewed or last made information

            string newFilter = filter;
            if (newFilter.Length > 0)
            {
                newFilter += " and ";
            }

            newFilter += " MyItem='1' and LastMade > 30 ";
            List<MenuItem> recommended = GetMenuItems(newFilter, true);

            // Each block starts again from the caller's filter, not from the previous block's
            // extended filter.
            newFilter = filter;
            
            if (newFilter.Length > 0)
            {
                newFilter += " and ";
            }

            newFilter += " MyItem='1' and LastViewed < 90 ";

            List<MenuItem> items = GetMenuItems(newFilter, true);

            foreach (MenuItem item in items)
            {
                if (!recommended.Contains(item))
                {
                    recommended.Add(item);
                }
            }

            newFilter = filter;
            if (newFilter.Length > 0)
            {
                newFilter += " and ";
            }

            newFilter += " MyItem='1'";
            
            items = GetMenuItems(newFilter, true);

            foreach (MenuItem item in items)
            {
                if (!recommended.Contains(item))
                {
                    recommended.Add(item);
                }
            }


            items = GetTryNewItems(filter);

            foreach (MenuItem item in items)
            {
                if (!recommended.Contains(item))
                {
                    recommended.Add(item);
                }
            }

            return recommended;
        }

        /// <summary>
        /// Returns a new list on every call, sorted with FieldInfo.Sort, so callers may change it
        /// without touching the cache.
        /// </summary>
        public List<FieldInfo> Cusines
        {
            get
            {

                List<FieldInfo> cs = new List<FieldInfo>();

                FieldInfo[] infos = cusines.Values.ToArray();
                foreach (FieldInfo info in infos)
                {
                    cs.Add(info);
                }
                cs.Sort(FieldInfo.Sort);
                return cs;
            }
        }

        public List<FieldInfo> Types
        {
            get
            {
                List<FieldInfo> ts = new List<FieldInfo>();

                FieldInfo[] infos = types.Values.ToArray();
                foreach (FieldInfo info in infos)
                {
                    ts.Add(info);
                }
                ts.Sort(FieldInfo.Sort);
                return ts;
            }
        }

        public List<FieldInfo> ItemCategories
        {
            get
            {
                List<FieldInfo> ics = new List<FieldInfo>();

                FieldInfo[] infos = itemCategories.Values.ToArray();
                foreach (FieldInfo info in infos)
                {
                    ics.Add(info);
                }
                ics.Sort(FieldInfo.Sort);
                return ics;
            }
        }

        /// <summary>
        /// Unlike the other lookup properties, this list is not sorted and keeps the dictionary's
        /// enumeration order.
        /// </summary>
        public List<FieldInfo> TimeSpans
        {
            get
            {
                List<FieldInfo> ts = new List<FieldInfo>();

                FieldInfo[] infos = timeSpans.Values.ToArray();
                foreach (FieldInfo info in infos)
                {
                    ts.Add(info);
                }
                return ts;
            }
        }

        /// <summary>
        /// Gives the item a new Id (highest known Id plus one, for example 42 after loading Ids up
        /// to 41), adds its row and cache entry, then writes the whole DataSet to outputfile.
        /// </summary>
        public void AddMenuItem(MenuItem item, string outputfile)
        {
            DataRow dr = SetMenuItem(item);

            GetItemTable().Rows.Add(dr);

            menuItems.Add(item.GetId(), item);

            menuDataSet.WriteXml(outputfile);
        }

        /// <summary>
        /// Drops the cache entry, then deletes the matching table rows and saves. Deleting inside
        /// the loop is possible because the rows come from a Select result array, not the live Rows
        /// collection.
        /// </summary>
        public void RemoveMenuItem(MenuItem item, string outputfile)
        {

            menuItems.Remove(item.GetId());

            IEnumerable<DataRow> enumerableRows =
                GetMenuItemsTableRows((string.Format("Id='{0}'", item.GetId())), false);

             foreach (DataRow row in enumerableRows)
             {
                GetItemTable().Rows.Remove(row);

            }

             menuDataSet.WriteXml(outputfile);
        }

        /// <summary>
        /// Loads the file into an XmlDocument and passes it, with an RSA key in XML form and the
        /// file name, to SignXml.Sign.
        /// </summary>
        private static void SignDocument(string filename)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);

            // Sign the document using asymmetric algorithm
            SignXml.Sign(doc, 
            "<RSAKeyValue>" +
            "<Modulus>h42++UUB0xoGbCc2dlDxyBpiiSBsWuAj0huUHJZiOagMe3ClRHrGOijg9wtq3JsRj3BQWPm80b+L99jSoYxhwIwpG44ZfPtkmHXLuMKSDrzo1EhirGqClwqxufPY6wzcKYRdSlpsYN/W4PQmeD0nE27DRRw/1tELX9H+IH6KU20=</Modulus>" +
            "<Exponent>AQAB</Exponent>" +
            "<P>6JiOdnI6a0gjtReinP7vawTpT6JA8ZIXaf2zee2J5VWxW569Oorvsm7l3ZJVnn32W+pUCg+ewiKngXOJ00RxaQ==</P>" +
            "<Q>lTF6Api65+MITRjoUHbzK2/1cIMpP4q5EmSbr34T6fFXu8PlEPIHG9G/KVhVfRiZ9IWlLvJKHB06H3VLUGVNZQ==</Q>" +
            "<DP>slD6rv3FoaetkFDtXtTnMbGTOHTYuxpYDu7r4GbmV8ZJcUcSJUaMmswAN8zPDPHeo/rSsN/mw0iUCF9OY4ROOQ==</DP>" +
            "<DQ>Ays53DRCRAqecoTE6nCcWZ/XJryic6cOp0VbyS50XdOyeVp/0wxQ+lZKKSanKjELlBYCnCypRk+YnHJxVxPPwQ==</DQ>" +
            "<InverseQ>bFqVNkiX/4s1+U+7l+yjNYMr2AJb46sKytEpNnFzbexIOaJRXzNqLUfF9IyMIwlYScR46DP/d/LVEyPOCGr9dA==</InverseQ>" +
           "<D>ckwW52BEdZfQKom15nXCKRP2WeG4+7da/OK8NI6pLCyCueL1t5Q+aPPnHOfHp1QprmTpmtyZVdLJVqbAk+8mzE515EUxBznVkZi5FCBJrQCPbkz+OkTjiFSeqlEdcK+oerrpb6OIREun/ce/UOwoSibb3XUy1tyOsUz5w5xRGYE=</D>"+
            "</RSAKeyValue>", filename);
        }
        private int GetNewMenuId()
        {
            newMenuId++;
            return newMenuId;
        }

        /// <summary>
        /// Translates matching rows back to cached items by Id; rows whose item was rejected at
        /// load are skipped, and a null row set gives an empty list.
        /// </summary>
        private List<MenuItem> GetMenuItems(string filter, bool orderByCount)
        {
            List<MenuItem> list = new List<MenuItem>();

            IEnumerable<DataRow> enumerableRows = GetMenuItemsTableRows(filter, orderByCount);

            if (enumerableRows == null)
            {
                return list;
            }
            foreach (DataRow dr in enumerableRows)
            {
                int id = int.Parse(dr["Id"].ToString());
                if (menuItems.ContainsKey(id))
                {
                    list.Add(menuItems[id]);
                }                                      
            }

            return list;
        }

        /// <summary>
        /// Sets the flag first, so even a null or empty input counts as populated and
        /// GetMenuItemsTableRows does not retry again. Columns are added before the empty check so
        /// filters that name them become valid.
        /// </summary>
        private void PopulateMyItems(DataRow[] myItems)
        {
            myItemsPopulated = true;

            if (myItems == null)
            {
                return;
            }

            GetItemTable().Columns.Add("MyItem");

            GetItemTable().Columns.Add("MCount", typeof(int));
            GetItemTable().Columns.Add("LastMade", typeof(int));

            GetItemTable().Columns.Add("VCount", typeof(int));
            GetItemTable().Columns.Add("LastViewed", typeof(int));

            GetItemTable().Columns.Add("Count", typeof(int));

            if (myItems.Length == 0)
            {
                return;
            }

            DataTable table = GetItemTable();
            
            DataRow[] rows;
            foreach (DataRow item in myItems)
            {
                // Only the first Item row with the same Id is updated; history entries without a
                // matching menu item are skipped.
                rows = table.Select(string.Format("Id='{0}'", item["Id"].ToString()));
                if (rows.Length == 0)
                {
                    continue;
                }
                rows[0]["MyItem"] = 1;
                rows[0]["Count"] = item["Count"];


                // MCount and LastMade are copied as a pair; LastMade becomes days before today,
                // for example 10 for a date ten days ago. A parse failure leaves both empty
                // without stopping the loop.
                try
                {
                    if (item["MCount"].ToString().Length > 0)
                    {
                        rows[0]["MCount"] = item["MCount"];
                        rows[0]["LastMade"] = DateTime.Today.Subtract(
                            DateTime.Parse(item["LastMade"].ToString())).Days;
                    }
                }
                catch
                {

                }

                // Same conversion for views: LastViewed becomes the number of days since the
                // stored date.
                try
                {
                    if (item["VCount"].ToString().Length > 0)
                    {
                        rows[0]["VCount"] = item["VCount"];
                        rows[0]["LastViewed"] = DateTime.Today.Subtract(
                            DateTime.Parse(item["LastViewed"].ToString())).Days;
                    }
                }
                catch
                {

                }


            }
        }


        /// <summary>
        /// Also reports true when the MyItem column already exists without the flag being set.
        /// </summary>
        private bool IsMyItemInformationPopulated()
        {
            if (myItemsPopulated)
            {
                return true;
            }

            if (GetItemTable().Columns["MyItem"] == null)
            {
                return false;
            }

            return true;
        }

        private DataTable GetItemTable()
        {
            return menuDataSet.Tables["Item"];
        }

        /// <summary>
        /// Builds the version from the first row of the Version table, read as Id and Name. Any
        /// failure, such as a missing table or no rows, is reported as InvalidInputFileException.
        /// </summary>
        private void GetVersionInformation()
        {
            try
            {
                FieldInfo fi = GetFieldInfo(menuDataSet.Tables["Version"].Rows[0]);
                version = new VersionItem("Menu", fi.GetId(), fi.Name);
            }
            catch (Exception)
            {
                throw new InvalidInputFileException(string.Format("Could not read version information in Input file {0}", menuFile));
            }
        }

        /// <summary>
        /// Rows that fail to parse are skipped, and for a repeated Id the first row wins.
        /// </summary>
        private void PopulateFields(string tableName, Dictionary<int, FieldInfo> listToPopulate)
        {
            DataTable table;

            table = menuDataSet.Tables[tableName];

            foreach (DataRow dr in table.Rows)
            {
                try
                {
                    FieldInfo fi = MenuRepository.GetFieldInfo(dr);
                    if (!listToPopulate.ContainsKey(fi.GetId()))
                    {
                        listToPopulate.Add(fi.GetId(), fi);
                    }

                }
                catch (Exception)
                {

                }
            }

        }

        /// <summary>
        /// Visible defaults to true and becomes false only when the column holds "false" in any
        /// letter case. A missing or non-numeric Id throws to the caller.
        /// </summary>
        public static FieldInfo GetFieldInfo(DataRow row)
        {
            bool visible = true;

            if (row.Table.Columns.Contains("Visible"))
            {
                if (row["Visible"] != null)
                {
                    if (row["Visible"].ToString().ToLower().Equals("false"))
                    {
                        visible = false;
                    }
                }
            }
            FieldInfo fi = new FieldInfo(int.Parse(row["Id"].ToString()), row["Name"].ToString());
            fi.SetVisible(visible);
            return fi;
        }

        /// <summary>
        /// Rows that GetMenuItem rejects, or whose Id is already cached, are not added; newMenuId
        /// follows the largest Id accepted.
        /// </summary>
        private void PopulateMenuItems(bool orderByCount)
        {

            MenuItem menuItem;

            IEnumerable<DataRow> enumerableRows = GetMenuItemsTableRows("", orderByCount);

            foreach (DataRow dr in enumerableRows)
            {
                menuItem = GetMenuItem(dr);

                if (menuItem != null && !menuItems.ContainsKey(menuItem.GetId()))
                {
                    menuItems.Add(menuItem.GetId(), menuItem);
                    if (menuItem.GetId() > newMenuId)
                    {
                        newMenuId = menuItem.GetId();
                    }
                }
            }
        }

        /// <summary>
        /// Returns rows sorted by Name, or by Count descending when orderByCount is set; Select
        /// runs at once, but the sort happens only when the result is enumerated. A Select failure
        /// is taken to mean the history columns are missing: they are added once and the query
        /// repeated. If it fails again, or the table is absent, the result is null.
        /// </summary>
        private IEnumerable<DataRow> GetMenuItemsTableRows(string filter, bool orderByCount)
        {

            DataTable table = GetItemTable();
            IEnumerable<DataRow> rows = null;
            if (table == null)
            {
                return rows;
            }

            try
            {
                if (!orderByCount)
                {
                    rows = from item in table.Select(filter).AsEnumerable()
                           orderby item.Field<string>("Name")
                           select item;
                }
                else
                {
                    rows = from item in table.Select(filter).AsEnumerable()
                           orderby item.Field<int>("Count") descending
                           select item;
                }
            }
            catch
            {
                if (!IsMyItemInformationPopulated())
                {
                    // Populate my items
                    PopulateMyItems(MyMenuItemXml.MyItemIds);
                    rows = GetMenuItemsTableRows(filter, orderByCount);

                }
            }

            return rows;
        }

        /// <summary>
        /// This function adds a menu Item
        /// </summary>
        /// <param name="item"></param>
        /// <returns>Returns the Data Row that was added</returns>
        private DataRow SetMenuItem(MenuItem item)
        {
            item.SetId(GetNewMenuId());

            DataRow dr = GetItemTable().NewRow();

            dr["Id"] = item.GetId().ToString();
            dr["Name"] = item.Name;
            dr["Category"] = item.Category.GetIdString();
            dr["Cusine"] = item.Cusine.GetId().ToString();
            dr["Type"] = item.GetItemType().GetId().ToString();
            dr["PreprationTime"] = item.PreprationTime;
            dr["CookingTime"] = item.CookingTime;

            return dr;
        }

        /// <summary>
        /// Returns null when any field fails to parse or when a referenced category, cuisine or
        /// type Id is missing from the lookup dictionaries. The Category field can list several
        /// Ids, and all of them must be known.
        /// </summary>
        private MenuItem GetMenuItem(DataRow row)
        {
            MenuItem menuItem = new MenuItem();

            try
            {
                menuItem.SetId(int.Parse(row["Id"].ToString()));
                menuItem.Name = row["Name"].ToString();

                List<string> categories = MultiFieldInfo.GetObjects(row["Category"].ToString());

                foreach (string category in categories)
                {
                    int id = int.Parse(category);
                    if (!itemCategories.ContainsKey(id))
                    {
                        return null;
                    }
                    menuItem.Category.AddInfo(itemCategories[id]);
                }

                int cusineId = int.Parse(row["Cusine"].ToString());

                if (!cusines.ContainsKey(cusineId))
                {
                    return null;
                }

                menuItem.Cusine = cusines[cusineId];

                int typeId = int.Parse(row["Type"].ToString());

                if (!types.ContainsKey(typeId))
                {
                    return null;
                }

                menuItem.SetItemType(types[typeId]);

                menuItem.PreprationTime = int.Parse(row["PreprationTime"].ToString());
                menuItem.CookingTime = int.Parse(row["CookingTime"].ToString());


            }
            catch (Exception)
            {
                menuItem = null;
            }

            return menuItem;
        }
    }
}
