/*
 * Wraps one Connected Drive Item as the value stored in a tree row; ToString supplies the shown
 * name, and Broken marks an item whose children failed to load so it can no longer be selected.
 */
namespace Connectivity.Explorer.ConnectedDrive
{
	public class AutodeskDriveBrowserDialogListNode
	{
		#region AutodeskDriveBrowserDialogListNode private members
		private readonly Item m_item;
		private bool m_broken;
		#endregion

		#region AutodeskDriveBrowserDialogListNode public members
		public string Name { get { return m_item.Name; } }
		public ItemId Id { get { return m_item.Id; } }
		public Item Item { get {return m_item;} }
		public bool Broken { get { return m_broken; } set { m_broken = value; }}
		public string FullPath { get {return m_item?.FullPath; }}
		#endregion

		public AutodeskDriveBrowserDialogListNode(Item item)
		{
			m_item = item;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
