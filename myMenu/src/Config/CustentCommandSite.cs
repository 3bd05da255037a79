/*
 * Adapts a configured command site to one custom entity definition. The label and pulldown flag
 * come from the wrapped site, and the location pairs the given entity definition name with the
 * wrapped location's type. The menu items are copied into CustentMenuItem wrappers so they can be
 * changed on their own.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.Explorer.Extensibility;

namespace myMenu.Config
{
    public class CustentCommandSite : CommandSite
    {
        private readonly CommandSite _cmdCommandSite;
        private readonly string _entityDefName;
        /// <summary>
        /// Every instance shares this counter, and each Id read advances it, so repeated reads
        /// differ: a wrapped Id of "Site" yields "Site0", then "Site1".
        /// </summary>
        private static int _id;

        private List<MenuItem> _menuItems;

        public CustentCommandSite(CommandSite cmdCommandSite, string entityDefName)
        {
            _cmdCommandSite = cmdCommandSite;
            _entityDefName = entityDefName;
            _menuItems = _cmdCommandSite.MenuItems == null
                ? new List<MenuItem>()
                : new List<MenuItem>(_cmdCommandSite.MenuItems.Select(m => new CustentMenuItem(m)));
        }

        public override string Id
        {
            get { return _cmdCommandSite.Id + (_id++); }
        }

        public override string Label
        {
            get { return _cmdCommandSite.Label; }
        }

        public override bool DeployAsPulldown
        {
            get { return _cmdCommandSite.DeployAsPulldown; }
        }

        public override List<MenuItem> MenuItems
        {
            get { return _menuItems; }
            set { _menuItems = value; }
        }

        public override CommandSiteLocation Location
        {
            get
            {
                return new CommandSiteLocation(_entityDefName, _cmdCommandSite.Location.Type);
            }
        }
    }
}
