/*
 * Collects IInfo items into an ordered list with no repeats and renders them as slash-delimited
 * strings, while GetObjects does the reverse and splits such a string into distinct trimmed
 * tokens. ToString drops the outer slashes from the value form.
 */
namespace Renreza.MenuSelector
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    public class MultiFieldInfo : IInfo
    {
        #region Private fields
        private List<IInfo> infoList = new List<IInfo>();
        #endregion

        #region Public Methods
        public void ClearList()
        {
            this.infoList.Clear();
        }

        /// <summary>
        /// Repeats are detected with List.Contains, which uses the item's Equals, so a second add
        /// of the same item is ignored and the order stays that of first insertion.
        /// </summary>
        public void AddInfo(IInfo info)
        {
            if (!this.infoList.Contains(info))
            {
                this.infoList.Add(info);
            }
        }

        public string GetIdString()
        {
            StringBuilder value = new StringBuilder();

            // The leading slash is written only for a non-empty list, so an empty list gives ""
            // and items "a", "b" give "/a/b/".
            if (this.infoList.Count > 0)
            {
                value.Append("/");
            }

            foreach (IInfo item in this.infoList)
            {
                value.AppendFormat("{0}/", item.GetIdString());
            }

            return value.ToString();
        }

        public string GetValueString()
        {
            StringBuilder value = new StringBuilder();

            if (this.infoList.Count > 0)
            {
                value.Append("/");
            }

            foreach (IInfo item in this.infoList)
            {
                value.AppendFormat("{0}/", item.ToString());
            }

            return value.ToString();
        }

        public override string ToString()
        {
            string returnStr = this.GetValueString();

            // Strips the first and last slash, e.g. "/a/b/" becomes "a/b"; an empty list's "" is
            // returned as is.
            if (returnStr.Length < 2)
            {
                return string.Empty;
            }

            return returnStr.Substring(1, returnStr.Length - 2);
        }

        /// <summary>
        /// Gives the same shape as a one-item GetIdString, e.g. 5 becomes "/5/".
        /// </summary>
        public static string ConvertToMultiInfoId(object id)
        {
            return string.Format("/{0}/", id);
        }

        public static List<string> GetObjects(string combinedId)
        {
            List<string> ids = new List<string>();
            string[] tokens = combinedId.Split('/');

            foreach (string token in tokens)
            {
                // Empty tokens from consecutive or outer slashes are skipped, so "/3/ 4 /3//"
                // yields "3" and "4".
                if (token.Trim().Length > 0 && !ids.Contains(token.Trim()))
                {
                    ids.Add(token.Trim());
                }
            }

            return ids;
        }
        #endregion
    }
}
