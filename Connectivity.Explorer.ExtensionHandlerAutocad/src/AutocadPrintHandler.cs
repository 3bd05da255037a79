using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Connectivity.Common;
using Connectivity.Common.BatchPlot;
using Connectivity.Request.Document.Shared.Utils;
using Connectivity.Request.Document.Currency;
using Connectivity.Services.Document;
using Connectivity.Explorer.BatchPlot;

using DWGDBXEngineWrapper;

namespace Connectivity.Explorer.ExtensionHandlerAutocad
{
    /// <summary>
    /// Perform conversion for selected file to plot file, according to options specified by user
    /// </summary>
    public class AutocadPrintHandler : IPrintHandler, IDisposable, IMessageFilter
    {
        /// <summary>
        /// The static flags below are shared by every handler instance in the process. Once the
        /// install check passes, it is not repeated until the process restarts.
        /// </summary>
        private static bool m_anyACADInstalled = false;
        private IAutocadPrintApplication m_acadPrintApp;
        private static bool m_registeredMsgFilter = false;
        /// <summary>
        /// Set by PreDownload and consumed by the next Print. Because it is static, a path
        /// downloaded by one handler can be used by another instance.
        /// </summary>
        private static string m_vaultProjectFilePhysicalPath = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        public AutocadPrintHandler()
        {
        }

        /// <summary>
        /// Cleanning - make sure COM objects are released
        /// </summary>
        public void Dispose()
        {
            // Revokes the filter only if this process registered one. The flag is static, so
            // disposing any instance removes the filter that another live instance may still rely
            // on.
            if (m_registeredMsgFilter == true)
            {
                IMessageFilter newMsgFilter;
                int resRevokeMsgFilter = CoRegisterMessageFilter(null, out newMsgFilter);

                m_registeredMsgFilter = false;
            }

            if(m_acadPrintApp != null)
                m_acadPrintApp.CleanUp();
        }

        [DllImport("ole32.dll")]
        private static extern int CoRegisterMessageFilter(
            IMessageFilter lpMessageFilter,
            out IMessageFilter lplpMessageFilter);

        private IAutocadPrintApplication App
        {
            get
            {
                PreCheckACADInstall();

                // The newer application is tried first and the older 64-bit one second. Whichever
                // is found first is kept for the rest of this instance's life.
                if (m_acadPrintApp == null)
                {
                    IAutocadPrintApplication app = new AutocadPrintApplication();
                    if (app.IsInstalled())
                        m_acadPrintApp = app;
                    else
                    {
                        IAutocadPrintApplication appOldVersion64 = new AutocadVersionMinusOnePrintApplication64();
                        if (appOldVersion64.IsInstalled())
                            m_acadPrintApp = appOldVersion64;
                        else
                            throw new Exception(Strings.ApplicationError);
                    }
                }
                return m_acadPrintApp;
            }
        }

        /// <summary>
        /// Checks any autocad is installed before acad com call
        /// </summary>
        private void PreCheckACADInstall()
        {
            // Only a successful check is cached. While nothing is installed, every access to App
            // probes again and throws the application error.
            if(m_anyACADInstalled)
                return;

            var exeInfo = AcadApplicationLocations.GetAnyAvailableAutoCADInstallInfo();
            string path = exeInfo?.ExePath; // supported one
            if(StringUtils.IsNullOrEmpty(path))
                throw new Exception(Strings.ApplicationError);
            m_anyACADInstalled = true;
        }

        #region IPrintHandler Members
        /// <summary>
        /// Print handler for the AutoCAD files
        /// </summary>
        /// <param name="setup">Page with the print/publish properties</param>
        public void Print(Page setup)
        {
            // register COM filter, to avoid errors that some thread is busy
            if (m_registeredMsgFilter == false)
            {
                IMessageFilter newMsgFilter;
                // Registers this object as the COM message filter, so busy or rejected calls from
                // the CAD process are retried instead of failing straight away. Registration
                // happens once per process.
                int resRegisterMsgFilter = CoRegisterMessageFilter(this, out newMsgFilter);

                m_registeredMsgFilter = true;
            }

            // To peform real plot, it is necessary to have project file, because .ipj library may be referenced in .dwg body
            if (!string.IsNullOrEmpty(m_vaultProjectFilePhysicalPath))
            {
                // The project path applies only to the newer application. With the older one, the
                // path is left pending for a later Print.
                AutocadPrintApplication appPlotFix = App as AutocadPrintApplication;
                if (appPlotFix != null) // if it is older version now, but it is new plot, .ipj path is not necessary
                {
                    appPlotFix.VaultProjectFilePhysicalPath = m_vaultProjectFilePhysicalPath;
                    // Cleared after it is handed over, so one project file is applied to one print
                    // and not to later unrelated prints.
                    m_vaultProjectFilePhysicalPath = string.Empty;
                }
            }

            App.Print(setup);
        }

