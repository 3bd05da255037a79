namespace Connectivity.Explorer.Framework
{
    public abstract partial class ExplorerApp
    {
        private ExtHandlerMgr m_extHandlerManager;

        /// <summary> The extension handlers of the application, made on first use. </summary>
        public ExtHandlerMgr ExtHandlerManager
        {
            get
            {
                if (m_extHandlerManager == null)
                    m_extHandlerManager = new ExtHandlerMgr();
                return m_extHandlerManager;
            }
        }
    }
}
