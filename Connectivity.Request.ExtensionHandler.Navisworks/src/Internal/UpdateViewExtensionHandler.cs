/*
 * Builds visualization files for Navisworks and IFC files. GetChildDependents stores the dependent
 * records in m_dependents, and DownloadDependents and its path-fill callback later read that
 * field, so GetChildDependents must run first on the same instance. CreateDwfFile publishes
 * through the shared DWFCreateCenter instance.
 */
using System.Collections.Generic;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Services;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using DWFGenerator;
using Connectivity.Request.Common.Currency;

namespace Connectivity.Request.ExtensionHandler.Navisworks.Internal
{
    [ExtensionHandler("nwd" , "nwf" , "nwc", "ifc", FileOwner = FileOwner.Autodesk)]
    public class UpdateViewExtensionHandler : IUpdateViewExtensionHandler
    {
        /// <summary>
        /// Set by GetChildDependents and read by DownloadDependents and
        /// FillLocalPathAndPathMapHandler; it stays null until GetChildDependents runs.
        /// </summary>
        private List<FileOperationRecord> m_dependents;

        #region IUpdateViewExtensionHandler Members

        public bool CanUpdateView(Connectivity.Services.Document.FileVersion fv)
        {
            // Whether a view can be updated depends only on a Navisworks install being found, not
            // on the file version.
            return NavisworksDWFEngine.IsNavisworksInstalled();
        }

        public CreateDwfFileResult CreateDwfFile(RequestContext rContext, FileOperationRecord file, string workingFolder)
        {
            var res = new CreateDwfFileResult();
            // The working folder is set on the shared instance before publishing, so output goes
            // to this call's folder.
            DWFCreateCenter.Instance.WorkingFolder = workingFolder;
            res.DwfGeneratorResult = DWFCreateCenter.Instance.PublishToFormat(file.LocalPath, null, DWFGenerator.PublishFormatType.DesignVisualizationWhipEnabled, null);
            return res;
        }

        public void DownloadDependents(RequestContext rContext, string downloadPath)
        {
            // Passes FillLocalPathAndPathMapHandler as the callback, so local paths are filled for
            // the records stored by GetChildDependents.
            UpdateViewHelper.DownloadDependents(rContext, m_dependents, downloadPath, FillLocalPathAndPathMapHandler, null);
        }

        public List<FileOperationRecord> GetChildDependents(RequestContext rContext, FileVersion fv, bool supportsRevision, bool includeHidden)
        {
            m_dependents = UpdateViewHelper.GetDependents(rContext, fv, supportsRevision, includeHidden);
            return m_dependents;
        }

        public List<RestrictionReasonPair> GetRestrictions(RequestContext rContext, FileVersion fv, bool supportsRevision,
            bool includeHidden, long projectFileVersionId)
        {
            return new List<RestrictionReasonPair>();
        }

        private void FillLocalPathAndPathMapHandler(RequestContext rContext, FileResolutionSettings resolveSettings, string downloadPath)
        {
            // The helper gets its own list, so it cannot add or remove entries in m_dependents;
            // the records themselves are shared.
            var fileOpRecordList = new List<FileOperationRecord>(m_dependents);
            UpdateViewHelper.FillLocalPathAndPathMap(rContext, fileOpRecordList, resolveSettings, downloadPath);
        }
        #endregion
    }
}
