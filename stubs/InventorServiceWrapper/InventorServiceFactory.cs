// Stand-in for the native Inventor service wrapper (InventorServiceWrapper.InventorServiceFactory):
// no Inventor host runs on this machine, so no service is ever created and asking for one fails.
using System;

namespace InventorServiceWrapper
{
    /// <summary>The Inventor host's service, as the wrapper hands it out.</summary>
    public interface IInventorService
    {
    }

    public static class InventorServiceFactory
    {
        /// <summary>Whether a service was created; never here.</summary>
        public static bool HasCreated
        {
            get { return false; }
        }

        public static IInventorService GetInventorService()
        {
            throw new NotSupportedException("No Inventor host is installed on this machine.");
        }
    }
}
