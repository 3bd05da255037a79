/*
 * Wraps a web-service PkgItemsAndBOM object and exposes its package items and BOM as client
 * wrapper objects. Each property read builds fresh wrappers from the held server object, so adding
 * to or removing from a returned list does not change the server array.
 */
using System.Collections.Generic;

namespace Connectivity.Explorer.Package.ImportExport.Objects
{
    public class PkgItemsAndBOM
    {
        private Autodesk.Connectivity.WebServices.PkgItemsAndBOM m_serverState;

        public PkgItemsAndBOM()
        {
            m_serverState = new Autodesk.Connectivity.WebServices.PkgItemsAndBOM();
        }

        public PkgItemsAndBOM(Autodesk.Connectivity.WebServices.PkgItemsAndBOM serverState)
        {
            m_serverState  = serverState;
        }

        public List<ItemInfo> ItemInfos
        {
            get
            {
                // A null item array counts as zero items, so the getter returns an empty list
                // rather than null.
                int itemCount = m_serverState.PkgItemArray != null ? m_serverState.PkgItemArray.Length : 0;
                List<ItemInfo> list = new List<ItemInfo>(itemCount);
                if (m_serverState.PkgItemArray != null &&
                    m_serverState.PkgItemArray.Length > 0)
                {
                    for (int i = 0; i < itemCount; i++)
                    {
                        list.Add(new ItemInfo(m_serverState.PkgItemArray[i]));
                    }
                }
                return list;
            }
        }

        public BOMItemInfo BOMItemInfo
        {
            get { return new BOMItemInfo(m_serverState.PkgBOM); }
        }
    }
}
