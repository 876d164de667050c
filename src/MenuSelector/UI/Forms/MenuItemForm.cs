using System;
using System.Windows.Forms;

namespace Renreza.MenuSelector.UI.Forms
{
    public partial class MenuItemForm : Form
    {
        private MenuItem item;

        public MenuItemForm(MenuItem item)
        {
            InitializeComponent();

            this.item = item;
            Text = item.Name;
            nameLabel.Text = item.Name;
            detailsLabel.Text = string.Format(
                "Cuisine: {0}\nType: {1}\nCategories: {2}\nPreparation: {3} minutes\nCooking: {4} minutes",
                item.Cusine, item.GetItemType(), item.Category, item.PreprationTime, item.CookingTime);

            // This runs each time the dialog is built, before any click. So a dialog closed
            // without the button has still made the true call.
            MyMenuItemXml.UpdateMenuItem(item, true);
        }

        private void MadeItButton_Click(object sender, EventArgs e)
        {
            MyMenuItemXml.UpdateMenuItem(item, false);
            Close();
        }
    }
}
