/*
 * Main window that lists menu items under the filter chosen in FilterControl and handles updates
 * and link menus. The constructor creates the repository and its search columns, then fills the
 * filter control, whose FilterChanged leads to ShowLists. Every filter change rebuilds all three
 * lists from the repository. A downloaded update repeats the start-up order: reload, search
 * columns, fill.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Renreza.MenuSelector.UI.Forms;

namespace Renreza.MenuSelector.UI
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// One repository serves every handler; an update reloads it in place rather than replacing
        /// it.
        /// </summary>
        private MenuRepository repository;

        public MainForm()
        {
            InitializeComponent();

            repository = new MenuRepository();
            // Done before the fill, since the fill leads to the first queries with a filter.
            repository.CreateSearchColumns();

            // Filling the selectors shows the lists.
            filterControl.Fill(repository);
        }

        private void ShowLists()
        {
            // Read once so all three lists use the same filter.
            string filter = filterControl.Filter;

            ShowList(allListBox, repository.GetMenuItems(filter));
            ShowList(recommendedListBox, repository.GetRecommendations(filter));
            ShowList(tryNewListBox, repository.GetTryNewItems(filter));
        }

        private static void ShowList(ListBox listBox, List<MenuItem> items)
        {
            // Clearing first makes each call replace the list's contents instead of appending.
            listBox.Items.Clear();
            listBox.Items.AddRange(items.ToArray());
        }

        private void FilterControl_FilterChanged(object sender, EventArgs e)
        {
            ShowLists();
        }

        private void ListBox_DoubleClick(object sender, EventArgs e)
        {
            // The list is taken from sender, so one handler can serve any list box; with nothing
            // selected no form opens.
            MenuItem item = ((ListBox)sender).SelectedItem as MenuItem;

            if (item != null)
            {
                // The using block disposes the dialog once it closes.
                using (MenuItemForm form = new MenuItemForm(item))
                {
                    form.ShowDialog(this);
                }
            }
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs when the form closes, after which MyMenuItemXml is no longer used here.
            MyMenuItemXml.Close();
        }

        private void CheckForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Updates updates = repository.GetUpdates();

            if (!updates.IsUpdateAvailable())
            {
                MessageBox.Show(this, "The menu is up to date.", Text);
            }
            else if (!updates.DownloadUpdate())
            {
                // DownloadUpdate returning false covers both a failed download and a refused
                // signature.
                MessageBox.Show(this, "The update could not be downloaded, or its signature was refused.", Text);
            }
            else
            {
                // Same order as the constructor; the fill then refreshes the lists under the reset
                // "All" filter.
                repository.Reload();
                repository.CreateSearchColumns();
                filterControl.Fill(repository);
            }
        }

        private void InformationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Any exception from reading the information is shown as a message rather than ending
            // the program.
            try
            {
                MessageBox.Show(this, repository.GetUpdates().GetInformationData(), Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text);
            }
        }

        private void OpenLink(LinkTypes type)
        {
            try
            {
                // A missing link or a failed start throws, and the catch below shows its message.
                string address = repository.GetUpdates().linkInfo.GetLink(type).AbsoluteUri;

                // Mono's Process.Start of an address does not reach xdg-open: on Unix it is asked directly.
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    Process.Start("xdg-open", address);
                }
                else
                {
                    Process.Start(address);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text);
            }
        }

        private void AboutUsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each link handler only picks the LinkTypes value; OpenLink does the rest.
            OpenLink(LinkTypes.AboutUs);
        }

        private void FeedbackToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenLink(LinkTypes.FeedbackLink);
        }

        private void RequestMenuItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenLink(LinkTypes.RequestMenuItem);
        }

        private void ReportAProblemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenLink(LinkTypes.ReportAProblem);
        }

        private void ServiceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenLink(LinkTypes.ServiceLink);
        }

        private void AdvertisementLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same as the menu handlers, for the advertisement link label.
            OpenLink(LinkTypes.FormAdvertisementLink);
        }
    }
}
