/*
 * Wraps a Desktop Connector drive, exposing its name and a root Item built once at construction
 * with the drive type and the drive's icon.
 */
namespace Connectivity.Explorer.ConnectedDrive
{
	public class Drive
	{
		private Autodesk.DesktopConnector.API.Drive m_dataSource;
		private Item m_root;

		public Item Root
		{
			get { return m_root; }
		}

		public string Name
		{
			get { return m_dataSource.Name; }
		}

		internal Drive(Autodesk.DesktopConnector.API.Drive ds)
		{
			m_dataSource = ds;
			m_root = new Item(ds.Root, ItemType.Drive, ds.Icon);
		}
	}
}
