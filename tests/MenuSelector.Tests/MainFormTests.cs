/*
 * xUnit tests that drive MainForm and MenuItemForm through the names of their controls. They pick
 * combo box entries by display text and read dish names back from the list boxes. Two tests run a
 * static helper through TestFolder.InNewStart. The helper hands its value back through the current
 * AppDomain's "result" data slot, which is what the assertions compare.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Renreza.MenuSelector.UI;
using Renreza.MenuSelector.UI.Forms;
using Xunit;

namespace Renreza.MenuSelector.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so TestFolder.Enter runs before each one.
        /// </summary>
        public MainFormTests()
        {
            TestFolder.Enter();
        }

        [Fact]
        public void StartListsTheMenu()
        {
            using (MainForm form = new MainForm())
            {
                Assert.Equal(13, Names(form, "allListBox").Length);
            }
        }

        [Fact]
        public void SelectorsNarrowTheListsAndHideInvisibleFields()
        {
            using (MainForm form = new MainForm())
            {
                Select(form, "cusineComboBox", "Indian");
                Assert.Equal(new[] { "Chicken Tikka Masala", "Dal", "Samosa" }, Names(form, "allListBox"));

                // Cuisine goes back to All first. Otherwise the Indian filter would stay combined
                // with the three that follow, and Kung Pao Chicken could not be the single match.
                Select(form, "cusineComboBox", "All");
                Select(form, "typeComboBox", "Main course");
                Select(form, "categoryComboBox", "Spicy");
                Select(form, "timeSpanComboBox", "30 minutes or less");
                Assert.Equal(new[] { "Kung Pao Chicken" }, Names(form, "allListBox"));

                // The category combo box must not offer the entry Holiday.
                Assert.DoesNotContain("Holiday", Find<ComboBox>(form, "categoryComboBox").Items.Cast<object>().Select(i => i.ToString()));
            }
        }

        [Fact]
        public void ListsFollowTheHistory()
        {
            using (MainForm form = new MainForm())
            {
                Select(form, "cusineComboBox", "Italian");
                MyMenuItemXml.UpdateMenuItem(Find<ListBox>(form, "allListBox").Items.Cast<MenuItem>().First(i => i.Name == "Tiramisu"), false);
            }

            using (MainForm form = new MainForm())
            {
                Select(form, "cusineComboBox", "Italian");
                Assert.Equal(new[] { "Margherita Pizza", "Minestrone", "Tiramisu" }, Names(form, "allListBox"));
                // Tiramisu, now in the history, leads the recommended list and is absent from the
                // try-new list. The all list stays in name order.
                Assert.Equal(new[] { "Tiramisu", "Margherita Pizza", "Minestrone" }, Names(form, "recommendedListBox"));
                Assert.Equal(new[] { "Margherita Pizza", "Minestrone" }, Names(form, "tryNewListBox"));
            }
        }

        [Fact]
        public void DishFormRecordsTheDishAndTheNextStartReadsTheHistoryBack()
        {
            // Not in a using block: Show creates the window so that the Close below raises
            // FormClosed, which the designer wires to MainForm_FormClosed.
            MainForm form = new MainForm();
            form.Show();
            Select(form, "cusineComboBox", "Mexican");
            MenuItem guacamole = Find<ListBox>(form, "allListBox").Items.Cast<MenuItem>().First(i => i.Name == "Guacamole");

            using (MenuItemForm dish = new MenuItemForm(guacamole))
            {
                // The expected text traces the constructor's format string for Guacamole: Mexican,
                // Side dish, Vegetarian, then 10 and 0 minutes.
                Assert.Equal("Cuisine: Mexican\nType: Side dish\nCategories: Vegetarian\nPreparation: 10 minutes\nCooking: 0 minutes", Find<Label>(dish, "detailsLabel").Text);
                Find<Button>(dish, "madeItButton").PerformClick();
            }

            form.Close();

            // The new start returns the first recommended and the first try-new Mexican dish.
            // After the click these are Guacamole and Chicken Enchiladas.
            Assert.Equal(new[] { "Guacamole", "Chicken Enchiladas" }, TestFolder.InNewStart(TestFolder.History, ReadMexicanLists));
        }

        [Fact]
        public void StartRefusesAnAlteredHistory()
        {
            // Builds a PlanMyDish folder in a new test folder. It holds a copy of the current
            // history with an extra MyItem inserted before </Data>, so the content no longer
            // matches its signature.
            string folder = Path.Combine(TestFolder.Create(), "PlanMyDish");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "MyMenuItem.xml"), File.ReadAllText(MyMenuItemXml.FileName).Replace("</Data>", "<MyItem><Id>1</Id></MyItem></Data>"));

            // The parent of the PlanMyDish folder is passed as the start folder. The expected
            // message names the altered file's full path.
            Assert.Equal("Signature verification failed on file " + Path.Combine(folder, "MyMenuItem.xml") + ".", TestFolder.InNewStart(Path.GetDirectoryName(folder), Start));
        }

        private static void ReadMexicanLists()
        {
            MenuRepository repository = new MenuRepository();
            // Only element 0 of each list is stored, as a two-item array that the caller compares.
            AppDomain.CurrentDomain.SetData("result", new[] { repository.GetRecommendations("Cusine='3'")[0].Name, repository.GetTryNewItems("Cusine='3'")[0].Name });
        }

        private static void Start()
        {
            try
            {
                // The refusal arrives wrapped in a TypeInitializationException, so the message is
                // taken from its inner exception. Any other exception type is not caught here.
                new MainForm();
            }
            catch (TypeInitializationException ex)
            {
                AppDomain.CurrentDomain.SetData("result", ex.InnerException.Message);
            }
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all nested controls. It throws IndexOutOfRangeException when no control has
            // the name, and InvalidCastException when the control is of another type.
            return (T)parent.Controls.Find(name, true)[0];
        }

        private static void Select(Control parent, string comboBox, string text)
        {
            ComboBox box = Find<ComboBox>(parent, comboBox);
            // Setting SelectedItem raises SelectedIndexChanged when the selection changes, and
            // that event runs the form's filtering. First throws if no entry shows that text.
            box.SelectedItem = box.Items.Cast<object>().First(i => i.ToString() == text);
        }

        private static string[] Names(Control parent, string listBox)
        {
            // Cast throws if a list holds anything other than MenuItem.
            return Find<ListBox>(parent, listBox).Items.Cast<MenuItem>().Select(i => i.Name).ToArray();
        }
    }
}
