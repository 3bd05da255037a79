/*
 * Adapts an Inventor automation service, obtained from InventorServiceFactory when an instance is
 * built, to the application and Inventor interfaces used for BOM work. Every OpenDocument path
 * ends in the explicit IInventor implementation, which wraps the opened document together with the
 * Vault file searcher. The service reference is the shared state: IsInstalled, ProjectFile and
 * IsSupportedFile read it, and disposal releases and clears it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using DataManagement.Common.Logging.Manager;
using Connectivity.Services.BOM.Inventor;
using Connectivity.Services.BOM.Inventor.Inventor;
using InventorServiceWrapper;

namespace Connectivity.Services.BOM.Applications.Inventor.Inventor
{
    public class InventorApplication : ApplicationBase, IInventor, IApplication, IDisposable
    {
        private readonly IVaultFileSearcher _fileSearcher;
        private readonly ILogger _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private InventorServiceWrapper.IInventorService _inventorService;

        public InventorApplication(IVaultFileSearcher fileSearcher)
        {
            _fileSearcher = fileSearcher;
            Start();
        }

        public InventorApplication(IVaultFileSearcher fileSearcher, bool InventorOnly)
        {
            _fileSearcher = fileSearcher;
            // This is a static setting shared by all instances, and it is assigned before Start so
            // it is already set when the service is requested.
            InventorServiceBase.InventorServiceConfig.AlwaysUseInventorApp = InventorOnly;
            Start();
        }
        ~InventorApplication()
        {
            Dispose(false);
        }

        public override string Name
        {
            get { return "Inventor"; }
        }

        public override bool IsInstalled
        {
            get { return _inventorService != null; }
        }

        /// <summary>
        /// Cached document, filled on first read from the service's project file location.
        /// </summary>
        private IDocument _projectFile;
        public IDocument ProjectFile
        {
            get
            {
                return _projectFile ??
                       (_projectFile = new Document(_inventorService.ProjectFile.FileLocation));
            }
            set
            {
                // The new location is pushed to the service before the value is cached, so the two
                // stay in step; a null value throws before either changes.
                _inventorService.ProjectFile.FileLocation = value.Location.FullName;
                _projectFile = value;
            }
        }

        public override IEnumerable<string> SupportedFileTypes
        {
            get
            {
                return new List<string>()
                {
                    ".ipt", ".iam", ".ipn", ".idw", ".dwg"
                };
            }
        }

        private void Start()
        {
            _inventorService = InventorServiceFactory.GetInventorService();
        }

        IInventorBOMDocument IInventor.OpenDocument(string fileLocation)
        {
            // The "as" cast yields null when the returned object is not an Inventor document, and
            // that case gets the open-failure exception below.
            global::Inventor.Document doc = _inventorService.Open(fileLocation) as global::Inventor.Document;
            if (doc == null)
            {
                throw new InventorDocumentFailedToOpenException(fileLocation);
            }
            return new InventorBOMDocument(doc, _fileSearcher);
        }

        public override bool IsSupportedFile(string file)
        {
            // Excludes DWG files that the service's file manager reports as Inventor drawings,
            // even though ".dwg" is in the supported list.
            return base.IsSupportedFile(file) && !_inventorService.FileManager.IsInventorDWG(file);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Release runs on both the finalizer and Dispose paths; clearing the field afterwards
            // makes repeat calls do nothing.
            if (_inventorService != null)
            {
                _inventorService.Release();
            }
            _inventorService = null;
        }

        public override IDocument OpenDocument(string fileLocation)
        {
            // Routes through the explicit IInventor implementation so every open path shares one
            // null check.
            return ((IInventor) this).OpenDocument(fileLocation);
        }

        IDocument IApplication.OpenDocument(string fileLocation)
        {
            return OpenDocument(fileLocation);
        }

        private void Restart()
        {
            _log.InfoFormat("Restarting {0} ...", Name);
            // The current service is released before a new one is obtained from the factory.
            _inventorService.Release();
            Start();
        }

        public override void Dispose()
        {
            Dispose(true);
            // The service is already released, so the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }
    }
}
