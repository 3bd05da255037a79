/*
 * Tests the menu configuration reader and the extension loader without a UI. The first test feeds
 * an XML document through a settings stub and records warnings through a message stub. It checks
 * that a complete item and site are parsed, and that an item without a script and a site with an
 * unknown location are dropped with one warning each. The second test writes a malformed extension
 * file into the extensions folder and checks that it is reported by file path while the valid
 * extension still loads. That file is deleted afterwards whether the test passes or fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Connectivity.Explorer.Extensibility;
using Autodesk.Connectivity.Extensibility.Framework;
using myMenu.Config;
using Xunit;

namespace ExplorerExtensions.Tests
{
    public class MenuRuleTests
    {
        /// <summary>
        /// Hands the reader a fixed document, so the test controls exactly which menu definitions
        /// are read.
        /// </summary>
        private class Settings : ISettingsGetter
        {
            public XDocument Document;
            public XDocument GetXDocument() { return Document; }
        }

        /// <summary>
        /// Only warnings are recorded, in the order raised; ShowMessage discards its input.
        /// </summary>
        private class Messages : Common.IMessageBoxService
        {
            public readonly List<string> Warnings = new List<string>();
            public void ShowMessage(string message, string caption) { }
            public void ShowWarning(string message, string caption) { Warnings.Add(message); }
        }

        [Fact]
        public void MenuDefinitions_LeaveOutIncompleteItemsAndSitesWithWarnings()
        {
            // Good has a label, script, navigation types and multi-select; NoScript lacks PSFile;
            // Nowhere names a location that does not exist. The suppress list is wrapped in a
            // newline, tab and carriage return to test trimming.
            Settings settings = new Settings { Document = XDocument.Parse(
                "<MenuDefinitions><MenuItem>" +
                "<Good Label='Good' PSFile='good.ps1' NavigationTypes='File,Folder' MultiSelectEnabled='true' />" +
                "<NoScript Label='No script' />" +
                "</MenuItem><CommandSite>" +
                "<Site Label='Site' Location='ActionsMenu'><Item Name='Good' /><Item Name='NoScript' /></Site>" +
                "<Nowhere Location='NoSuchMenu'><Item Name='Good' /></Nowhere>" +
                "</CommandSite><SuppressMenuItems>\n\tVault.Exit,Vault.SignOut\r\n</SuppressMenuItems></MenuDefinitions>") };
            Messages messages = new Messages();
            XmlConfigReader reader = new XmlConfigReader(new ContextMenuXmlReader(settings, messages));

            // Single only holds if the Nowhere site is dropped entirely and only Site remains.
            myMenu.Config.CommandSite site = reader.GetSitesAndCommandsFromMenuConfig().Single();

            Assert.Equal("Site", site.Id);
            // Assert.Same shows the location resolves to the shared ActionsMenu instance, not an
            // equal copy.
            Assert.Same(CommandSiteLocation.ActionsMenu, site.Location);
            // The site lists both items, so Single proves NoScript was left out of it.
            myMenu.Config.MenuItem item = site.MenuItems.Single();
            Assert.Equal("Good", item.Id);
            Assert.True(item.MultiSelectEnabled);
            Assert.Equal(new[] { SelectionTypeId.File, SelectionTypeId.Folder }, item.NavigationTypes);
            // Exactly two warnings: the one for the incomplete item comes before the one for the
            // site with the unknown location.
            Assert.Equal(2, messages.Warnings.Count);
            Assert.Contains("NoScript", messages.Warnings[0]);
            Assert.Contains("Nowhere", messages.Warnings[1]);
            // The surrounding whitespace is trimmed and the comma-separated names come back in
            // document order.
            Assert.Equal(new[] { "Vault.Exit", "Vault.SignOut" }, reader.GetCommandsToHideFromMenuConfig());
        }

        [Fact]
        public void ExtensionLoader_ReportsABrokenExtensionAndStillLoadsTheOthers()
        {
            string broken = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ExtensionLoader.ExtensionsFolderName, "Broken.xml");
            // Truncated XML that cannot be parsed, placed in the same folder the loader reads.
            File.WriteAllText(broken, "<extension type=");
            try
            {
                ExtensionLoader loader = new ExtensionLoader();
                List<Extension<IExplorerExtension>> extensions = loader.LoadExtensions<IExplorerExtension>();

                // NewInstance(null) builds the one remaining extension, which must be the menu
                // extension.
                Assert.Equal("ExplorerExtension.MenuExtension", extensions.Single().NewInstance(null).GetType().FullName);
                Assert.Equal(broken, loader.Exceptions.Single().ExtensionFile);
            }
            finally
            {
                // Deleted in finally so later loads of the same folder do not meet the broken
                // file.
                File.Delete(broken);
            }
        }
    }
}
