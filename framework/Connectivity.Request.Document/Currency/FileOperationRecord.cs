using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Currency
{
    /// <summary>
    /// A file of a download or publish: the version, its vault path and where it is (or is to be)
    /// written on disk.
    /// </summary>
    public partial class FileOperationRecord
    {
        public FileOperationRecord(FileVersion fileVersion, string virtualPath)
        {
            FileVersion = fileVersion;
            VirtualPath = virtualPath;
        }

        public FileOperationRecord(Connection connection, FileVersion fileVersion, string virtualPath)
            : this(fileVersion, virtualPath)
        {
            Connection = connection;
        }

        public Connection Connection { get; private set; }

        public FileVersion FileVersion { get; private set; }

        /// <summary> The file's vault path, its name included. </summary>
        public string VirtualPath { get; set; }

        public string LocalPath { get; set; }

        public override string ToString()
        {
            return VirtualPath;
        }
    }
}
