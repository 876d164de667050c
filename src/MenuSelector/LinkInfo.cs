/*
 * Loads link rows from a DataTable into a lookup keyed by each row's field id, then returns the
 * link for a LinkTypes value as a Uri.
 */
namespace Renreza.MenuSelector
{
    using System;
    using System.Collections;
    using System.Data;

    public class LinkInfo
    {
        #region Private fields
        private DataTable linkTable;
        private Hashtable links = new Hashtable();
        #endregion

        #region Constructor
        public LinkInfo(DataTable table)
        {
            this.linkTable = table;

            // Any failure while reading rows is reported as duplicate link data, not only a
            // repeated key rejected by Hashtable.Add.
            try
            {
                foreach (DataRow row in table.Rows)
                {
                    FieldInfo field = MenuRepository.GetFieldInfo(row);
                    this.links.Add(field.GetId(), field);
                }
            }
            catch
            {
                throw new Exception("Duplicate link information exist in input file");
            }
        }
        #endregion

        #region Public methods
        public Uri GetLink(LinkTypes type)
        {
            try
            {
                // The enum's integer value is the key, and a missing entry yields null. field.Name
                // then throws, so the catch reports no link for that type; a Name that is not an
                // absolute Uri is reported the same way.
                FieldInfo field = (FieldInfo)this.links[(int)type];
                return new Uri(field.Name);
            }
            catch
            {
                throw new Exception(string.Format("No link information exist in input file for link type {0}", type));
            }
        }
        #endregion
    }
}
