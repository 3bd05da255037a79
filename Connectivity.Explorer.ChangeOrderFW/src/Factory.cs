/*
 * Loads and unloads the change-order plugin for the explorer. Initialize creates the shared plugin
 * on first use, initializes it on every call, and registers each object type it exposes with the
 * explorer's type manager. Uninitialize forwards to the plugin only if one was created.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Autodesk.Connectivity.WebServicesTools;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.ChangeOrderFW
{
	public class Factory
	{
		private static VaultApplicationPlugin m_coVaultPlugin = null;
		
		#region Explorer Extension Methods
		/// <summary>
		///Loads the DLL.  Loads the Explorer Object Types
		/// </summary>
		public static void Initialize()
		{

			if(m_coVaultPlugin == null)
			{
				m_coVaultPlugin = new VaultApplicationPlugin();
			}
			m_coVaultPlugin.Initialize();

			//*************************************************************
			//Add Explorer Types
			ArrayList newTypes = m_coVaultPlugin.ExplorerObjectTypes;
			if(newTypes != null)
			{
				for(int i=0;i<newTypes.Count;i++)
				{
					// Entries that are not IExplorerObjectType become null through the as cast and
					// are skipped.
					IExplorerObjectType type = newTypes[i] as IExplorerObjectType;
					if(type!=null)
					{
						ExplorerApp.Application.ExplorerTypeManager.Register(type);
					}
				}
			}                     
		}

		/// <summary>
		/// Unloads the DLL
		/// </summary>
		public static void Uninitialize()
		{
			if(m_coVaultPlugin == null)
			{
				return;
			}
			m_coVaultPlugin.Uninitialize();
		}	
		#endregion
	}
}
