/*
 * Wraps a Desktop Connector item, passing path, name and folder queries straight through to it,
 * while holding its own id wrapper and type fixed at construction.
 */
namespace Connectivity.Explorer.ConnectedDrive
{
	using System;

	public class Item
	{
		private Autodesk.DesktopConnector.API.Item m_item;
		private byte[] m_icon;

		public readonly ItemId Id;
		public readonly ItemType Type;

		public string FullPath
		{
			get { return m_item.WorkspacePath; }
		}

		public string RelativePath
		{
			get { return m_item.RelativePath; }
		}

		public string Name
		{
			get { return m_item.Name; }
		}

		public bool IsContainer
		{
			get { return m_item.IsFolder; }
		}

		public byte[] Icon
		{
			// The icon is null unless one is given to the constructor or set later.
			get { return m_icon; }
			set { m_icon = value; }
		}

		public Item(Autodesk.DesktopConnector.API.Item item, ItemType type, byte[] icon = null)
		{
			m_item = item;
			Id = new ItemId(item.Id);
			Type = type;
			m_icon = icon;
		}
	}
}
