/*
 * Runs the Inventor-specific steps of a view update for the extensions listed on the class.
 * GetRestrictions resolves the project file into m_projFile, and GetChildDependents stores the
 * dependents in m_dependents. DownloadDependents, its two callbacks and CreateDwfFile all read
 * these fields, so one instance carries state across calls, and the calls have to come in that
 * order. Before the download, the project file is fetched and its library paths are rewritten;
 * during path mapping, it is added alongside the dependents. CreateDwfFile then hands the project
 * file path, the Inventor version and the drawing-or-model type to the shared DWF generator.
 */
using System;
using System.Collections.Generic;
using Connectivity.Common;
using Connectivity.Request.ExtensionHandler.Inventor;
using Connectivity.Request.ExtensionHandler;
using Connectivity.Request.Runtime;
using Connectivity.Request.Vault;
using Connectivity.Services.Document;
using Connectivity.Request.Document.Services;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Request.File;
using DWFGenerator;
using Connectivity.Request.Common.Currency;
using Connectivity.Request.Common.Internal.Utils;
using FileUtils = Connectivity.Request.Document.Shared.Utils.FileUtils;

namespace Connectivity.Request.ExtensionHandler.Inventor.Internal
{
    [ExtensionHandlerAttribute(new string[] { "ipt", "iam", "ipn", "idw", "designdocument" }, FileOwner = FileOwner.Originator)]
    public class UpdateViewExtensionHandler : IInventorUpdateViewExtensionHandler, IUpdateViewExtensionHandler
    {
        // Stays null when no project file is found; GetRestrictions then reports a restriction,
        // and CreateDwfFile stops early.
        private FileOperationRecord m_projFile = null;

        // Filled by GetChildDependents; both download callbacks read it, so it must be set before
        // DownloadDependents runs.
        List<FileOperationRecord> m_dependents;

        public FileOperationRecord ProjectFile
        {
            get { return m_projFile; }
        }

        bool IUpdateViewExtensionHandler.CanUpdateView(FileVersion fv)
        {
                // Every file version is accepted here; blocking conditions are reported through
                // GetRestrictions instead.
                return true;
        }

        public List<RestrictionReasonPair> GetRestrictions(RequestContext rContext, FileVersion fv, bool supportsRevision, bool includeHidden, long projectFileVersionId)
        {
            List<RestrictionReasonPair> restrictions = new List<RestrictionReasonPair>();
            Utilities utils = new Utilities(rContext);
            // An id of -1 means the default project file is looked up; any other id is fetched
            // directly, and a failed lookup yields null.
            m_projFile = utils.InitProjectFile(rContext, fv, projectFileVersionId);
            if (m_projFile == null)
            {
                restrictions.Add(new RestrictionReasonPair(fv.Name, Resource.noDefaultProjectFile));
            }
            return restrictions;
        }

        List<Connectivity.Request.Document.Currency.FileOperationRecord> IUpdateViewExtensionHandler.GetChildDependents(RequestContext rContext, FileVersion fv, bool supportsRevision, bool includeHidden)
        {
            m_dependents = Connectivity.Request.Document.Currency.ExtensionHandler.UpdateViewHelper.GetDependents(rContext, fv, supportsRevision, includeHidden);
            return m_dependents;
        }

        void IUpdateViewExtensionHandler.DownloadDependents(RequestContext rContext, string downloadPath)
        {
            // The pre-download handler runs the project file setup, and the path-map handler adds
            // the project file to the mapping.
            Connectivity.Request.Document.Currency.ExtensionHandler.UpdateViewHelper.DownloadDependents(rContext, m_dependents, downloadPath, FillLocalPathAndPathMapHandler, PreDownloadHandler);
        }

        // -1 marks the version as not yet resolved; InventorVersion caches the first value it
        // computes.
        private long m_inventorVersion = -1;

