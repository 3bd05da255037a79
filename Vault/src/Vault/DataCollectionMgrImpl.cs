/*
 * A lazily created DataCollectionMgr singleton whose file-status lookup returns null for any
 * input. GetInstance builds the instance on first use, and DeleteInstance drops it so that the
 * next GetInstance creates a new one.
 */
using System.Collections.Generic;
using Connectivity.ClientShared.Doc.API;
using Autodesk.Connectivity.WebServices;

namespace Vault
{
	public unsafe class DataCollectionMgrImpl : Connectivity.ClientShared.Doc.API.DataCollectionMgr
	{
        public static DataCollectionMgrImpl m_instance;
		
		private DataCollectionMgrImpl()
		{
		}
		
		public static DataCollectionMgrImpl GetInstance()
		{
			if(m_instance==null)
			{
				m_instance = new DataCollectionMgrImpl();
			}
			return m_instance;
		}
	
		public static void DeleteInstance()
		{
			m_instance = null;
		}
	
		protected override List<FileStatusInfo> GetFileStatusInfo(List<File> files)
		{
			return null;
		}
   	}
}
