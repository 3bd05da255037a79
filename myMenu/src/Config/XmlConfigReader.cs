/*
 * Reads menu configuration through an IContextMenuXmlReader and calls its Init before each query.
 * Sites whose location entity class is "CUSTENT" get their menu items' navigation types rewritten
 * in place with localized subtype names. The full list is then returned.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.Explorer.Extensibility;
using Common;

namespace myMenu.Config
{
    public class XmlConfigReader : IConfigReader
    {
        private readonly IContextMenuXmlReader _contextMenuXmlReader;
        
        public XmlConfigReader(IContextMenuXmlReader contextMenuXmlReader)
        {
            _contextMenuXmlReader = contextMenuXmlReader;
        }

        public IEnumerable<CommandSite> GetSitesAndCommandsFromMenuConfig()
        {
            _contextMenuXmlReader.Init();
            var commandSites = _contextMenuXmlReader.GetCommandSites().ToList();
            // Filters the list already built, so the sites changed below are the same objects that
            // are returned.
            var custCommandSites = commandSites.Where(cmdSite => cmdSite.Location.EntityClassId == "CUSTENT");
            foreach (var custCommandSite in custCommandSites)
            {
                LocalizeNavigationTypes(custCommandSite);
            }
            return commandSites;
        }

        public IEnumerable<string> GetCommandsToHideFromMenuConfig()
        {
            _contextMenuXmlReader.Init();
            return _contextMenuXmlReader.GetSuppressMenuItems();
        }

        private void LocalizeNavigationTypes(CommandSite cmdSite)
        {
            foreach (var menuItem in cmdSite.MenuItems)
            {
                // Replacements are gathered first because removing from or adding to
                // NavigationTypes while the inner loop enumerates it would throw.
                var replacementNavigationTypes = new Dictionary<SelectionTypeId, SelectionTypeId>();
                foreach (var navType in menuItem.NavigationTypes)
                {
                    var localized = navType.EntityClassSubType.Localize();
                    // Only subtypes whose Localize() result differs from the original are
                    // replaced, and unchanged ones keep their position.
                    if (localized != navType.EntityClassSubType)
                    {
                        replacementNavigationTypes.Add(navType, new SelectionTypeId(localized));
                    }
                }
                foreach (var pair in replacementNavigationTypes)
                {
                    // Replaced entries move to the end of the list, so localized types come after
                    // the untouched ones.
                    menuItem.NavigationTypes.Remove(pair.Key);
                    menuItem.NavigationTypes.Add(pair.Value);
                }
            }
        }
    }
}
