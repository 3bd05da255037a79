/*
 * Publishes AutoCAD drawings to the requested format through the hooks of BasePublishHelper. A
 * drawing with Inventor model documentation views needs the Inventor project. InventorProject
 * resolves it, PreDownloadHandler downloads it and FillLocalPathAndPathMapHandler sets its local
 * path. PublishFormatInternal then opens and saves the drawing in AutoCAD on a separate STA
 * thread. Layouts are next read from the root drawing and every DWG dependent; the first failure
 * ends the publish with a restriction, otherwise the root's layouts go to the shared
 * DWFCreateCenter instance.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Connectivity.Request.Runtime;
using Connectivity.Request.Common.Currency;
using Connectivity.Request.Document.Shared.PublishHelper;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.ExtensionHandler.Inventor.Internal;
using Connectivity.Services.Document;
using DWGDBXEngineWrapper;
using static DWFGenerator.DWFCreateCenterPublishing;

namespace Connectivity.Request.ExtensionHandler.Autocad.Internal
{
    public class AutoCADPublishHelper : BasePublishHelper
    {
        /// <summary>
        /// Cached project record; while it is null the getter repeats the reference check on every
        /// access.
        /// </summary>
        private FileOperationRecord m_projectFile;
        private readonly Utilities utilities;

        /// <summary>
        /// Runs once, before the first instance or static member is used.
        /// </summary>
        static AutoCADPublishHelper()
        {
            // Need to do this to load native DLLs for .NET dependencies
            ACADUtility.HostApp();
        }

        public AutoCADPublishHelper(RequestContext context, FileVersion fileVersion)
        : base(context, fileVersion)
        {
            utilities = new Utilities(context);
        }

        public override FileOperationRecord InventorProject
        {
            get
            {
                if (m_projectFile == null && Utilities.FileHasSynergyInvReferences(m_context, m_fileVersion, true, true, true /*checkExternallyReferencedFiles*/, Connectivity.Services.Document.File.Attributes.Hidden))
                    m_projectFile = utilities.InitProjectFile(m_context, m_fileVersion, -1);
                
                return m_projectFile;
            }
        }

        protected override CreateDwfFileResult PublishFormatInternal(string localFilePath, string workingFolder, PublishFormatType formatType)
        {
            var result = new CreateDwfFileResult();

            bool hasModelDocView = SynergyInventorWrapper.HasInventorModelDocViews(localFilePath);
            if (hasModelDocView)
            {
                // Model documentation views need the project's local path for the AutoCAD save
                // below. Without it the file is restricted and DwfGeneratorResult is left unset.
                if (InventorProject == null || string.IsNullOrEmpty(InventorProject.LocalPath))
                {
                    result.Restrictions.Add(m_fileVersion.Name, Resource.noProjectFile);
                    return result;
                }
            }

            if (hasModelDocView)
            {
                //Inventor Model Doc View Support
                //Workaround1: Run the SaveFilesToHaveUpToDateViews in different thread as, CFCloak which is being called internally by Autodesk.Connectivity.WebServices.UploadUtils.CFCloak() internally.
                 System.Threading.Thread SaveSynergyFilesToHaveUpdateToDateViewsThread = new System.Threading.Thread(delegate()
                    {
                        SaveFilesToHaveUpToDateViews(localFilePath, InventorProject.LocalPath, result.Restrictions);
                    }) { Name = "SaveSynergyFilesToHaveUpdateToDateViews Thread" };

                //Workaround2: Need to run in STA mode
                SaveSynergyFilesToHaveUpdateToDateViewsThread.SetApartmentState(System.Threading.ApartmentState.STA);
                // Join blocks until the save finishes, so every restriction it adds is in
                // result.Restrictions before the check below.
                SaveSynergyFilesToHaveUpdateToDateViewsThread.Start();
                SaveSynergyFilesToHaveUpdateToDateViewsThread.Join();

                // Any failure from the open-save stops the publish here.
                if (result.Restrictions.Count > 0)
                    return result;
            }

            // Only the root file's layouts are published; dependents are opened only to confirm
            // they can be read.
            ArrayList layouts = null;
            foreach (var dependent in m_dependents)
            {
                string restriction = null;
                bool isRootFile = dependent.FileVersion.Equals(m_fileVersion);
                if (isRootFile)
                {
                    layouts = GetLayouts(m_context, dependent.LocalPath, out restriction);
                }
                else
                {
                    // The comparison is case-insensitive, so .DWG dependents are checked too;
                    // other extensions are skipped.
                    if (string.Compare(Path.GetExtension(dependent.LocalPath), ".dwg", true) == 0)
                        GetLayouts(m_context, dependent.LocalPath, out restriction);
                }

                if (!string.IsNullOrEmpty(restriction))
                {
                    string name = m_fileVersion.Name;
                    // Both messages are stored under the root file's name, and a dependency
                    // failure names the dependent. The loop stops at the first failure, so at most
                    // one such restriction is added.
                    string message = isRootFile ? restriction : string.Format(Resource.UpdateViewErrorForDependency, dependent.FileVersion.Name, restriction);
                    result.Restrictions.Add(name, message);
                    break;
                }
            }

            if (result.Restrictions.Count > 0)
            {
                // A Failed status is set alongside the restriction.
                result.DwfGeneratorResult = new DWFGenerator.DWFGeneratorResult(DWFGenerator.DWFGeneratorStatusEnum.Failed);
                return result;
            }

            
            // DWFCreateCenter.Instance is shared, so its project file and working folder are set
            // just before each publish instead of relying on earlier values.
            DWFGenerator.DWFCreateCenter.Instance.ProjectFile = string.Empty;
            DWFGenerator.DWFCreateCenter.Instance.WorkingFolder = workingFolder;
            // layouts stays null if the root file was not among m_dependents.
            result.DwfGeneratorResult = DWFGenerator.DWFCreateCenter.Instance.PublishToFormat(localFilePath, null, formatType.ConvertToDWFGeneratorFormatType(), layouts);

            return result;
        }

        /// <summary>
        /// Downloads the project before the other files; UpdateProjectLibraryPaths then adjusts the
        /// dependents' paths against it.
        /// </summary>
        protected override void PreDownloadHandler()
        {
            // Download the Synergy Inventor Project
            if (InventorProject != null)
            {
                var settings = new FileResolutionSettings();
                settings.IgnoreResolve = true;
                m_downloadUtils.DownloadFile(InventorProject, settings);
                // This will also update the local paths for the externally referenced project files, e.g. Doc1.iam
                utilities.UpdateProjectLibraryPaths(m_context, InventorProject, m_dependents);
            }
        }

        protected override void FillLocalPathAndPathMapHandler(FileResolutionSettings resolveSettings, string downloadPath)
        {
            // The base class fills the dependents first. The project record is then given a local
            // path, and that path is stored in resolveSettings.
            base.FillLocalPathAndPathMapHandler(resolveSettings, downloadPath);

            // Fill the local path of Inventor Project
            if (InventorProject != null)
            {
                UpdateViewHelper.FillLocalPathAndPathMap(m_context, new List<FileOperationRecord> { InventorProject }, resolveSettings, downloadPath);
                resolveSettings.InventorProjectFilePath = InventorProject.LocalPath;
            }
        }

        private void SaveFilesToHaveUpToDateViews(string fileLocalPath, string projFilePath, RestrictionReasonPairs restrictions)
        {
            // The project path goes into the handler's static field. Leaving the using block
            // disposes the handler, which quits the AutoCAD instance.
            using (AutocadApplicationHandler acadAppHandler = new AutocadApplicationHandler(projFilePath))
            {
                acadAppHandler.FileOpenSaveAndClose(fileLocalPath, restrictions);
                acadAppHandler.Dispose();
            }
        }

        /// <summary>
        /// Returns an empty list, with the exception message in restriction, when the drawing
        /// cannot be opened. Otherwise each entry maps to one LayoutInfo: {"Model": true,
        /// "Layout1": false} gives two entries, the first with isModel true.
        /// </summary>
        private ArrayList GetLayouts(RequestContext rContext, string filePath, out string restriction)
        {
            ArrayList layouts = new ArrayList();
            restriction = string.Empty;
            DwgDatabase dwgDatabase = null;
            try
            {
                int processId;
                dwgDatabase = new DwgDatabase(new FixReferenceUtils(rContext), filePath, FileShare.ReadWrite, out processId);
            }
            catch (Exception ex)
            {
                if (dwgDatabase != null)
                    dwgDatabase.Close();

                restriction = ex.Message;
                return layouts;
            }

            var dwgLayouts = dwgDatabase.GetLayouts();
            if (dwgLayouts != null)
            {
                foreach (KeyValuePair<string, bool> layout in dwgLayouts)
                {
                    var activeLayout = new DWFGenerator.LayoutInfo();
                    activeLayout.layoutName = layout.Key;
                    activeLayout.isModel = layout.Value;
                    layouts.Add(activeLayout);
                }
            }

            if (dwgDatabase != null)
                dwgDatabase.Close();

            return layouts;
        }
    }
}
