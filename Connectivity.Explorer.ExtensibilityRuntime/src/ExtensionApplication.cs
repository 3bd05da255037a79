/*
 * Hosts a single loaded extension. The constructor creates the extension instance and one
 * Application object, and every later call forwards to that instance. Each call catches all
 * exceptions from the extension, so a failing extension cannot break the host. The query methods
 * then return null, and callers must handle it. Closing clears m_application. After that, the
 * command begin and end calls fail inside their catch blocks and have no effect.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Autodesk.Connectivity.Explorer.Extensibility;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.ExtensibilityRuntime
{
	using ExensionContainerType = Autodesk.Connectivity.Extensibility.Framework.Extension<Autodesk.Connectivity.Explorer.Extensibility.IExplorerExtension>; 
	
    internal class ExtensionApplication
    {
        public ExensionContainerType Extension { get; private set; }

        public ExtensionApplication(ExensionContainerType extension) 
        {
        	this.Extension = extension;
        	// The instance is created once here and kept for the lifetime of this wrapper.
        	m_clientExtension = extension.NewInstance(null);
            m_application = new Application();
        }
        
		public Assembly Assembly
		{ 
		    get 
		    { 
		        // The assembly comes from the instance's runtime type, not from the Extension
		        // container.
		        Type type = m_clientExtension.GetType();
		    	return type.Assembly;
		    } 
		}
		
		public void Initialize()
		{
			try
			{
		        m_clientExtension.OnStartup(m_application);
			}
			catch
			{
			}
		}

		public IEnumerable<CommandSite> CommandSites()
		{
			try
			{
				return m_clientExtension.CommandSites();
			}
			catch
			{
			}
			
			return null;
		}

		public IEnumerable<CustomEntityHandler> CustomEntityHandlers()
		{
			try
			{
				return m_clientExtension.CustomEntityHandlers();
			}
			catch
			{
			}
			
			return null;
		}
		
		internal IEnumerable<string> HiddenCommands()
		{
			try
			{
				return m_clientExtension.HiddenCommands();
			}
			catch
			{
			}
			
			return null;
		}

        public IEnumerable<DetailPaneTab> FileDetailTabs()
        {
			try
			{
				return m_clientExtension.DetailTabs();
			}
			catch
			{
			}
			
			return null;
        }
		
		public void Closing()
		{
			try
			{
				m_clientExtension.OnShutdown(m_application);
			}
			catch
			{
			}
			// Cleared after OnShutdown so the extension gets the same Application object it saw at
			// startup.
			m_application = null;
		}

		public void OnLoggedIn()
		{
			try
			{
				m_clientExtension.OnLogOn(m_application);
			}
			catch
			{
			}
		}
		
		public void OnLoggedOut()
		{
			try
			{
				m_clientExtension.OnLogOff(m_application);
			}
			catch
			{
			}
		}

		public void OnCommandBegin(string commandId)
		{
			try
			{
				m_application.FireCommandBeginEvent(commandId);
			}
			catch
			{
			}
		}

		public void OnCommandEnd(string commandId)
		{
			try
			{
				m_application.FireCommandEndEvent(commandId);
			}
			catch
			{
			}
		}

        private IExplorerExtension m_clientExtension;
		private Application m_application;
	}
}
