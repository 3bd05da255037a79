/*
 * Reads a menu-definition XML document once and turns it into menu items, command sites and a list
 * of suppressed item names. Init pulls the document from the settings getter and builds menu items
 * before command sites, because each site resolves its Item names against the menu item
 * dictionary. Invalid or duplicate entries are skipped after a localized warning instead of
 * stopping the load. Callers then read GetCommandSites and GetSuppressMenuItems, which hand back
 * the internal lists themselves.
 */
using Autodesk.Connectivity.Explorer.Extensibility;
using Common;
using Common.Localization;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using static Common.StringExtensions;
using IMessageBoxService = Common.IMessageBoxService;
using ILogger = log4net.ILog;

namespace myMenu.Config
{
    public class ContextMenuXmlReader : IContextMenuXmlReader
    {
        private readonly ISettingsGetter _settingsGetter;
        private readonly IMessageBoxService _messageBoxService;
        /// <summary>
        /// Also acts as the loaded flag: if the getter returns null, it stays null, nothing is
        /// added, and the next Init call tries again.
        /// </summary>
        private XDocument _settings;
        private static readonly ILogger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Keyed by the element name of each child of MenuItem; InitCommandSites looks items up
        /// here by the Name attribute of its Item children.
        /// </summary>
        private readonly Dictionary<string, MenuItem> _menuItems;
        private readonly List<string> _suppressMenuItems;
        private readonly List<CommandSite> _commandSites;
        private readonly Dictionary<string, string> _uiString;
        public ContextMenuXmlReader(ISettingsGetter settingsGetter, IMessageBoxService messageBoxService)
        {
            _commandSites = new List<CommandSite>();
            _menuItems = new Dictionary<string, MenuItem>();
            _suppressMenuItems = new List<string>();
            _settingsGetter = settingsGetter;
            _messageBoxService = messageBoxService;
            // Supplies MSG5 as the caption of every warning and MSG6 to MSG9 as format strings
            // that take the offending Id.
            _uiString = DataStandardLocalization.Instance.UIString;
        }
        public void Init()
        {
            if (_settings == null)
            {
                _settings = _settingsGetter.GetXDocument();
                // Must run before InitCommandSites, otherwise every site would find an empty
                // dictionary and end up with no menu items.
                InitMenuItems();
                InitCommandSites();
                InitSuppressItems();
            }
        }
        private void InitSuppressItems()
        {
            if (_settings == null || _settings.Root == null)
                return;
            var suppressMenuItems = _settings.Root.Element("SuppressMenuItems");
            if (suppressMenuItems == null || string.IsNullOrWhiteSpace(suppressMenuItems.Value))
                return;
            // Line breaks and tabs are removed, but spaces inside the list are kept, so "\n
            // A,B,\n" becomes "  A,B,", is trimmed to "A,B," and splits into A and B, while "A, B"
            // yields "A" and " B".
            var suppressMenuItemsString = suppressMenuItems.Value.Replace("\n", string.Empty)
                .Replace("\r", string.Empty)
                .Replace("\t", string.Empty);
            _suppressMenuItems.AddRange(suppressMenuItemsString.Trim().Split(new[] { ",", }, StringSplitOptions.RemoveEmptyEntries));
        }
        private void InitMenuItems()
        {
            if (_settings == null || _settings.Root == null)
                return;

            var menuItemsElement = _settings.Root.Element("MenuItem");
            if (menuItemsElement == null)
                return;

            // Lazy query, run by the foreach below; missing Description and Hint become empty
            // strings, and NavigationTypes stays null when the attribute is absent.
            var result = menuItemsElement.Elements()
                .Select(menu => new
                {
                    menu,
                    navigationType = menu.Attribute("NavigationTypes")?.Value
                })
                .Select(a => new MenuItem
                {
                    Id = a.menu.Name.ToString(),
                    Description = a.menu.Attribute("Description")?.Value ?? "",
                    MultiSelectEnabled = ((bool?)a.menu.Attribute("MultiSelectEnabled")).GetValueOrDefault(),
                    PSFile = a.menu.Attribute("PSFile")?.Value,
                    Hint = a.menu.Attribute("Hint")?.Value ?? "",
                    Label = a.menu.Attribute("Label")?.Value,
                    Image = a.menu.Attribute("Image")?.Value,
                    ToolbarPaintStyle = (a.menu.Attribute("ToolbarPaintStyle")?.Value
                        ?? "").ToPaintStyle(),
                    NavigationTypes = a.navigationType == null
                        ? null
                        : a.navigationType.Split(new[] { ',', }, StringSplitOptions.RemoveEmptyEntries)
                            .Select(nt => nt.ToSelectionTypeId()).ToList()
                });

            foreach (var item in result)
            {
                // The first definition of an Id wins; later duplicates are reported with MSG6 and
                // dropped.
                if (_menuItems.ContainsKey(item.Id))
                {
                    _messageBoxService.ShowWarning(string.Format(_uiString["MSG6"], item.Id), _uiString["MSG5"]);
                    continue;
                }

                // Label and PSFile are required; an item missing either is reported and never
                // registered, so sites referring to it skip it.
                if (item.Label == null)
                {
                    _messageBoxService.ShowWarning(string.Format(_uiString["MSG7"], item.Id), _uiString["MSG5"]);
                    continue;
                }

                if (item.PSFile == null)
                {
                    _messageBoxService.ShowWarning(string.Format(_uiString["MSG8"], item.Id), _uiString["MSG5"]);
                    continue;
                }

                _menuItems.Add(item.Id, item);
            }
        }
        private void InitCommandSites()
        {
            if (_settings == null || _settings.Root == null)
                return;
            var commandSites = _settings.Root.Element("CommandSite");
            if (commandSites == null)
                return;
            // Each child of CommandSite becomes one site; Item elements without a Name are
            // ignored, and names with no registered menu item are dropped silently.
            var result = commandSites.Elements()
                .Select(s => new
                {
                    s,
                    items = s.Elements("Item")
                        .Where(i => i.Attribute("Name") != null)
                        .Select(i => (string)i.Attribute("Name"))
                })
                .Select(a => new CommandSite
                {
                    Id = a.s.Name.ToString(),
                    Label = a.s.Attribute("Label")?.Value ?? "myMenu",
                    Location = a.s.Attribute("Location") != null
                        ? ((string)a.s.Attribute("Location")).ToCommandSiteLocation()
                        : null,
                    DeployAsPulldown = ((bool?)a.s.Attribute("DeployAsPullDown")).GetValueOrDefault(),
                    MenuItems = a.items
                        .Where(i => _menuItems.ContainsKey(i))
                        .Select(m => _menuItems[m]).ToList()
                });

            foreach (var commandSite in result)
            {
                // Location is null when the attribute is absent or its conversion yields null;
                // such sites are reported with MSG9 and left out.
                if (commandSite.Location == null)
                {
                    _messageBoxService.ShowWarning(string.Format(_uiString["MSG9"], commandSite.Id), _uiString["MSG5"]);
                    continue;
                }
                _commandSites.Add(commandSite);
            }
        }
        public IEnumerable<CommandSite> GetCommandSites()
        {
            return _commandSites;
        }
        public List<string> GetSuppressMenuItems()
        {
            return _suppressMenuItems;
        }
    }
}
