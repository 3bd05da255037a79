/*
 * Lazily created singleton that places extension detail tabs into the explorer's tab hosts and
 * remembers them by id. RegisterDetailPaneTab builds the id from company, product and tab id,
 * stores the tab, then adds or replaces a page on the host chosen by the tab's selection type.
 * TabEventDispatcher later reads the map to route selection changes to the right tab.
 * RegisterHiddenTypes sets which custom entity types the custom entity host hides.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document;
using Connectivity.Application.VaultBase;

using Autodesk.Connectivity.Explorer.Extensibility;
using Autodesk.Connectivity.Extensibility.Framework;

namespace Connectivity.Explorer.ExtensibilityRuntime
{
	class DetailPaneTabExtensionManager
	{
		private const string CUSTOMENTITY_TAB_HOST_NAME = "Custom Entity";
		/// <summary>
		/// Dictionary.Add is used on this map, so registering a second tab with the same company,
		/// product and tab id throws ArgumentException.
		/// </summary>
		private Dictionary<string, DetailPaneTab> mIdToDetailPaneTabMap = new Dictionary<string, DetailPaneTab>();
		private ICommandExtensionTabEventDispatcher mDispatcher;

		/// <summary>
		/// Singleton
		/// </summary>
		static DetailPaneTabExtensionManager msTheDetailPaneTabExtensionManager;

		private DetailPaneTabExtensionManager()
		{
		}

		/// <summary>
		/// Singleton
		/// </summary>
		static public DetailPaneTabExtensionManager Instance
		{
			get
			{
				if (msTheDetailPaneTabExtensionManager == null)
				{
					msTheDetailPaneTabExtensionManager = new DetailPaneTabExtensionManager();
				}
				return msTheDetailPaneTabExtensionManager;
			}
		}

		public Dictionary<string, DetailPaneTab> IdToDetailPaneTabMap
		{
			get
			{
				return mIdToDetailPaneTabMap;
			}
		}

		/// <summary>
		/// The four built-in types are matched by equality first, and then any type whose entity
		/// class id is "CUSTENT" goes to the custom entity host. Every other type gives an empty
		/// string.
		/// </summary>
		public string SelectionTypeIdToTabHostName(SelectionTypeId selectionType)
		{
			if (selectionType == SelectionTypeId.Item)
			{
				return "Item";
			}
			else if (selectionType == SelectionTypeId.ChangeOrder)
			{
				return "ChangeOrder";
			}
			else if (selectionType == SelectionTypeId.File)
			{
				return "File";
			}
			else if (selectionType == SelectionTypeId.Folder)
			{
				return "Folder";
			}
			else if (selectionType.EntityClassId == "CUSTENT")
			{
				return CUSTOMENTITY_TAB_HOST_NAME;
			}
			else
			{
				return String.Empty;
			}
		}

		public void RegisterDetailPaneTab(ExtensionApplication extApp, DetailPaneTab tab)
		{
			// Construct the unique name from the product name and company name.
			string identifier = string.Format("{0}.{1}.{2}", 
				extApp.Extension.ExtensionAssembly.Company, 
				extApp.Extension.ExtensionAssembly.ProductName,
				tab.Id);

			//Keep around for sending selection changed events
			IdToDetailPaneTabMap.Add(identifier, tab);

			//All extension tabs share a common dispatcher
			mDispatcher = new TabEventDispatcher();

			//adding tabs to the detail pane
			string tabHostName = SelectionTypeIdToTabHostName(tab.SelectionTypeId);
			// When no host is registered under that name, the tab stays in the map but no page is
			// added.
			if (TabManager.TabHosts.ContainsKey(tabHostName))
			{
				ICommandExtensionTabHost tabHost = TabManager.TabHosts[tabHostName];
				// A page is replaced only when Replaces names an existing tab on that host;
				// otherwise a new page is added for the tab's entity subtype.
				if (tabHost.ExistingTabNames.Contains(tab.Replaces) == true)
				{
					tabHost.ReplaceTabPage(tab.Replaces, identifier, tab.Label, tab.UserControlType, mDispatcher);
				}
				else
				{
					tabHost.AddTabPage(identifier, tab.Label, tab.UserControlType, tab.SelectionTypeId.EntityClassSubType, mDispatcher);
				}
			}
		}

		public void RegisterHiddenTypes(IEnumerable<string> entityTypeNames)
		{
			// Count() and ToArray() each enumerate the sequence, so a deferred query passed in
			// runs twice.
			if (entityTypeNames == null || entityTypeNames.Count() <= 0)
				return;
			if (TabManager.TabHosts.ContainsKey(CUSTOMENTITY_TAB_HOST_NAME))
			{
				TabManager.TabHosts[CUSTOMENTITY_TAB_HOST_NAME].HiddenEntityTypes = entityTypeNames.ToArray();
			}
		}
	}
}
