/*
 * xUnit tests for the menu and version files. Each test enters a test folder and keeps the text of
 * its Menu.xml, then writes edited copies and checks how SignXml, MenuRepository and
 * VersionRepository accept or refuse them. The Start helper overwrites Menu.xml and returns
 * whatever exception the parameterless MenuRepository constructor throws.
 */
using System;
using System.IO;
using System.Linq;
using Renreza.Common;
using Renreza.Cryptography;
using Xunit;

namespace Renreza.MenuSelector.Tests
{
    public class MenuFileTests
    {
        private readonly string menu;

        public MenuFileTests()
        {
            menu = File.ReadAllText(Path.Combine(TestFolder.Enter(), "Menu.xml"));
        }

        [Fact]
        public void PublisherSignsAndEditsAMenu()
        {
            // Renaming a dish changes signed content. Verify must therefore fail until Sign runs
            // with the private key.
            File.WriteAllText("Edited.xml", menu.Replace("Name=\"Dal\"", "Name=\"Yellow Dal\""));
            Assert.False(SignXml.Verify("Edited.xml"));
            SignXml.Sign("Edited.xml", TestFolder.PrivateKeyFile);
            Assert.True(SignXml.Verify("Edited.xml"));

            // Builds a new item from the repository's first cuisine, type and category, then
            // writes the menu with that item to Added.xml. The file is signed before it is read
            // back.
            MenuRepository repository = new MenuRepository("Edited.xml", true);
            MenuItem item = new MenuItem { Name = "Pad Thai", PreprationTime = 20, CookingTime = 10, Cusine = repository.Cusines[0] };
            item.SetItemType(repository.Types[0]);
            item.Category.AddInfo(repository.ItemCategories[0]);
            repository.AddMenuItem(item, "Added.xml");
            SignXml.Sign("Added.xml", TestFolder.PrivateKeyFile);

            MenuItem added = new MenuRepository("Added.xml", false).GetMenuItems("Name='Pad Thai'").Single();
            Assert.Equal("American/20/10/Beef", string.Join("/", added.Cusine, added.PreprationTime, added.CookingTime, added.Category));
            Assert.Equal(14, added.GetId());

            repository.RemoveMenuItem(item, "Removed.xml");
            using (Stream stream = File.OpenRead("Removed.xml"))
            {
                // Reads Removed.xml through the stream constructor. Pad Thai is gone, and the
                // earlier rename shows up as Yellow Dal.
                Assert.Equal(new[] { "Samosa", "Yellow Dal" }, new MenuRepository(stream).GetMenuItems("Category LIKE '%/1/%' and Cusine='1'").Select(i => i.Name));
            }
        }

        [Fact]
        public void VersionsAreReadByNameAndFilter()
        {
            File.WriteAllText("Version.xml", "<DatabaseVersion><Version Id=\"2\" Name=\"Menu\" Link=\"http://localhost/Menu.xml\" /><Version Id=\"5\" Name=\"Program\" Link=\"http://localhost/Setup.exe\" /></DatabaseVersion>");
            VersionRepository repository = new VersionRepository("Version.xml");

            // The name lookup ignores case, so MENU finds the Menu entry. An unknown name returns
            // null rather than throwing.
            Assert.Equal(2, repository.GetVersionItem("MENU").Version);
            Assert.Null(repository.GetVersionItem("Pictures"));
            // GetVersionItems takes a filter expression over the attributes, and only the entry
            // with Id 5 passes Id > 2.
            Assert.Equal("http://localhost/Setup.exe", repository.GetVersionItems("Id > 2").Single().Link);
        }

        [Fact]
        public void MenuIsRefusedWhenMissingUnsignedOrAltered()
        {
            // Cuts out the text from <Signature up to </Menu>. The lines below use it to strip the
            // signature or to double it.
            string signature = menu.Substring(menu.IndexOf("<Signature"), menu.IndexOf("</Menu>") - menu.IndexOf("<Signature"));

            // There are three refusals. Altered content gives a verification message, a removed
            // signature gives InvalidInputFileException, and two signatures give a message about
            // multiple signature.
            Assert.Equal("Signature Verification failed on file Menu.xml", Start(menu.Replace("Name=\"Dal\"", "Name=\"Dhal\"")).Message);
            Assert.IsType<InvalidInputFileException>(Start(menu.Replace(signature, "")));
            Assert.Contains("multiple signature", Start(menu.Replace(signature, signature + signature)).Message);

            File.Delete("Menu.xml");
            // With Menu.xml deleted, the parameterless constructor throws with this message.
            Assert.Equal("Could not find menu.xml!", Assert.ThrowsAny<Exception>(() => new MenuRepository()).Message);
        }

        [Fact]
        public void DuplicateLinkIdsAreRefused()
        {
            // Gives the second Link the same id as the first, so the link ids repeat.
            File.WriteAllText("Menu.xml", menu.Replace("<Link Id=\"2\"", "<Link Id=\"1\""));

            Assert.Equal("Duplicate link information exist in input file", Assert.ThrowsAny<Exception>(() => new MenuRepository("Menu.xml", true)).Message);
        }

        private static Exception Start(string contents)
        {
            File.WriteAllText("Menu.xml", contents);
            return Assert.ThrowsAny<Exception>(() => new MenuRepository());
        }
    }
}
