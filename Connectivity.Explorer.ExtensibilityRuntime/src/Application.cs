/*
 * Exposes the host explorer to extensions through IApplication, and holds no state of its own
 * apart from the two command events. Every property reads live values from the
 * VaultExplorerAppBase and ConnectionManager singletons or from TabManager.TabHosts on each call.
 * Icon and GetIconAsIntPtr are the only members that tolerate a missing application instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Autodesk.Connectivity.Explorer.Extensibility;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.ExtensibilityRuntime
{
	class Application : IApplication
	{
		public Application()
		{
		}

		public Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection Connection
		{
			get
			{
				return ConnectionManager.Instance.Connection;
			}
		}

		public string Name
		{
			get
			{
				return VaultExplorerAppBase.Instance.Name;
			}
		}
		
		public string Title
		{
			get
			{
				return VaultExplorerAppBase.Instance.Title;
			}
		}

		public Icon Icon
		{
			get
			{
                var explorerApp = VaultExplorerAppBase.Instance;
                return explorerApp == null ? null : explorerApp.ExplorerIcon;
            }
		}

		public IntPtr GetIconAsIntPtr()
		{
            var explorerApp = VaultExplorerAppBase.Instance;
            // Returns the native icon handle, or IntPtr.Zero when either the application instance
            // or its icon is missing.
            return explorerApp != null && explorerApp.ExplorerIcon != null ? explorerApp.ExplorerIcon.Handle : IntPtr.Zero;
        }

		public System.Version Version
		{
			get
			{
				return new System.Version(VaultExplorerAppBase.Instance.ProductVersion);
			}
		}

		public event EventHandler<CommandBeginEventArgs> CommandBegin;
		public event EventHandler<CommandEndEventArgs> CommandEnd;

		public System.Collections.Generic.IEnumerable<string> CommandIds
		{
			get
			{
				return VaultExplorerAppBase.Instance.CommandConfiguration.CommandIds;
			}
		}

		public System.Collections.Generic.IEnumerable<string> TabPageIds
		{
			get
			{
				List<string> tabIds = new List<string>();
				// Builds a fresh list on every read by joining the tab names of every host in
				// dictionary order; a name used by two hosts appears twice.
				foreach(string tabHostName in TabManager.TabHosts.Keys)
				{
					ICommandExtensionTabHost tabHost = TabManager.TabHosts[tabHostName];
					tabIds.AddRange(tabHost.ExistingTabNames);
				}
				return tabIds;
			}
		}

		public void FireCommandBeginEvent(string commandClassName)
		{
			try
			{
				// With no subscribers nothing is raised. A subscriber that throws stops the rest
				// of the multicast list, and the exception is dropped so the command caller goes
				// on.
				if (CommandBegin != null)
				{
					CommandBegin(this, new CommandBeginEventArgs(commandClassName));
				}
			}
			catch { }
		}

		public void FireCommandEndEvent(string commandClassName)
		{
			try
			{
				if (CommandEnd != null)
				{
					CommandEnd(this, new CommandEndEventArgs(commandClassName));
				}
			}
			catch { }

		}
	}
}
