using System.Collections.Generic;
using System.IO;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Shared.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Shared.PublishHelper
{
    /// <summary>
    /// Publishes one file version: downloads it with its references into the working folder and
    /// hands the local file to the format's generator (the subclass).
    /// </summary>
    public abstract class BasePublishHelper
    {
        protected readonly RequestContext m_context;
        protected readonly FileVersion m_fileVersion;
        protected readonly DownloadUtils m_downloadUtils;
        protected List<FileOperationRecord> m_dependents;

        protected BasePublishHelper(RequestContext context, FileVersion fileVersion)
        {
            m_context = context;
            m_fileVersion = fileVersion;
            m_downloadUtils = new DownloadUtils(context);
        }

        /// <summary> The Inventor project the file is published with, or null when it needs none. </summary>
        public abstract FileOperationRecord InventorProject { get; }

        /// <summary>
        /// Downloads the file with its dependents under the working folder and publishes it there.
        /// </summary>
        public CreateDwfFileResult PublishToFormat(string workingFolder, PublishFormatType formatType, bool supportsRevision, bool includeHidden)
        {
            m_dependents = UpdateViewHelper.GetDependents(m_context, m_fileVersion, supportsRevision, includeHidden);
            string downloadPath = Path.Combine(workingFolder, "Files");
            UpdateViewHelper.DownloadDependents(m_context, m_dependents, downloadPath,
                (context, settings, path) => FillLocalPathAndPathMapHandler(settings, path), context => PreDownloadHandler());
            return PublishFormatInternal(m_dependents[0].LocalPath, workingFolder, formatType);
        }

        protected abstract CreateDwfFileResult PublishFormatInternal(string localFilePath, string workingDir, PublishFormatType formatType);

        protected virtual void PreDownloadHandler()
        {
        }

        protected virtual void FillLocalPathAndPathMapHandler(FileResolutionSettings resolveSettings, string downloadPath)
        {
            UpdateViewHelper.FillLocalPathAndPathMap(m_context, m_dependents, resolveSettings, downloadPath);
        }
    }
}
