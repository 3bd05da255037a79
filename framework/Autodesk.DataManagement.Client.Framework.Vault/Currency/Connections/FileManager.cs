using System.Collections.Generic;
using System.IO;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections
{
    /// <summary>The file operations of a connection: file versions by id, download and checkout.</summary>
    public partial class FileManager
    {
        private readonly Connection m_connection;

        internal FileManager(Connection connection)
        {
            m_connection = connection;
        }

        /// <summary>The versions with the ids, by id.</summary>
        public IDictionary<long, FileIteration> GetFilesByIterationIds(IEnumerable<long> iterationIds)
        {
            List<long> ids = new List<long>(iterationIds);
            Dictionary<long, FileIteration> result = new Dictionary<long, FileIteration>();
            foreach (Autodesk.Connectivity.WebServices.File file in m_connection.WebServiceManager.DocumentService.GetFilesByIds(ids.ToArray()))
                result[file.Id] = new FileIteration(m_connection, file);
            return result;
        }

        /// <summary>Downloads (and checks out) each file of the settings to its path.</summary>
        public void AcquireFiles(AcquireFilesSettings settings)
        {
            foreach (AcquireFilesSettings.Entry entry in settings.Entries)
            {
                Autodesk.Connectivity.WebServices.File file = entry.File.File;
                string path = entry.Path != null ? entry.Path.FullPath : Path.Combine(Directory.GetCurrentDirectory(), file.Name);
                byte[] content;
                if ((entry.Option & AcquireFilesSettings.AcquisitionOption.Checkout) != 0)
                    m_connection.WebServiceManager.DocumentService.CheckoutFile(file.FolderId, file.Id, Autodesk.Connectivity.WebServices.CheckoutFileOptions.Master,
                        System.Environment.MachineName, Path.GetDirectoryName(path), string.Empty, false, true, out content);
                if ((entry.Option & AcquireFilesSettings.AcquisitionOption.Download) == 0)
                    continue;
                m_connection.WebServiceManager.DocumentService.DownloadFile(file.Id, true, out content);
                string folder = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(folder))
                    Directory.CreateDirectory(folder);
                if (System.IO.File.Exists(path))
                    System.IO.File.SetAttributes(path, FileAttributes.Normal);
                System.IO.File.WriteAllBytes(path, content ?? new byte[0]);
            }
        }
    }
}
