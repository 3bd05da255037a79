/*
 * Wraps another config reader and expands any command site aimed at custom entities into one site
 * per matching custom entity definition. The hide list passes straight through; only the site list
 * is rewritten. Sites are read from the wrapped reader, then each site whose location class is
 * "CUSTENT" is looked up by its subtype in the definition database. Each resulting site gets
 * copies of its menu items, whose navigation types are likewise replaced by the names of matching
 * definitions. Other sites keep their place and identity in the returned list.
 */
using System.Collections.Generic;
using Autodesk.Connectivity.Explorer.Extensibility;
using Common.Vault;

namespace myMenu.Config
{
	public class ConfigReaderDecorator : IConfigReader
	{
		private readonly ICustomEntityDefinitionDatabase _customEntityDefinitionDatabase;
		private readonly IConfigReader _baseConfigReader;


		public ConfigReaderDecorator(IConfigReader baseConfigReader, ICustomEntityDefinitionDatabase customEntityDefinitionDatabase)
		{
			_baseConfigReader = baseConfigReader;
			_customEntityDefinitionDatabase = customEntityDefinitionDatabase;
		}

		public IEnumerable<CommandSite> GetSitesAndCommandsFromMenuConfig()
		{
			var sites = _baseConfigReader.GetSitesAndCommandsFromMenuConfig();
			return GetCustomEntitySites(sites);
		}

		public IEnumerable<string> GetCommandsToHideFromMenuConfig()
		{
			return _baseConfigReader.GetCommandsToHideFromMenuConfig();
		}

		private IEnumerable<CommandSite> GetCustomEntitySites(IEnumerable<CommandSite> sites)
		{
			List<CommandSite> newList = new List<CommandSite>();
			foreach (var commandSite in sites)
			{
				// A site with no Location is passed through unchanged. A CUSTENT site whose
				// subtype matches three definitions becomes three sites; if it matches none, the
				// site is dropped from the result.
				if (commandSite.Location != null && string.Equals(commandSite.Location.EntityClassId, "CUSTENT"))
				{

					var customEntityDefs = _customEntityDefinitionDatabase.GetEntityTypes(commandSite.Location.EntityClassSubType);

					foreach (var entityDef in customEntityDefs)
					{
						var customEntCommandSite = new CustentCommandSite(commandSite, entityDef.Name);
						// Must run before MenuItems is reassigned below, since GetCustomMenuItems
						// reads the items the new site currently carries.
						var menuItems = GetCustomMenuItems(customEntCommandSite);
						customEntCommandSite.MenuItems = menuItems;
						newList.Add(customEntCommandSite);
					}
				}
				else
				{
					newList.Add(commandSite);
				}
			}
			return newList;
		}

		private List<MenuItem> GetCustomMenuItems(CustentCommandSite customEntCommandSite)
		{
			List<MenuItem> newMenuItems = new List<MenuItem>();
			foreach (var menuItem in customEntCommandSite.MenuItems)
			{
				// NavigationTypes starts empty so only the expanded types end up in it; an item
				// whose navigation subtypes match no definition keeps an empty list.
				var customEntMenuItem = new CustentMenuItem(menuItem) { NavigationTypes = new List<SelectionTypeId>() };
				foreach (var navType in menuItem.NavigationTypes)
				{
					GetCustomNavigationTypes(navType, customEntMenuItem);
				}
				newMenuItems.Add(customEntMenuItem);
			}
			return newMenuItems;
		}

		private void GetCustomNavigationTypes(SelectionTypeId navType, CustentMenuItem newMenuItem)
		{
			var customEntDefs = _customEntityDefinitionDatabase.GetEntityTypes(navType.EntityClassSubType);
			foreach (var definition in customEntDefs)
			{
				// Each definition name becomes its own selection type, so a navigation type
				// matching two definitions adds two entries.
				newMenuItem.NavigationTypes.Add(new SelectionTypeId(definition.Name));
			}
		}
	}
}
