/*
 * Initializes shared connectivity objects once per process and exposes the application singleton.
 * InitializeConnectivityCommon calls ExplorerAppProvider.Instance, which casts CommonApp.Instance
 * to the local ApplicationClass, and sets a static flag only when that succeeds. Failures are
 * written to debug output and shown to the user instead of propagating. ApplicationClass adds a
 * factory and lazily creates one shared VaultApplicationPlugin.
 */
using System;
using System.Diagnostics;
using Connectivity.Application.VaultBase; 
using Connectivity.Common; 
using Connectivity.Common.SharedLibCSharp;

namespace vaac_servicemgd
{
    ///class for initializing common objects
    public class AppProvider
    {
        public static void InitializeConnectivityCommon()
        {
            Exception excep = null;
            Exception excep2 = null;

            // Once initialization has succeeded, later calls do nothing; after a failure the flag
            // stays false, so the next call tries again.
            if (!m_initialized)
            {
                try
                {
                    ExplorerAppProvider.Instance();
                    m_initialized = true;
                }
                catch (Exception exp)
                {
                    excep = ((Exception)(exp));
                    Debug.WriteLine(excep.Message);
                    Debug.WriteLine(excep.StackTrace);
                    // The inner exception's message, or the exception's own when there is none, reaches the user.
                    excep2 = new Exception((excep.InnerException ?? excep).Message);                    
                    vaac_util.clsException.ShowExceptionMessage(excep2);
                }
            }
        }

        public static bool IsConnectivityCommonInitialized()
        {
            bool tmp = m_initialized;
            return tmp;
        }

        private static bool m_initialized = false;
    }
    public class ApplicationClass : Connectivity.Application.VaultBase.ApplicationClass
    {
        //Creates the mids ApplicationClass 
        public static Connectivity.Common.ApplicationClass Create()
        {
            Connectivity.Common.ApplicationClass app = new ApplicationClass();
            return app;
        }

        private void InitializePlugin()
        {
            // The plugin field is static, so one instance is shared by every ApplicationClass and
            // initialized only on the first call.
            if (m_pluginInstance == null)
            {
                m_pluginInstance = new VaultApplicationPlugin();
                m_pluginInstance.Initialize();
            }
        }
        
        static private VaultApplicationPlugin m_pluginInstance = null;
    }

    public partial class ExplorerAppProvider
    {
        /// <summary>
        /// Initialize_ runs during the type's static initialization, before Instance can execute.
        /// </summary>
        static private bool m_initialize = Initialize_();

        static public ApplicationClass Instance()
        {
            ApplicationClass appClass = null;

            bool b = m_initialize;
            // A non-null CommonApp.Instance of another type makes this cast throw, which
            // InitializeConnectivityCommon catches and reports.
            appClass = (ApplicationClass)CommonApp.Instance;
            return appClass;
        }
    }
}
