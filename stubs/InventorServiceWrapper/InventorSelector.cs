// Stand-in for the native Inventor service wrapper's selector (InventorServiceWrapper.InventorSelector):
// it finds the running Inventor host and the version that ran last. No Inventor host is installed or
// running on this machine, so there is none to find.
namespace InventorServiceWrapper
{
    public static class InventorSelector
    {
        /// <summary>The running Inventor application; null when none runs.</summary>
        public static global::Inventor.Application GetInventorApp()
        {
            return null;
        }

        /// <summary>The major version of the Inventor that ran last; 0 when none ever ran.</summary>
        public static long LastInventorVersionRun()
        {
            return 0;
        }
    }
}