        CreateDwfFileResult IUpdateViewExtensionHandler.CreateDwfFile(RequestContext rContext, FileOperationRecord file, string workingFolder)
        {
            VaultRequestEventArgs args = rContext.RequestArgs as VaultRequestEventArgs;

            CreateDwfFileResult result = new CreateDwfFileResult();

            // The generator is a single shared instance, so the project file and working folder
            // are set again on each call before generating.
            DWFCreateCenter.Instance.ProjectFile = GetProjectFilePath();
            // GetProjectFilePath returns an empty string when m_projFile is null, so the
            // restriction is returned and no DWF is created.
            if (DWFCreateCenter.Instance.ProjectFile == String.Empty)
            {
                result.Restrictions.Add(file.FileVersion.Name, Resource.NoProjectFile);
                return result;
            }
            DWFCreateCenter.Instance.WorkingFolder = workingFolder;
            result.DwfGeneratorResult = DWFCreateCenter.Instance.CreateDWFFile(file.LocalPath, InventorVersion, GetDocumentType(rContext, file.FileVersion));
            return result;
        }

        private void FillLocalPathAndPathMapHandler(RequestContext rContext, FileResolutionSettings resolveSettings, string downloadPath)
        {
            // Copied so that adding the project file does not change m_dependents for later
            // callers.
            List<FileOperationRecord> deps = new List<FileOperationRecord>(m_dependents);
            if (m_projFile != null)
            {
                deps.Add(m_projFile);
                Connectivity.Request.Document.Currency.ExtensionHandler.UpdateViewHelper.FillLocalPathAndPathMap(rContext, deps, resolveSettings, downloadPath);
                // Assigned after the mapping call, so the setting gets the local path the record
                // holds once mapping has run.
                resolveSettings.InventorProjectFilePath = m_projFile.LocalPath;
            }
            else
            {
                Connectivity.Request.Document.Currency.ExtensionHandler.UpdateViewHelper.FillLocalPathAndPathMap(rContext, deps, resolveSettings, downloadPath);
            }
        }

        private void PreDownloadHandler(RequestContext rContext)
        {
            if (m_projFile != null)
            {
                FileResolutionSettings settings = new FileResolutionSettings();
                // The project file is downloaded as-is, without resolving references.
                settings.IgnoreResolve = true;

                FileUtils futils = new FileUtils(rContext);
                futils.DownloadFileVersion(m_projFile.FileVersion, m_projFile.LocalPath, true, settings);

                Utilities utils = new Utilities(rContext);
                // Builds a lowercase virtual-to-local path map from the dependents, where the
                // first record wins on duplicates. It then rewrites the downloaded project file's
                // library paths with that map.
                utils.UpdateProjectLibraryPaths(rContext, m_projFile, m_dependents);

            }
        }

        private string GetProjectFilePath()
        {
            if (m_projFile == null)
            {
                return String.Empty;
            }
            return m_projFile.LocalPath;
        }

        private long InventorVersion
        {
            get
            {
                if (m_inventorVersion == -1)
                {
                    // With Inventor Server configured, a fixed version is used; otherwise the
                    // version of the Inventor last run is queried once.
                    if (DWFGeneratorConfig.Instance.UseInventorServer)
                    {
                        m_inventorVersion = 28;
                    }
                    else
                    {
                        m_inventorVersion = InventorServiceWrapper.InventorSelector.LastInventorVersionRun();
                    }
                }
                return m_inventorVersion;
            }
        }

        private SourceDocumentTypeEnum GetDocumentType(RequestContext rContext, FileVersion fv)
        {
            // For example, "plan.idw" yields Drawing, while "frame.iam" or "bolt.ipt" yields
            // Model.
            string[] fileExtensions = { ".dwg", ".idw" };
            Connectivity.Request.Common.Internal.Utils.FileUtils fu = new Connectivity.Request.Common.Internal.Utils.FileUtils(rContext);
            if (fu.HasExtension(fv.Name, fileExtensions))
                return SourceDocumentTypeEnum.Drawing;
            else
                return SourceDocumentTypeEnum.Model;
        }
    }
}
