/*
 * Keeps a per-item usage record in a DataSet backed by a signed XML data file. The static
 * constructor creates and signs an empty file when none exists, checks the signature through
 * SignXml.Verify, throws InvalidInputFileException on a failed check and only then reads the data.
 * UpdateMenuItem either adds a row or bumps the made or viewed counter and recomputes the weighted
 * Count. Changes reach the file only through Close, which writes and re-signs it.
 */
namespace Renreza.MenuSelector
{
    using System;
    using System.Data;
    using System.IO;

    using Renreza.Common;


    using System.Xml;

    using Renreza.Cryptography;

    internal class MyMenuItemXml
    {
        private static string filename;

        private static DataSet myMenuDataSet;

        static MyMenuItemXml()
        {
            filename = Global.GetDataFilePath("MyMenuItem.xml");
            myMenuDataSet = new DataSet("MyMenu");

            // The file must exist and carry a signature before Verify runs, because verification
            // throws when no Signature element is found.
            if (!File.Exists(filename))
            {
                CreateFile();
            }

            if (!SignXml.Verify(filename))
            {
                throw new InvalidInputFileException(string.Format("Signature verification failed on file {0}.", filename));
            }

            myMenuDataSet.ReadXml(filename);
        }

        public static string FileName
        {
            get
            {
                return filename;
            }
        }

        /// <summary>
        /// An empty filter selects every row; null is returned while no MyItem table has been read
        /// or created, so callers must check for it.
        /// </summary>
        public static DataRow[] MyItemIds
        {
            get
            {
                if (myMenuDataSet.Tables["MyItem"] != null)
                {
                    return myMenuDataSet.Tables["MyItem"].Select("");
                }

                return null;
            }
        }

        public static void UpdateMenuItem(MenuItem item, bool isItemViewed)
        {
            if (item == null)
            {
                return;
            }

            DataTable table = myMenuDataSet.Tables["MyItem"];

            // A missing table or no row matching the Id leads to a new row, otherwise the existing
            // row is updated.
            if (table == null || table.Select(string.Format("Id='{0}'", item.GetId())).Length == 0)
            {
                WriteMenuItem(item, table, isItemViewed);
            }
            else 
            {
                UpdateItem(item, table, isItemViewed);
            }
        }

        public static void Close()
        {
            // The write must be followed by signing; SignDocument reloads the written file,
            // replaces any Signature element and saves it, and an unsigned file would fail
            // verification on the next load.
            myMenuDataSet.WriteXml(filename);
            SignDocument();
        }

        /// <summary>
        /// Builds the table with Id and Count when it is null, then adds the LastMade/MCount and
        /// LastViewed/VCount pairs if their count column is absent, so a table read from a file
        /// lacking those columns gains them.
        /// </summary>
        private static DataTable CreateMyItemTable(DataTable myMenuTable)
        {
            if (myMenuTable == null)
            {
                myMenuTable = new DataTable("MyItem");
                myMenuDataSet.Tables.Add(myMenuTable);
                myMenuTable.Columns.Add(new DataColumn("Id", typeof(int)));
                myMenuTable.Columns.Add(new DataColumn("Count", typeof(int)));
            }

            if (myMenuTable.Columns["MCount"] == null)
            {
                myMenuTable.Columns.Add(new DataColumn("LastMade"));
                myMenuTable.Columns.Add(new DataColumn("MCount", typeof(int)));
            }

            if (myMenuTable.Columns["VCount"] == null)
            {
                myMenuTable.Columns.Add(new DataColumn("LastViewed"));
                myMenuTable.Columns.Add(new DataColumn("VCount", typeof(int)));
            }

            return myMenuTable;
        }

        private static void CreateFile()
        {
            // Writes a bare Data root and signs it, so the constructor's verification passes on
            // the first run.
            Directory.CreateDirectory(Path.GetDirectoryName(filename));
            StreamWriter writer = new StreamWriter(filename);
            writer.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?><Data></Data>");
            writer.Close();
            SignDocument();
        }

