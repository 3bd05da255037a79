namespace Connectivity.Common
{
    public abstract partial class ApplicationClass
    {
        private PersistenceObjectManager m_persistenceObjMgr;

        /// <summary> The user's persistent objects, kept in the user's preference folder. </summary>
        public PersistenceObjectManager PersistenceObjMgr
        {
            get
            {
                if (m_persistenceObjMgr == null)
                    m_persistenceObjMgr = new PersistenceObjectManager(System.IO.Path.Combine(UserPreferences.GetStorageRoot(true), "Objects"));
                return m_persistenceObjMgr;
            }
        }
    }
}
