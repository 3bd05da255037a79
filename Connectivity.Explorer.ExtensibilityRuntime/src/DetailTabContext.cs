/*
 * Context handed to an extension's tab when the selection changes. The user control, the selected
 * object and the navigation selection set are captured at construction. SelectedObject and
 * NavSelectionSet are converted through CommandContext on every read, and Application returns a
 * new wrapper each time.
 */
using System.Windows.Forms;

using Connectivity.Explorer.Framework;

using Autodesk.Connectivity.Explorer.Extensibility;

namespace Connectivity.Explorer.ExtensibilityRuntime
{
	class DetailTabContext : IDetailTabContext
	{
		private IExplorerObject m_explorerObject;
		private UserControl m_controlInstance;
		private ExplorerSelectionSet m_navSelectionSet;

		public DetailTabContext(UserControl instance, IExplorerObject selectedObject)
		{
			m_explorerObject = selectedObject;
			m_controlInstance = instance;
			// The navigation selection is read from a new command context at construction, so
			// later navigation does not change what this instance returns.
			ExplorerCommandContext cmdContext = new ExplorerCommandContext(false);
			m_navSelectionSet = cmdContext.NavSelectionSet;
		}

		#region IDetailTabContext Implementation
		public IApplication Application
		{
			get
			{
				return new Application();
			}
		}

		public ISelection SelectedObject
		{
			get
			{
				return CommandContext.CreateVaultObject(m_explorerObject);
			}
		}

		public System.Collections.Generic.IEnumerable<ISelection> NavSelectionSet
		{
			get
			{
				return CommandContext.CreateSelectionSet(m_navSelectionSet);
			}
		}

		public UserControl UserControl
		{
			get
			{
				return m_controlInstance;
			}
		}

		/// <summary>
		/// Refreshes this view of information
		/// </summary>
		public void Refresh()
		{
			// Runs the explorer's RefreshCommand against a new command context, rather than
			// refreshing only this tab.
			RefreshCommand cmd = new RefreshCommand();
			cmd.OnExecute(new ExplorerCommandContext(false));
		}
		#endregion
	}
}
