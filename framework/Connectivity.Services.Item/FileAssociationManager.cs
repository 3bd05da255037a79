using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Services.Document;

namespace Connectivity.Services.Item
{
    /// <summary>
    /// The file versions that item links point at, read from the server once and kept until the
    /// item screens clear them.
    /// </summary>
    public class FileAssociationManager
    {
        private static readonly FileAssociationManager s_instance = new FileAssociationManager();
        private readonly Dictionary<long, FileVersion> m_fileVersions = new Dictionary<long, FileVersion>();

        public static FileAssociationManager Instance
        {
            get { return s_instance; }
        }

        /// <summary> The versions with the given ids, in their order (ids the server doesn't hold are left out). </summary>
        public List<FileVersion> GetFileVersionsByIDs(Connection connection, IEnumerable<long> fileVersionIds)
        {
            Dictionary<long, FileVersion> versions = GetFileVersionsDictionaryByIds(connection, fileVersionIds);
            return fileVersionIds.Where(versions.ContainsKey).Select(id => versions[id]).ToList();
        }

        public Dictionary<long, FileVersion> GetFileVersionsDictionaryByIds(Connection connection, IEnumerable<long> fileVersionIds)
        {
            lock (m_fileVersions)
            {
                long[] missing = fileVersionIds.Distinct().Where(id => !m_fileVersions.ContainsKey(id)).ToArray();
                if (missing.Length > 0)
                {
                    foreach (FileVersion version in DocServices.Instance.GetFileVersionsByIDs(connection, missing))
                        m_fileVersions[version.Id] = version;
                }
                Dictionary<long, FileVersion> result = new Dictionary<long, FileVersion>();
                foreach (long id in fileVersionIds)
                {
                    FileVersion version;
                    if (m_fileVersions.TryGetValue(id, out version))
                        result[id] = version;
                }
                return result;
            }
        }

        /// <summary> Forgets the versions read so far. </summary>
        public void Clear()
        {
            lock (m_fileVersions)
                m_fileVersions.Clear();
        }
    }
}
