using System;

namespace Connectivity.Services.SharePoint
{
    /// <summary>
    /// Client representation of a SharePointFolder.
    /// </summary>
    public class SharePointFolder : System.IComparable<SharePointFolder>, System.IComparable, System.ICloneable
    {
        private Autodesk.Connectivity.WebServices.SharePointFolder m_ServerFolder;

        /// <summary>
        /// Default constructor for SharePointFolder.
        /// </summary>
        public SharePointFolder()
        {
            m_ServerFolder = new Autodesk.Connectivity.WebServices.SharePointFolder();
        }

        /// <summary>
        /// Constructor for SharePointFolder.
        /// </summary>
        /// <param name="folderProxy">Server folder type.</param>
        public SharePointFolder(Autodesk.Connectivity.WebServices.SharePointFolder folderProxy)
        {
            // The proxy is wrapped, not copied, so setting Name or FolderHTTPUrl writes straight
            // into the object passed in.
            m_ServerFolder = folderProxy;
        }

        /// <summary>
        /// Convert clients folder array to a server side folder array.
        /// </summary>
        /// <param name="clientFolders">Folder array to convert.</param>
        /// <returns>Converted array.</returns>
        public static Autodesk.Connectivity.WebServices.SharePointFolder[] ToServerArray(SharePointFolder[] clientFolders)
        {
            // A null array throws here. A null element throws when its Name is read in the loop
            // below.
            var serverFolders = new Autodesk.Connectivity.WebServices.SharePointFolder[clientFolders.Length];

            for (int i = 0; i < clientFolders.Length; i++)
            {
                // Each entry gets a new server object, so the result never shares state with the
                // client wrappers. Only Name and FolderHTTPUrl are carried over.
                serverFolders[i] = new Autodesk.Connectivity.WebServices.SharePointFolder();
                serverFolders[i].Name = clientFolders[i].Name;
                serverFolders[i].FolderHTTPUrl = clientFolders[i].FolderHTTPUrl;
            }

            return serverFolders;
        }

        /// <summary>
        /// Name of the folder.
        /// </summary>
        public string Name
        {
            get
            {
                return m_ServerFolder.Name;
            }
            set
            {
                m_ServerFolder.Name = value;
            }
        }

        /// <summary>
        /// Share point address of the folder.
        /// </summary>
        public string FolderHTTPUrl
        {
            get
            {
                return m_ServerFolder.FolderHTTPUrl;
            }
            set
            {
                m_ServerFolder.FolderHTTPUrl = value;
            }
        }

        /// <summary>
        /// Compare to implementation of IComparable of the sort method.
        /// </summary>
        /// <param name="other">Item to compare.</param>
        /// <returns>0 if equals, otherwise non-zero.</returns>
        public int CompareTo(SharePointFolder other)
        {
            // This uses the culture-sensitive string comparison. Name must be non-null here, and a
            // null other throws.
            return Name.CompareTo(other.Name);
        }

        /// <summary>
        /// CompareTo implementation of IComparable interface.
        /// </summary>
        /// <param name="obj">Object to compare.</param>
        /// <returns>0 if equal, otherwise non-zero.</returns>
        public int CompareTo(object obj)
        {
            var other = obj as SharePointFolder;

            if (obj == null)
            {
                return 0;
            }

            return CompareTo(other);
        }

        /// <summary>
        /// Clone an instance of SharePointFolder.
        /// </summary>
        /// <returns>New instance of a cloned object.</returns>
        public object Clone()
        {
            // A fresh server object is wrapped, so changing the clone leaves this instance's proxy
            // untouched.
            return new SharePointFolder(new Autodesk.Connectivity.WebServices.SharePointFolder())
            {
                Name = this.Name,
                FolderHTTPUrl = this.FolderHTTPUrl
            };
        }

        /// <summary>
        /// Get a string representation of a SharePointFolder object.
        /// </summary>
        /// <returns>Name of the folder.</returns>
        public override string ToString()
        {
            // This can return null when no name has been set.
            return Name;
        }
    }
}
