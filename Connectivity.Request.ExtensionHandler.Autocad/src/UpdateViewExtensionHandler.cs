/*
 * Prepares DWG drawings for DWF view generation, keeping the dependent file list and, for drawings
 * with embedded Inventor content, an Inventor project file between the handler's calls.
 * GetRestrictions or GetChildDependents fills the dependents first. DownloadDependents then hands
 * that list to the shared helper with two callbacks: one downloads the project file and updates
 * its library paths, the other adds it to the dependents while local paths are mapped.
 * CreateDwfFile opens and saves drawings with Inventor views on a separate STA thread, reads
 * layouts from the downloaded drawings and asks the DWF generator singleton for the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using System.Threading;
using DWFGenerator;
using Connectivity.Request.Runtime;
using Connectivity.Request.Common.Currency;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.ExtensionHandler.Inventor.Internal;
using Connectivity.Request.Document.Services;
using Connectivity.Request.ExtensionHandler.Autocad.Internal;

namespace Connectivity.Request.ExtensionHandler.Autocad.Internal
{
    [ExtensionHandler(new[] { "dwg" }, FileOwner = FileOwner.External)]
    public class UpdateViewExtensionHandler : IUpdateViewExtensionHandler
    {
        // Filled once per instance by whichever of GetRestrictions or GetChildDependents runs
        // first, and enumerated without a null check by CreateDwfFile, so one of those must run
        // before it.
        private List<Document.Currency.FileOperationRecord> m_dependents;
        // Set only in GetRestrictions when Synergy Inventor references exist; null means no
        // project file, which both download callbacks and CreateDwfFile test.
        private Document.Currency.FileOperationRecord m_projFile;

        static UpdateViewExtensionHandler()
        {
            //this is only needed to make sure that static constructor and static functions that reference wrapped DLL get initialized and called
            //the ACADUtility is used to handle AutoCAD inpremnent DLL loading because it may be called outside of AutoCAD
            DWGDBXEngineWrapper.ACADUtility.HostApp();
        }

        bool IUpdateViewExtensionHandler.CanUpdateView(Services.Document.FileVersion fv)
        {
            return true;
        }

        // Reports at most one restriction. A project file is looked up only when the drawing's
        // barrier-file dependencies carry Synergy Inventor links and it has at least one
        // dependent; the restriction is added when no file can be resolved from
        // projectFileVersionId.
        public List<RestrictionReasonPair> GetRestrictions(RequestContext rContext, Services.Document.FileVersion fv, bool supportsRevision, bool includeHidden, long projectFileVersionId)
        {
            var retValue = new List<RestrictionReasonPair>();

            // Once filled, the list is reused even if a later call passes a different fv.
            if (m_dependents == null)
                m_dependents = Document.Currency.ExtensionHandler.UpdateViewHelper.GetDependents(rContext, fv, supportsRevision, includeHidden);

            // since the.dwg files do not have a Project File Association.  We rely on our Barrier file to determine
            // if we have a DWG with synergy inventor references
            if (Utilities.FileHasSynergyInvReferences(rContext, fv, true, supportsRevision, true, Services.Document.File.Attributes.BarrierFileAvailable) && m_dependents.Count > 0)
            {
                Inventor.Internal.Utilities utils = new Inventor.Internal.Utilities(rContext);
                m_projFile = utils.InitProjectFile(rContext, fv , projectFileVersionId);

                // A null result leaves m_projFile null, which later makes CreateDwfFile refuse
                // drawings that hold Inventor views.
                if (m_projFile == null)
                    retValue.Add(new RestrictionReasonPair(fv.Name, Resource.noDefaultProjectFile));
            }

            return retValue;
        }

        // Returns the cached list object itself, so the project file later appended by
        // FillLocalPathAndPathMapHandler appears in it too.
        List<FileOperationRecord> IUpdateViewExtensionHandler.GetChildDependents(RequestContext rContext, Services.Document.FileVersion fv, bool supportsRevision, bool includeHidden)
        {
            if (m_dependents == null)
                m_dependents = Document.Currency.ExtensionHandler.UpdateViewHelper.GetDependents(rContext, fv, supportsRevision, includeHidden);

            return m_dependents;
        }

        void IUpdateViewExtensionHandler.DownloadDependents(RequestContext rContext, string downloadPath)
        {
            // The helper calls PreDownloadHandler and FillLocalPathAndPathMapHandler, and both
            // read the m_projFile left by GetRestrictions.
            Document.Currency.ExtensionHandler.UpdateViewHelper.DownloadDependents(rContext, m_dependents, downloadPath, FillLocalPathAndPathMapHandler, PreDownloadHandler);
        }

        CreateDwfFileResult IUpdateViewExtensionHandler.CreateDwfFile(RequestContext rContext, FileOperationRecord file, string workingFolder)
        {
            var result = new CreateDwfFileResult();

            // Reads the local drawing itself, so it must already be downloaded; only drawings with
            // Inventor model views need the open-save-close pass.
            var hasInvDocViews = DWGDBXEngineWrapper.SynergyInventorWrapper.HasInventorModelDocViews(file.LocalPath);
            if(hasInvDocViews)
            {
                // Such drawings cannot be processed without a downloaded project file; the
                // restriction names the file and no DWF is attempted.
                if (m_projFile == null || string.IsNullOrEmpty(m_projFile.LocalPath))
                {
                    result.Restrictions.Add(file.FileVersion.Name, Resource.noProjectFile);
                    return result;
                }
                // opening, saving and closing is part of the Synergy Centric WorkFlow
                Thread opensaveThread = new Thread(() => SaveFilesToHaveUpToDateViews(file.LocalPath,m_projFile.LocalPath,result.Restrictions)) {Name = "SaveSynergyFilesToHaveUpdateToDateViews Thread"};
                // Apartment state must be set before Start; the open-save pass runs in a
                // single-threaded apartment, as COM application automation expects.
                opensaveThread.SetApartmentState(ApartmentState.STA);
                opensaveThread.Start();
                // Join blocks until the pass finishes, so the restrictions it adds are complete
                // before the check below.
                opensaveThread.Join();
                if (result.Restrictions.Count > 0)
                    return result;
            }

            // Stays null when no dependent has the same version as file, and is then passed to the
            // generator as null.
            ArrayList defaultFileViews = null;
            foreach(var dFile in m_dependents)
            {
                // Layouts are kept only for the dependent matching the file being converted; other
                // entries are read only when their path ends in .dwg, ignoring case, so dependents
                // that are not drawings are skipped.
                if(dFile.FileVersion.Equals(file.FileVersion))
                  defaultFileViews = GetLayouts(rContext, dFile.LocalPath);
                else if (String.Compare(Path.GetExtension(dFile.LocalPath), ".dwg", true) == 0)
                  GetLayouts(rContext,dFile.LocalPath);
            }
            if (result.Restrictions.Count > 0)
            {
                result.DwfGeneratorResult = new DWFGeneratorResult(DWFGeneratorStatusEnum.NoLayoutPresent);
                return result;
            }
            else
            {
                // The generator is a shared singleton, so on every call its project file is
                // cleared and its working folder set before conversion.
                DWFCreateCenter.Instance.ProjectFile = "";
                DWFCreateCenter.Instance.WorkingFolder = workingFolder;
                result.DwfGeneratorResult = DWFCreateCenter.Instance.CreateDWFFile(file.LocalPath, defaultFileViews);
            }
            return result;
        }
        // Runs on the STA thread started by CreateDwfFile; the handler gets the project path, and
        // the caller's restriction list is passed in for it to add to.
        private void SaveFilesToHaveUpToDateViews(string fileLocalPath, string projFilePath, RestrictionReasonPairs restrictions)
        {
            // spin up the handler
            using(var applicationHandler = new AutocadApplicationHandler(projFilePath))
            {
                applicationHandler.FileOpenSaveAndClose(fileLocalPath,  restrictions);
                applicationHandler.Dispose();
            }
        }
        

        private void FillLocalPathAndPathMapHandler(RequestContext rContext, FileResolutionSettings resolveSettings, string downloadPath)
        {
            // if we have a valid Project File Do something with it... 
            if (m_projFile != null)
            {
                // Appending makes the shared helper map a local path for the project file along
                // with the drawings; the cached list keeps this entry afterwards.
                m_dependents.Add(m_projFile);
                Document.Currency.ExtensionHandler.UpdateViewHelper.FillLocalPathAndPathMap(rContext, m_dependents, resolveSettings, downloadPath);

                resolveSettings.InventorProjectFilePath = m_projFile.LocalPath;
            }
            else
                Document.Currency.ExtensionHandler.UpdateViewHelper.FillLocalPathAndPathMap(rContext, m_dependents, resolveSettings, downloadPath);
        }

        private void PreDownloadHandler(RequestContext rContext)
        {
            // do the following only if we have a valid project file to back the d
            if (m_projFile != null)
            {
                var fileResolutionSettings = new FileResolutionSettings();
                fileResolutionSettings.IgnoreResolve = true;
                var fileUtils = new Connectivity.Request.Document.Shared.Utils.FileUtils(rContext);
                // The project file is downloaded without resolving its references, and this
                // happens before its library paths are updated against the dependents.
                fileUtils.DownloadFileVersion(m_projFile.FileVersion, m_projFile.LocalPath, true, fileResolutionSettings);
               
                var utils = new Inventor.Internal.Utilities(rContext);
                utils.UpdateProjectLibraryPaths(rContext, m_projFile,  m_dependents);
            }
        }

        // Opens the drawing with FileShare.ReadWrite and turns its layout map into LayoutInfo
        // entries, with each map value going to isModel; for example {Model: true, Layout1: false}
        // gives two entries. A null map gives an empty list, and an opened database is closed in
        // finally even when reading throws.
        internal ArrayList GetLayouts(RequestContext rContext, string filePath)
        {
            // bit of a concern here about opening a database twice. first in GetRestrictions(), now again in CreateDwfFile()
            // (this in an environment that this is not a Blocking Restriction
            var layouts = new ArrayList();
            DwgDatabase dwgDB = null;
            try
            {
                //Get Blocks
                int fileType;
                dwgDB = new DwgDatabase(new FixReferenceUtils(rContext), filePath , FileShare.ReadWrite, out fileType);

                // I'm uncertain about having to create a new type called dictionary here, but seems like a necessary
                Dictionary<string, bool> layoutDict = dwgDB.GetLayouts();
                if (layoutDict != null)
                {
                    foreach (var layout in layoutDict)
                    {
                        var lInfo = new LayoutInfo();
                        lInfo.layoutName = layout.Key;
                        lInfo.isModel = layout.Value;
                        layouts.Add(lInfo);
                    }
                }
                return layouts;
            }
            finally
            {
                //Close the database
                if (dwgDB != null)
                    dwgDB.Close();
            }
        }
    }
}
