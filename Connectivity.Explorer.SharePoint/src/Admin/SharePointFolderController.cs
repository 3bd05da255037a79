using Connectivity.Services.SharePoint;
using System.Collections.Generic;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.SharePoint.Admin
{
	public class SharePointFolderController : ISharePointFolderController
	{
		private List<SharePointFolder> m_allSPFolders;
		/// <summary>
		/// Gets all the SharePoint folders.
		/// </summary>
		/// <returns>List that contains SharePoint folders type.</returns>
		public List<SharePointFolder> GetAllFolders()
		{
			// Each call reloads the list from the server over the current connection, replacing
			// any cached copy.
			m_allSPFolders = new List<SharePointFolder>(FolderServices.Instance.GetAllSharePointFolders(ConnectionManager.Instance.Connection));
			if (m_allSPFolders != null && m_allSPFolders.Count > 0)
				m_allSPFolders.Sort();
			return m_allSPFolders;
		}

		/// <summary>
		/// Sets all the SharePoint folders.
		/// </summary>
		/// <param name="modifiedFolders">List that contains the new SharePoint-folder.</param>
		/// <returns>List that contains SharePoint folders type.</returns>
		public List<SharePointFolder> SetAllFolders(List<SharePointFolder> modifiedFolders)
		{
			m_allSPFolders = new List<SharePointFolder>();
			// The server's returned list, not the modified list passed in, becomes the cached
			// state and the result.
			m_allSPFolders.AddRange(FolderServices.Instance.SetAllSharePointFolders(ConnectionManager.Instance.Connection, modifiedFolders.ToArray()));
			if (m_allSPFolders != null && m_allSPFolders.Count > 0)
				m_allSPFolders.Sort();
			return m_allSPFolders;
		}
	}
}
