/*
 * Builds paths for data files kept in a PlanMyDish folder under the current user's application
 * data folder.
 */
namespace Renreza.MenuSelector
{
    using System;

    using System.IO;

    using Renreza.MenuSelector.UI;
    using Renreza.MenuSelector.UI.Controls;
    using Renreza.MenuSelector.UI.Forms;

    internal class Global
    {
        /// <summary>
        /// This only combines paths and does not check or create the folder.
        /// </summary>
        public static string GetDataFilePath(string filename)
        {
            return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PlanMyDish"), filename);
        }
    }
}
