/*
 * Downloads one file version with its dependents. The update view is created and initialized
 * lazily on first use. ToDirectory throws if the view reports any restriction, then points the
 * view at the directory, builds the DownloadResult and downloads the dependents there. The
 * returned result disposes the update view when it is disposed.
 */
using System.IO;
using System.Linq;
using DataManagement.Common.Logging.Manager;
using Connectivity.Request.Document.Currency;
using Connectivity.Services.Document;
using System.Reflection;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Common.Vault.Utils;

namespace Connectivity.Explorer.JobHandler.ExtractBOM.Vault
{
    public class VaultFileDownloader : IVaultFileDownloader
    {
        private UpdateView _updateView;
        private readonly ILogger _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public VaultFileDownloader(FileVersion file)
        {
            File = file;
        }

        public FileVersion File { get; private set; }

        private UpdateView UpdateView
        {
            get
            {
                // The same view is reused by every later call on this instance.
                if (_updateView == null)
                {
                    _updateView = new UpdateView(File);
                    _updateView.Initialize();
                    _updateView.MultiSiteSyncProvider = new AllowMultiSiteSyncProvider();
                }
                return _updateView;
            }
        }

        public IDownloadResult ToDirectory(DirectoryInfo directory)
        {
            HasRestrictions();
            UpdateView.DownloadDirectory = directory.FullName;
            // Built before DownloadDependents runs, so its file set is the ChildDependents list as
            // the view reports it at this point.
            var result = new DownloadResult(UpdateView, UpdateView.Context.Handler, File);
            UpdateView.Context.DownloadDependents(UpdateView.DownloadDirectory);
            _log.InfoFormat("Files downloaded to directory: '{0}'", UpdateView.DownloadDirectory);
            return result;
        }

        private void HasRestrictions()
        {
            // Any restriction aborts before the download directory is set or anything is
            // downloaded.
            var restrictions = new Request.Common.Currency.RestrictionReasonPairs(UpdateView.GetRestrictions());

            if (restrictions.Any())
            {
                throw restrictions.AsException();
            }
        }
    }
}
