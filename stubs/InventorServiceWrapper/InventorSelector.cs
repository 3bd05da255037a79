// Stand-in for the native Inventor service wrapper's selector (InventorServiceWrapper.InventorSelector):
// it finds the running Inventor host and the version that ran last. No Inventor host is installed or
// running on this machine, so there is none to find; creating one starts the plain host of the
// Inventor stand-in (stubs/Inventor).
namespace InventorServiceWrapper
{
    public static class InventorSelector
    {
        /// <summary>The running Inventor application; null when none runs.</summary>
        public static global::Inventor.Application GetInventorApp()
        {
            return null;
        }

        private static global::Inventor.InventorServer s_server;

        /// <summary>Starts a new host application: here the plain host of the Inventor stand-in.</summary>
        public static global::Inventor.Application CreateInvnentorObj()
        {
            return new global::Inventor.HostApplication();
        }

        /// <summary>Starts the host as a server (no window), kept until DisposeInventorServer.</summary>
        public static global::Inventor.InventorServer CreateInventorServerObj()
        {
            return s_server ?? (s_server = new global::Inventor.HostApplication());
        }

        /// <summary>Ends the server started by CreateInventorServerObj; closeDocuments closes its documents first.</summary>
        public static void DisposeInventorServer(bool closeDocuments)
        {
            if (s_server != null && closeDocuments)
                s_server.Documents.CloseAll();
            s_server = null;
        }

        /// <summary>The major version of the Inventor that ran last; 0 when none ever ran.</summary>
        public static long LastInventorVersionRun()
        {
            return 0;
        }
    }
}
