/*
 * Routes a tab host's selection change to the extension tab registered under the given id,
 * wrapping the control and selected object in a new DetailTabContext. Ids missing from the
 * manager's map are ignored.
 */
using System.Windows.Forms;

using Autodesk.Connectivity.Explorer.Extensibility;

using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.ExtensibilityRuntime
{
	class TabEventDispatcher : ICommandExtensionTabEventDispatcher
	{
		public void SendSelectionChanged(string id, UserControl userControlInstance, IExplorerObject selectedObject)
		{
			if (DetailPaneTabExtensionManager.Instance.IdToDetailPaneTabMap.ContainsKey(id))
			{
				DetailPaneTab detailPaneTab = DetailPaneTabExtensionManager.Instance.IdToDetailPaneTabMap[id];
				DetailTabContext detailTabContext = new DetailTabContext(userControlInstance, selectedObject);
				detailPaneTab.SendSelectionChanged(detailTabContext);
			}
		}
	}
}
