// Stand-in for the native Inventor service wrapper (InventorServiceWrapper.InventorServiceFactory):
// no Inventor host runs on this machine, so asking for the service fails, unless the environment
// setting INVENTOR_SERVER records the host installed: then the service runs the plain host of the
// Inventor stand-in as a server (InventorSelector's), which opens the stand-in's documents.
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
        private static IInventorService s_service;

        /// <summary>Whether a service was created that must be released at shutdown; the plain host needs none (false).</summary>
        public static bool HasCreated
        {
            get { return false; }
        }

        public static IInventorService GetInventorService()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("INVENTOR_SERVER")))
                throw new NotSupportedException("No Inventor host is installed on this machine.");
            return s_service ?? (s_service = new HostService());
        }

        /// <summary>The plain host as a server: documents open without a window; the project file is kept for the process.</summary>
        private class HostService : IInventorService, IInventorProjectFile, IInventorFileManager
        {
            public object Open(string fileName)
            {
                return InventorSelector.CreateInventorServerObj().Documents.Open(fileName, false);
            }

            public void Release()
            {
                InventorSelector.DisposeInventorServer(true);
            }

            public object GetInventorObject()
            {
                return InventorSelector.CreateInventorServerObj();
            }

            public IInventorProjectFile ProjectFile
            {
                get { return this; }
            }

            public IInventorFileManager FileManager
            {
                get { return this; }
            }

            public string FileLocation { get; set; }

            public bool IsInventorDWG(string fileName)
            {
                return new global::Inventor.HostFileManager().IsInventorDWG(fileName);
            }
        }
    }
}
