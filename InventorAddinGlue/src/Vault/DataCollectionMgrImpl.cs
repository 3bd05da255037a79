/*
 * Provides one lazily created DataCollectionMgr subclass instance: Instance() builds it on first
 * call and returns the same object afterwards.
 */
using System.Collections.Generic;
using Connectivity.ClientShared.Doc.API;

namespace Vault
{
    public class DataCollectionMgrImpl : DataCollectionMgr
    {
        private static DataCollectionMgrImpl m_instance;

        private DataCollectionMgrImpl()
        {
        }

        public static DataCollectionMgrImpl Instance()
        {
            if (m_instance == null)
            {
                m_instance = new DataCollectionMgrImpl();
            }
            return m_instance;
        }

        /// <summary>
        /// Returns null for any list of files, including an empty one.
        /// </summary>
        protected override List<DataCollectionMgr.FileStatusInfo> GetFileStatusInfo(List<Autodesk.Connectivity.WebServices.File> files)
        {
            return null;
        }
    }
}
