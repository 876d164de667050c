using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Renreza.MenuSelector.UI.Forms;

namespace Renreza.MenuSelector.UI
{
    public partial class MainForm : Form
    {
        private MenuRepository repository;

        public MainForm()
        {
            InitializeComponent();

            repository = new MenuRepository();
            repository.CreateSearchColumns();

            // Selecting "All" in each selector shows the lists.
            filterControl.Fill(repository);
        }

        private void ShowLists()
        {
            string filter = filterControl.Filter;

            ShowList(allListBox, repository.GetMenuItems(filter));
            ShowList(recommendedListBox, repository.GetRecommendations(filter));
            ShowList(tryNewListBox, repository.GetTryNewItems(filter));
        }

        private static void ShowList(ListBox listBox, List<MenuItem> items)
        {
            listBox.Items.Clear();
            listBox.Items.AddRange(items.ToArray());
        }

        private void FilterControl_FilterChanged(object sender, EventArgs e)
        {
            ShowLists();
        }

        private void ListBox_DoubleClick(object sender, EventArgs e)
        {
            MenuItem item = ((ListBox)sender).SelectedItem as MenuItem;

            if (item != null)
            {
                using (MenuItemForm form = new MenuItemForm(item))
                {
                    form.ShowDialog(this);
                }
            }
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyMenuItemXml.Close();
        }
    }
}
