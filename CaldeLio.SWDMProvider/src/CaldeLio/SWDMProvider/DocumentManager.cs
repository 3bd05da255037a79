using SolidWorks.Interop.swdocumentmgr;

namespace CaldeLio.SWDMProvider
{
    /// <summary>
    /// The one document-manager application of the process. The vendor's factory hands it out only
    /// for the integrator's licence key, which does not ship with this code: without it no
    /// application is created and Instance stays null.
    /// </summary>
    public static class DocumentManager
    {
        private const string LicenseKey = "";
        private static readonly object sync = new object();
        private static bool created;
        private static SwDMApplication4 swInstance;
        private static Application instance;

        public static Application Instance
        {
            get
            {
                Create();
                return instance;
            }
        }

        internal static SwDMApplication4 SWInstance
        {
            get
            {
                Create();
                return swInstance;
            }
        }

        private static void Create()
        {
            lock (sync)
            {
                if (created) return;
                created = true;
                swInstance = new SwDMClassFactory().GetApplication(LicenseKey) as SwDMApplication4;
                if (swInstance != null) instance = new Application(swInstance);
            }
        }
    }
}
