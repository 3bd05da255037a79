using System;

using docmethod = Connectivity.Proxies.Document.DocumentServiceMethods;
using docproxy = Connectivity.Proxies.Document.DocumentServiceProxy;

using mfile = Connectivity.Proxies.Document.DocumentServiceProxy.File;

namespace Connectivity.Services.Document
{
    /// <summary>
    /// Read-only view of a file's lifecycle data; a file without lifecycle data gives an empty
    /// name, ids of -1 and not consumable.
    /// </summary>
    public class FileLifecycleInfo : IFileLifecycleInfo, Connectivity.Request.Foundation.Currency.ILifecycleInfo
    {
        docproxy.File m_fileProxy;

        public FileLifecycleInfo(docproxy.File fileProxy)
        {
            m_fileProxy = fileProxy;
        }

        /// <summary>
        /// Gets the state name of the file. 
        /// </summary>
        public string StateName
        {
            get
            {
                if (m_fileProxy.FileLfCyc != null)
                    return m_fileProxy.FileLfCyc.LfCycStateName;
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the lifecycle definition id that controls the file
        /// </summary>
        public long DefinitionId
        {
            get
            {
                if (m_fileProxy.FileLfCyc != null)
                    return m_fileProxy.FileLfCyc.LfCycDefId;
                // -1 stands for no lifecycle, so callers can tell it apart from a real id.
                return -1;
            }
        }

        /// <summary>
        /// Gets the current lifecycle state ID of the file
        /// </summary>
        public long StateId
        {
            get
            {
                if (m_fileProxy.FileLfCyc != null)
                    return m_fileProxy.FileLfCyc.LfCycStateId;
                return -1;
            }
        }

        /// <summary>
        /// Gets a flag indicating whether or not the current lifecycle state has consumption enabled
        /// </summary>
        public bool IsConsumable
        {
            get
            {
                return m_fileProxy.FileLfCyc == null ? false : m_fileProxy.FileLfCyc.Consume;
            }
        }

        /// <summary>
        /// Whether the current state is an obsolete one: this service's lifecycle data carries no
        /// such flag, so never.
        /// </summary>
        public bool IsObsolete
        {
            get { return false; }
        }
    }
}