        private static void SignDocument()
        {
            XmlDocument doc = new XmlDocument();
            // Whitespace is preserved here, as it is when Verify reloads the file, so the signed
            // content matches what is later checked.
            doc.PreserveWhitespace = true;
            
            doc.Load(filename);
            SignXml.Sign(doc, "<RSAKeyValue><Modulus>h42++UUB0xoGbCc2dlDxyBpiiSBsWuAj0huUHJZiOagMe3ClRHrGOijg9wtq3JsRj3BQWPm80b+L99jSoYxhwIwpG44ZfPtkmHXLuMKSDrzo1EhirGqClwqxufPY6wzcKYRdSlpsYN/W4PQmeD0nE27DRRw/1tELX9H+IH6KU20=</Modulus><Exponent>AQAB</Exponent><P>6JiOdnI6a0gjtReinP7vawTpT6JA8ZIXaf2zee2J5VWxW569Oorvsm7l3ZJVnn32W+pUCg+ewiKngXOJ00RxaQ==</P><Q>lTF6Api65+MITRjoUHbzK2/1cIMpP4q5EmSbr34T6fFXu8PlEPIHG9G/KVhVfRiZ9IWlLvJKHB06H3VLUGVNZQ==</Q><DP>slD6rv3FoaetkFDtXtTnMbGTOHTYuxpYDu7r4GbmV8ZJcUcSJUaMmswAN8zPDPHeo/rSsN/mw0iUCF9OY4ROOQ==</DP><DQ>Ays53DRCRAqecoTE6nCcWZ/XJryic6cOp0VbyS50XdOyeVp/0wxQ+lZKKSanKjELlBYCnCypRk+YnHJxVxPPwQ==</DQ><InverseQ>bFqVNkiX/4s1+U+7l+yjNYMr2AJb46sKytEpNnFzbexIOaJRXzNqLUfF9IyMIwlYScR46DP/d/LVEyPOCGr9dA==</InverseQ><D>ckwW52BEdZfQKom15nXCKRP2WeG4+7da/OK8NI6pLCyCueL1t5Q+aPPnHOfHp1QprmTpmtyZVdLJVqbAk+8mzE515EUxBznVkZi5FCBJrQCPbkz+OkTjiFSeqlEdcK+oerrpb6OIREun/ce/UOwoSibb3XUy1tyOsUz5w5xRGYE=</D></RSAKeyValue>", filename);
        }

        private static void UpdateItem(MenuItem item, DataTable table, bool isItemViewed)
        {
            string lastFieldName = "LastMade";
            string countFieldName = "MCount";
            DataRow[] rows;
            int count = 0;

            if (isItemViewed)
            {
                lastFieldName = "LastViewed";
                countFieldName = "VCount";
            }

            rows = table.Select(string.Format("Id='{0}'", item.GetId()));

            // All rows share the table, so adding the column through CreateMyItemTable also gives
            // this row the field.
            if (!rows[0].Table.Columns.Contains(countFieldName))
            {
                table = CreateMyItemTable(table);    
            }

            // An empty or unset value counts as 0, so an MCount of "3" becomes 4 and an unset one
            // becomes 1.
            count = rows[0][countFieldName].ToString() != string.Empty ? int.Parse(rows[0][countFieldName].ToString()) : 0;
            count++;
            rows[0][countFieldName] = count;
            rows[0][lastFieldName] = DateTime.Today.ToShortDateString();
            UpdateWeightedCount(rows[0]);
        }

        private static void WriteMenuItem(MenuItem item, DataTable table, bool isItemViewed)      
        {
            string lastFieldName = "LastMade";
            string countFieldName = "MCount";

            if (isItemViewed) 
            {
                lastFieldName = "LastViewed";
                countFieldName = "VCount";
            }

            // Columns must exist before NewRow; the counter not being set stays empty and counts
            // as 0.
            table = CreateMyItemTable(table);
            DataRow row = table.NewRow();
            row["Id"] = item.GetId();
            row[countFieldName] = 1;
            row[lastFieldName] = DateTime.Today.ToShortDateString();
            UpdateWeightedCount(row);
            table.Rows.Add(row);   
        }

        private static void UpdateWeightedCount(DataRow row)
        {
            int madeCount = 0;
            int viewedCount = 0;

            if (row["MCount"].ToString().Length > 0)
            {
                madeCount = int.Parse(row["MCount"].ToString());
            }

            if (row["VCount"].ToString().Length > 0)
            {
                viewedCount = int.Parse(row["VCount"].ToString());
            }

            // Views weigh twice as much as makes: MCount 3 and VCount 2 give Count 7.
            row["Count"] = (2 * viewedCount + madeCount);
        }
    }
}
