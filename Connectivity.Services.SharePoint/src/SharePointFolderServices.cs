using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Services.SharePoint
{
    /// <summary>
    /// Static class to access SharePoint folder services
    /// </summary>
    public static class FolderServices
    {
        private static SharePointFolders m_service;
        public static SharePointFolders Instance
        {
            get
            {
                // The instance is created on first access and reused on every later access.
                if (m_service == null)
                {
                    m_service = new SharePointFolders();
                }
                return m_service;
            }
        }
    }

    /// <summary>
    /// Folder services class for SharePoint folders.
    /// </summary>
    public class SharePointFolders
    {
        public SharePointFolders()
        {
        }

        /// <summary>
        /// The result is never null. A null reply from the server becomes an empty array.
        /// </summary>
        public SharePointFolder[] GetAllSharePointFolders(Connection vdfConn)
        {
            //call the share point service to retrieve all
            //share point folders that are currently stored on the server.
            var folders = vdfConn.WebServiceManager.SharePointService.GetAllSharePointFolders();

            //initialize an array of the sharepointfolders
            SharePointFolder[] shareFolders = new SharePointFolder[] { };

            //if an array was returned
            if (folders != null)
            {
                //create a new array of the appropriate length
                shareFolders = new SharePointFolder[folders.Length];

                //store each item from the folders to the shareFolders
                for (int i = 0; i < folders.Length; i++)
                {
                    // Each wrapper shares the server's proxy object, so edits to it change that
                    // returned object directly.
                    shareFolders[i] = new SharePointFolder(folders[i]);
                }
            }

            //return the shareFolder array
            return shareFolders;
        }

        /// <summary>
        /// The whole server list is replaced with the given folders. The result wraps what the
        /// server returns, not the input array.
        /// </summary>
        public SharePointFolder[] SetAllSharePointFolders(Connection vdfConn, SharePointFolder[] folders)
        {
            //this is identical to the process above getting all the
            //share point folders, except we are passing in a share point folder  array
            var sharePointFolders = vdfConn.WebServiceManager.SharePointService.SetAllSharePointFolders(SharePointFolder.ToServerArray(folders));

            //now return the folders that just got stored
            SharePointFolder[] shareFolders = new SharePointFolder[] { };
            // A null reply is treated the same as an empty list.
            if (sharePointFolders != null)
            {
                shareFolders = new SharePointFolder[sharePointFolders.Length];

                for (int i = 0; i < sharePointFolders.Length; i++)
                {
                    shareFolders[i] = new SharePointFolder(sharePointFolders[i]);
                }
            }
            return shareFolders;
        }
    }
}