        public bool Supports(PrintHandlerCapabilities cap)
        {
            if (cap == PrintHandlerCapabilities.GetLayouts
                || cap == PrintHandlerCapabilities.Setup 
                || cap == PrintHandlerCapabilities.Transform
                || cap == PrintHandlerCapabilities.BoundBox
                || cap == PrintHandlerCapabilities.GetScreenImage
                || cap == PrintHandlerCapabilities.GetRelatedFiles
                || cap == PrintHandlerCapabilities.GetReferencedFiles
                || cap == PrintHandlerCapabilities.PreDownload
                || cap == PrintHandlerCapabilities.PlotPreview)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Get FileInfo for each Layout (Page) from the drawing
        /// </summary>
        /// <param name="fi">Drawing file</param>
        /// <returns>Collection of Pages - printable items from single drawing file</returns>
        public List<Page> Pages(FileInfo fi)
        {
            // Decided before the settings are read, so a missing CAD application can be reported
            // as "no compatible application" when the drawing holds Inventor model views.
            bool loadDependency = SynergyInventorWrapper.HasInventorModelDocViews(fi.FullName);
            try
            {
                InitPlotSettings();
            }
            catch (Exception ex)
            {
                // Matches on the message text, ignoring case. Any other error is rethrown.
                if (loadDependency && string.Compare(ex.Message, Strings.ApplicationError, true) == 0)
                    throw new Exception(Strings.noCompatibleApplicationError);
                else
                    throw ex;
            }

            // if this drawing was created in inventor and there is not project file
            // application is closed, but the new one can not be started because of com interop problem,
            // so it is necessary to return back to client
            if (loadDependency && string.IsNullOrEmpty(m_vaultProjectFilePhysicalPath))
            {
                if (m_acadPrintApp != null)
                    m_acadPrintApp.CleanUp();
                throw new Exception(Strings.noProjectFile);
            }

            return RepairPages(DwgPrintUtil.GetLayouts(fi));
        }

        /// <summary>
        /// Get extra printers/plotters that are installed on the system
        /// </summary>
        /// <returns>Extra printers/plotters</returns>
        public List<string> GetExtraDevices()
        {
            // These lists are cached in static fields on DwgPrintUtil, so the CAD application is
            // asked for them only once. InitPlotSettings shares the same cache.
            if (DwgPrintUtil.ExtraDevices == null)
            {
                DwgPrintUtil.ExtraDevices = App.GetExtraDevices();
            }
            return DwgPrintUtil.ExtraDevices;
        }

        /// <summary>
        /// Get plot styles that are available on the system
        /// </summary>
        /// <returns>Plot styles</returns>
        public List<string> GetPlotStyles()
        {
            if (DwgPrintUtil.PlotStyles == null)
            {
                DwgPrintUtil.PlotStyles = App.GetPlotStyles();
            }
            return DwgPrintUtil.PlotStyles;
        }

        /// <summary>
        /// Downloads project file if library exists, cloak specified libraries and add project file paths
        /// </summary>
        /// <param name="resolveSettings">Specifies what part of output files will be filtered (empty ==filtered)</param>
        /// <param name="virtualToLocalPathMap">virtual to loacal path of the running file</param>
        public void PreDownload(FileResolutionSettings resolveSettings, Dictionary<string, string> virtualToLocalPathMap)
        {
            string libFilePath = Connectivity.Explorer.ExtensionHandlerInventor.FixReferenceUtils
                .DownloadProjectFileAndUpdateLibraryPaths(resolveSettings, virtualToLocalPathMap);
            // An empty result leaves any earlier project path in place.
            if (!string.IsNullOrEmpty(libFilePath))
                m_vaultProjectFilePhysicalPath = libFilePath;
        }

        /// <summary>
        /// Returns files that are related to selected files with file deliverables, that should be plot/publish 
        /// logic (ref/idw/3d+ browse)
        /// </summary>
        /// <param name="files">Selected files for processing</param>
        /// <param name="useRelatedDwf">Specify if related dwf file should be uploaded</param>
        /// <param name="settings">Publish settings for the operation</param>
        /// <returns>Dictionary containning selected files and related revisions for operation</returns>
        public Dictionary<FileVersion, List<FileVersion>> GetRelatedFiles(List<FileVersion> files, bool useRelatedDwf, 
            PlotableObjectSettings settings)
        {
            Dictionary<FileVersion, List<FileVersion>> dependencies = 
                FileVersionUtil.GetReferencedRevisionsFromServer(files, settings, null, null);
            Dictionary<FileVersion, List<FileVersion>> rdwfFiles= new Dictionary<FileVersion, List<FileVersion>>();

            List<FileVersion> frevList;
            foreach (FileVersion fv in dependencies.Keys)
            {
                List<FileVersion> returnList = new List<FileVersion>();

                frevList = dependencies[fv];

                List<FileVersion> drawingFiles = new List<FileVersion>();
                foreach (FileVersion rev in frevList)
                {
                    // Keeps only visualization files and .dwg files. All other referenced
                    // revisions are dropped from the related list.
                    if (Connectivity.Common.BatchPlot.Utilities.CheckForVisualizationFileExtension(rev.Name) || Connectivity.Common.Utils.Path.HasExtension(rev.Name, ".dwg"))
                        drawingFiles.Add(rev);
                }

                if (useRelatedDwf)
                {
                    // Drawings that have an associated DWF are swapped for that DWF. Drawings
                    // without one are kept as they are.
                    List<FileVersion> drawingFilesNotIDW = new List<FileVersion>();
                    Dictionary<FileVersion, FileVersion> dwfFiles = FileVersionUtil.GetAssociatedDwfFiles(
                        drawingFiles, ref drawingFilesNotIDW);

                    returnList.AddRange(drawingFilesNotIDW);

                    foreach(FileVersion dwfF in dwfFiles.Keys)
                        returnList.Add(dwfFiles[dwfF]);
                }
                else
                    returnList.AddRange(drawingFiles);

                rdwfFiles[fv] = returnList;
            }

            return rdwfFiles;
        }

        /// <summary>
        /// Get files related to one of specified with files deliverables, that should be plot/publish 
        /// logic (ref/idw/3d+ browse)
        /// </summary>
        /// <param name="files">Selected files for processing</param>
        /// <param name="useRelatedDwf">Specify if related dwf file should be uploaded</param>
        /// <param name="settings">Publish settings for the operation</param>
        /// <returns>Dictionary containing selected files and related revisions for operation</returns>
        public Dictionary<FileVersion, List<FileVersion>> GetReferencedFiles(List<FileVersion> files, bool useRelatedDwf, 
            PlotableObjectSettings settings)
        {
            List<FileVersion> standartFiles = new List<FileVersion>();
            List<FileVersion> cloakedFiles = new List<FileVersion>();
            foreach (FileVersion fv in files)
            {
                // Cloaked files get no reference lookup. They are added at the end with a null
                // list, so callers must handle null values.
                if (fv.File.Cloaked)
                    cloakedFiles.Add(fv);
                else
                    standartFiles.Add(fv);
            }

            Dictionary<FileVersion, List<FileVersion>> dependencies = new Dictionary<FileVersion, List<FileVersion>>();

            if (useRelatedDwf)
            {
                //returns the corresponding revision dependencies
                List<FileVersion> otherFiles = new List<FileVersion>();

                Dictionary<FileVersion, FileVersion> relatedFiles = FileVersionUtil.GetAssociatedDwfFiles(
                    standartFiles, ref otherFiles);

                Dictionary<FileVersion, List<FileVersion>> normalDependencies = 
                    FileVersionUtil.GetReferencedRevisionsFromServer(otherFiles, settings,
                        Utilities.GetAdditionalFiles, FileVersionUtil.RemoveManualAddedFiles);

                foreach (FileVersion fv in normalDependencies.Keys)
                    dependencies[fv] = normalDependencies[fv]; 

                // Each DWF becomes its own key, listing only itself. The source drawing is not a
                // key in the result.
                foreach (FileVersion fv in relatedFiles.Keys)
                {
                    List<FileVersion> empty = new List<FileVersion>();
                    empty.Add(relatedFiles[fv]);
                    dependencies[relatedFiles[fv]] = empty;
                }
            }
            else
                dependencies = FileVersionUtil.GetReferencedRevisionsFromServer(standartFiles, 
                    settings, Utilities.GetAdditionalFiles, FileVersionUtil.RemoveManualAddedFiles);


            // Runs last, so a cloaked file that also appears as a key above ends up with a null
            // list.
            foreach (FileVersion fv in cloakedFiles)
                dependencies[fv] = null;

            return dependencies;
        }

        /// <summary>
        /// Plot preview provider for AutoCAD Documents
        /// </summary>
        /// <param name="page">Selected page for action</param>
        /// <returns>Preview provider type for AutoCAD files</returns>
        public Type GetPlotPreviewProvider(Page page)
        {
            return typeof(DefaultPlotPreviewProvider);
        }

        #endregion

        /// <summary>
        /// Get extra devices and plot styles from AutoCAD
        /// </summary>
        private void InitPlotSettings()
        {
            if (DwgPrintUtil.ExtraDevices == null)
            {
                DwgPrintUtil.ExtraDevices = App.GetExtraDevices();
            }
            if (DwgPrintUtil.PlotStyles == null)
            {
                DwgPrintUtil.PlotStyles = App.GetPlotStyles();
            }
        }

        /// <summary>
        /// Default printer if used in crx for AutoCAD files with last plotted device that is :
        /// - removed from workstation
        /// - AutoCAD DwfX 
        /// </summary>
        /// <param name="pages">AutoCAD files (pages)</param>
        /// <returns>Updated files whith default printer when nessesary</returns>
        private List<Page> RepairPages(List<Page> pages)
        {
            if (pages == null)
                throw new ArgumentNullException("pages");

            foreach (Page p in pages)
            {
                // The device is replaced when it is empty, or when it is not an installed printer
                // and also not a known .pc3 device. Paper size is recalculated for the new default
                // printer.
                if ((StringUtils.IsNullOrEmpty(p.Device))
                    || ((!PrinterUtil.IsPrinterInstalled(p.Device)) && (!((p.Device.ToLower().EndsWith(".pc3"))
                     && (DwgPrintUtil.ExtraDevices.Contains(p.Device))))))
                {
                    p.Device = PrinterUtil.DefaultPrinter;
                    p.Size = DwgPrintUtil.GetCompatiblePaperSize(p);
                }
                // Only a known .ctb style is kept. Any other style, or a missing one, switches the
                // page to plain colour with no style.
                if (StringUtils.IsNullOrEmpty(p.Setup.PlotStyle) 
                    || (!p.Setup.PlotStyle.ToLower().EndsWith(".ctb"))
                    || (!DwgPrintUtil.PlotStyles.Contains(p.Setup.PlotStyle)))
                {
                    p.Setup.Color = PageSetup.SetupColor.Color;
                    p.Setup.PlotStyle = string.Empty;
                }
            }
            return pages;
        }

        #region IMessageFilter Members

        int IMessageFilter.HandleInComingCall(int dwCallType, IntPtr hTaskCaller, int dwTickCount, IntPtr lpInterfaceInfo)
        {
            // Zero accepts every incoming call.
            return 0;
        }

        int IMessageFilter.RetryRejectedCall(IntPtr hTaskCallee, int dwTickCount, int dwRejectType)
        {
            // A return value of 1000 tells COM to retry the rejected call after 1000 milliseconds.
            // That repeats until the call is accepted.
            return 1000; //retry after 1 sec
        }

        int IMessageFilter.MessagePending(IntPtr hTaskCallee, int dwTickCount, int dwPendingType)
        {
            // A return value of 1 asks COM to wait, so pending messages are not dispatched during
            // an outgoing call.
            return 1;
        }

        #endregion
    }
}
