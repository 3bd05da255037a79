/*
 * Presents a finished download as file records. The update view's child dependents are split into
 * the master record, whose file version equals the requested file, and the remaining dependencies.
 * The project file is read from the extension handler only when it is an Inventor handler.
 * Disposing the result disposes the update view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.ExtensionHandler.Inventor.Internal;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.JobHandler.ExtractBOM.Vault
{

    public class DownloadResult : IDownloadResult
    {
        private readonly FileVersion _file;
        private readonly IDwfUpdateView _updateView;
        private readonly IUpdateViewExtensionHandler _handler;
        private readonly HashSet<FileOperationRecord> _files;

        public DownloadResult(IDwfUpdateView updateView, IUpdateViewExtensionHandler handler, FileVersion file)
        {
            _updateView = updateView;
            _handler = handler;
            _file = file;
            // ChildDependents is read once here; the downloader builds this result before
            // DownloadDependents runs.
            _files = new HashSet<FileOperationRecord>(_updateView.ChildDependents);
        }

        public FileOperationRecord Master
        {
            get
            {
                return _files.FirstOrDefault(record => record.FileVersion.Equals(_file));
            }
        }

        public IEnumerable<FileOperationRecord> Depencencies
        {
            get
            {
                // Master is recomputed for each record; if no record matches, Master is null and
                // every record counts as a dependency.
                return _files.Where(record => record != Master);
            }
        }

        public FileOperationRecord Project
        {
            get
            {
                // Null for non-Inventor handlers, which the searcher treats as having no project
                // file.
                var inventorHandler = _handler as IInventorUpdateViewExtensionHandler;
                if(inventorHandler != null)
                {
                    return inventorHandler.ProjectFile;
                }
                return null;
            }
        }

        public void Dispose()
        {
            _updateView.Dispose();
        }
    }
}
