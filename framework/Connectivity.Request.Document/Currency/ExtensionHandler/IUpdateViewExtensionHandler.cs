using System.Collections.Generic;
using Connectivity.Request.Common.Currency;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary>
    /// Makes the visualization (DWF) of a file of the extension: checks it can, downloads the file
    /// with its children and publishes it.
    /// </summary>
    public interface IUpdateViewExtensionHandler
    {
        bool CanUpdateView(FileVersion fv);

        List<RestrictionReasonPair> GetRestrictions(RequestContext rContext, FileVersion fv, bool supportsRevision, bool includeHidden, long projectFileVersionId);

        List<FileOperationRecord> GetChildDependents(RequestContext rContext, FileVersion fv, bool supportsRevision, bool includeHidden);

        void DownloadDependents(RequestContext rContext, string downloadPath);

        CreateDwfFileResult CreateDwfFile(RequestContext rContext, FileOperationRecord file, string workingFolder);
    }
}
