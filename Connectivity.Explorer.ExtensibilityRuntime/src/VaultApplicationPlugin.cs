/*
 * Plugs the extension runtime into the application's plugin lifecycle. Initialize subscribes to
 * connection sign-in and sign-out, creates the CommandHost and registers it as the ICommandEvents
 * and ICustomEntityHandler service. LoadComplete then initializes the host and records a waypoint.
 * It relies on Initialize having created the host. Uninitialize closes the host and drops it.
 * Sign-in and sign-out events forward to the host's LoggedIn and LoggedOut. The three ArrayList
 * properties contribute no explorer object types, navigation items or administration tabs.
 */
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Connectivity.Explorer.ExtensibilityRuntime
{
    public class VaultApplicationPlugin : IVaultApplicationBasePlugin
    {        
        public const string ExtensionSubFolderName = "Extensions";
        
        public VaultApplicationPlugin()
        {
        }
        
        private Connectivity.Application.VaultBase.ApplicationClass VaultExplorerAppBase
        {
        	get 
        	{
        		return Connectivity.Application.VaultBase.VaultExplorerAppBase.Instance;
        	}
        }

        #region Implementation of IVaultApplicationBasePlugin

        public void Initialize()
        {
            // Any exception during setup is caught so that plugin loading goes on; m_commandHost
            // may then be null.
            try
            {
                ConnectionManager.Instance.OnSignIn += this.OnVaultSignIn;
                ConnectionManager.Instance.OnSignOut += this.OnVaultSignOut;
                this.m_commandHost = new CommandHost();
                Connectivity.Common.CommonApp.Instance.Services.Add<ICommandEvents>(this.m_commandHost);
                Connectivity.Common.CommonApp.Instance.Services.Add<ICustomEntityHandler>(this.m_commandHost);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        public void LoadComplete()
        {
            // Host initialization must come before the IsAssemblyLoaded query below.
            m_commandHost.Initialize();

			// Waypoint for adoption.
            string assemblyName = "dataStandard4Vault";
            // The single attribute reports whether the host has loaded the named assembly.
            List<CIPService.AttributeWithValue> attributes = new List<CIPService.AttributeWithValue> { new CIPService.AttributeWithValue("Vault.DataStandard.Loaded", m_commandHost.IsAssemblyLoaded(assemblyName)) };
            Explorer.Framework.CIPService.GetInstance().RecordWaypoint("Vault.DataStandard", null, attributes);
        }

        public void Uninitialize()
        {	
        	// The null check keeps Uninitialize harmless if Initialize failed or Uninitialize has
        	// already run.
        	if (m_commandHost != null)
        	{
				m_commandHost.Closing();
				m_commandHost = null;
			}
        }

        public ArrayList ExplorerObjectTypes
        {
            get 
            {
                // A new empty list on each read means this plugin adds no types here.
                return new ArrayList();
            }
        }
        
        public ArrayList NavigationItems
        {
        	get
        	{
                return new ArrayList();
        	}
        }

        public ArrayList AdministrationTabs
		{
		    get
		    {                                  
                return new ArrayList();
			}
		}        

        #endregion

        #region Event Handlers

        private void OnVaultSignIn(object sender, Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.ConnectionEventArgs e)
        {
            m_commandHost.LoggedIn();
        }

        private void OnVaultSignOut (object sender, Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.ConnectionEventArgs e)
        {
        	if (m_commandHost != null)
            	m_commandHost.LoggedOut();
        }        

        #endregion

        #region Member Variables

		/// <summary>
		/// Created in Initialize and set to null in Uninitialize. All the lifecycle and sign-in/out
		/// handlers reach the extensions through it.
		/// </summary>
		private CommandHost m_commandHost;

		#endregion
		
    }
}
