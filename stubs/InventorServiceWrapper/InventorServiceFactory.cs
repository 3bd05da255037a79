// Stand-in for the native Inventor service wrapper (InventorServiceWrapper.InventorServiceFactory):
// no Inventor host runs on this machine, so no service is ever created and asking for one fails.
using System;

namespace InventorServiceWrapper
{
    /// <summary>The Inventor host's service, as the wrapper hands it out.</summary>
    public interface IInventorService
    {
        /// <summary>Opens a document of the host; the host's Document.</summary>
        object Open(string fileName);

        /// <summary>Lets go of the host.</summary>
        void Release();

        /// <summary>The host's application object (an Inventor.InventorServer when the host runs without a window).</summary>
        object GetInventorObject();

        IInventorProjectFile ProjectFile { get; }
        IInventorFileManager FileManager { get; }
    }

    /// <summary>The host's active project file.</summary>
    public interface IInventorProjectFile
    {
        string FileLocation { get; set; }
    }

    /// <summary>What the host tells about files without opening them.</summary>
    public interface IInventorFileManager
    {
        bool IsInventorDWG(string fileName);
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
