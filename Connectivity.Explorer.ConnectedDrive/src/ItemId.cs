/*
 * Wraps a Desktop Connector item id and exposes the underlying id only inside this assembly.
 */
namespace Connectivity.Explorer.ConnectedDrive
{
	public class ItemId
	{
		private Autodesk.DesktopConnector.API.ItemId m_itemId;

		internal Autodesk.DesktopConnector.API.ItemId ItemId_
		{
			get { return m_itemId; }
		}

		internal ItemId(Autodesk.DesktopConnector.API.ItemId itemId)
		{
			m_itemId = itemId;
		}
	}
}
