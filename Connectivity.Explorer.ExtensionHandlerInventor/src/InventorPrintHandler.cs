/*
 * Base for the Inventor print handlers. It lazily creates the two Inventor engines they use: the
 * Apprentice component for reading and a full Inventor application for printing. It records the
 * process ID of any Inventor instance it starts so that instance can be tracked and released.
 * Subclasses call SetProjectFile, OpenInventorDocument, CloseInventorDocument and
 * SetFileLocationsFile in that order, and Dispose shuts down whatever was created.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;

using Autodesk.Connectivity.WebServices;

using Connectivity.Common.BatchPlot;
using Connectivity.Services.Document;
using Connectivity.Application.VaultBase;
using System.Drawing.Printing;
using Inventor;
using Connectivity.Explorer.BatchPlot;
using ConnectionManager = Connectivity.Application.VaultBase.ConnectionManager;

namespace Connectivity.Explorer.ExtensionHandlerInventor
{
    public abstract class InventorPrintHandler : IPrintHandler, IDisposable
    {
        protected Inventor.ApprenticeServerComponentClass m_inventorApprentice;
        protected Inventor.InventorServer m_inventor;
        protected string m_previousProjectFile;

        public abstract void Print(Page setup);

        public abstract bool Supports(PrintHandlerCapabilities cap);

        public abstract List<Page> Pages(FileInfo fi);

        public InventorPrintHandler()
        {
        }

        /// <summary>
        /// Creates the Inventor session on first use and then reuses it. Because UseInventorServer
        /// is false, this is always a full Inventor application cast to the server interface.
        /// </summary>
        protected Inventor.InventorServer InventorInstance
        {
            get
            {
                if (m_inventor == null)
                {
                    if (UseInventorServer)
                        m_inventor = InventorServiceWrapper.InventorSelector.CreateInventorServerObj();
                    else
                    {
                        m_inventor = (Inventor.InventorServer)CreateInventorApplication();
                    }
                }
                 return m_inventor;
            }
        }
        /// <summary>
        /// Detects the Inventor process started by this call by comparing the "Inventor" process
        /// list before and after creation. With none running before, the first process found is
        /// recorded; otherwise the first one absent from the earlier list is. The process ID is
        /// stored in PrinterUtil.InventorPID keyed by the handler's type, and if no new process is
        /// found nothing is recorded.
        /// </summary>
        private Inventor.Application CreateInventorApplication()
        {
            Process[] procs = Process.GetProcessesByName("Inventor");
            Inventor.Application inventor = InventorServiceWrapper.InventorSelector.CreateInvnentorObj();
            Process[] procsAfterCreateInventor = Process.GetProcessesByName("Inventor");
            if (procs.Length == 0)
            {
                foreach (Process proc in procsAfterCreateInventor)
                {
                    PrinterUtil.InventorPID.Add(GetType(), (uint)proc.Id);
                    break;
                }
            }
            else
            {
                foreach (Process procAfterCreateInventor in procsAfterCreateInventor)
                {
                    bool isNewProc = true;
                    foreach (Process proc in procs)
                    {
                        if (procAfterCreateInventor.Id == proc.Id)
                        {
                            isNewProc = false;
                            break;
                        }
                    }
                    if (isNewProc)
                    {
                        PrinterUtil.InventorPID.Add(GetType(), (uint)procAfterCreateInventor.Id);
                        break;
                    }
                }
            }
            // Silent operation and no startup dialog keep the automated session from showing
            // prompts while printing.
            inventor.SilentOperation = true;
            inventor.GeneralOptions.ShowStartupDialog = false;
            return inventor;
        }
        protected static bool UseInventorServer
        {
            get 
            { 
                return false;
            }
        }

        /// <summary>
        /// Creates the Apprentice component once. If COM creation fails, the error is rethrown as
        /// InvalidOperationException with the shared "Apprentice not available" message.
        /// </summary>
        protected Inventor.ApprenticeServerComponentClass InventorApprentice
        {
            get
            {
                if (m_inventorApprentice != null)
                    return m_inventorApprentice;

                try
                {
                    m_inventorApprentice = new Inventor.ApprenticeServerComponentClass();
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    throw new InvalidOperationException(Request.Util.Apprentice.Apprentice.ApprenticeNotAvailableMessage, ex);
                }
                return m_inventorApprentice;
            }
        }

        #region IPrintHandler Members

        public Type GetPlotPreviewProvider(Page page)
        {
            return typeof(DefaultPlotPreviewProvider);
        }
        
        public Dictionary<FileVersion, List<FileVersion>> GetRelatedFiles(List<FileVersion> files, bool useRelatedDwf, PlotableObjectSettings settings)
        {
            return Utilities.GetRelatedFiles(files, useRelatedDwf, settings);
        }

        public Dictionary<FileVersion, List<FileVersion>> GetReferencedFiles(List<FileVersion> files, bool useRelatedDwf, PlotableObjectSettings settings)
        {
            return Utilities.GetReferencedFiles(files, useRelatedDwf, settings);
        }

        /// <summary>
        /// Returns null: this handler offers neither extra devices nor plot styles.
        /// </summary>
        public List<string> GetExtraDevices()
        {
            return null;
        }

        public List<string> GetPlotStyles()
        {
            return null;
        }

        /// <summary>
        /// Before download, fetches the project file and updates library paths for the files being
        /// resolved.
        /// </summary>
        public void PreDownload(Request.Document.Currency.FileResolutionSettings resolveSettings, Dictionary<string, string> virtualToLocalPathMap)
        {
            FixReferenceUtils.DownloadProjectFileAndUpdateLibraryPaths(resolveSettings, virtualToLocalPathMap);
        }

        #endregion
        #region Miscs

        /// <summary>
        /// Releases both engines if they were created: Apprentice is closed, and the Inventor
        /// application has its active command stopped before quitting. The recorded process entry
        /// for this handler type is removed; fields are nulled so a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (m_inventorApprentice != null)
            {
                m_inventorApprentice.Close();
                m_inventorApprentice = null;
            }

            if (m_inventor != null)
            {
                if (UseInventorServer)
                    InventorServiceWrapper.InventorSelector.DisposeInventorServer(true);
                else
                {
                    ((Inventor.Application)m_inventor).CommandManager.StopActiveCommand();
                    ((Inventor.Application)m_inventor).Quit();
                }
                m_inventor = null;
            }
            if (PrinterUtil.InventorPID.ContainsKey(GetType()))
            {
                PrinterUtil.InventorPID.Remove(GetType());
            }
        }

        #endregion

        #region Inventor Helper

        /// <summary>
        /// Opens a document in the shared Inventor session, with options when given. Failures
        /// surface as exceptions that carry the file name: empty names throw ArgumentNullException,
        /// COM errors are rethrown as a new COMException, and a null result throws
        /// NullReferenceException.
        /// </summary>
        protected _Document OpenInventorDocument(string fileFullName, NameValueMap Options = null, bool OpenVisible = true)
        {
            if(string.IsNullOrEmpty(fileFullName))
                throw new ArgumentNullException("File's fullName was null or empty. Print job failed.");
           
            _Document doc = null;
            try
            {
                if (Options == null)
                    doc = InventorInstance.Documents.Open(fileFullName, OpenVisible);
                else
                    doc = InventorInstance.Documents.OpenWithOptions(fileFullName, Options, OpenVisible);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                throw new System.Runtime.InteropServices.COMException(String.Format("Unable to open {0}  using Inventor.Print job failed", fileFullName));
            }
            if (doc == null)
            {
                throw new NullReferenceException(String.Format("Unable to open {0}  using Inventor. Print job failed", fileFullName));
            }
            return doc;
        }

        /// <summary>
        /// Close(true) skips saving, so changes made while printing are discarded. A COM failure is
        /// rethrown with a generic message.
        /// </summary>
        protected void CloseInventorDocument(_Document doc)
        {
            try
            {
                if (doc != null)
                {
                    doc.Close(true);
                }
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                throw new System.Runtime.InteropServices.COMException(String.Format("Unable to close document."));
            }
        }

        /// <summary>
        /// A null path leaves the current project file untouched; this is how Print skips the
        /// restore when no project was switched.
        /// </summary>
        protected void SetFileLocationsFile(string ProjectFile)
        {
            if(ProjectFile == null)
                return;
            InventorInstance.FileLocations.FileLocationsFile = ProjectFile;
        }

        /// <summary>
        /// Switches Inventor to the Vault project file that applies to the page's file.
        /// m_previousProjectFile is reset first, so it is non-null only when a project was found.
        /// The page must be a VaultPage, and the file must have at least one parent folder.
        /// </summary>
        protected void SetProjectFile(Page page)
        {
            FileVersion locationFileVersion= null;
            Services.Document.Folder locationFolder = null;

            VaultPage print_page = page as VaultPage;

            m_previousProjectFile = null;
            ProjectFileTools.FindProjectFileVersion(ConnectionManager.Instance.Connection, print_page.FileVersion, print_page.FileVersion.File.ParentFolders[0], out locationFileVersion, out locationFolder);

            if (locationFolder != null && locationFileVersion != null)
            {
                m_previousProjectFile = InventorInstance.FileLocations.FileLocationsFile;
                string sourceProjectFileLocation = string.Empty;
                string libraryProjectFileLocation = string.Empty;
                // Both Vault paths drop their first two characters, or one for a single-character
                // path, and use the local directory separator. For example, "$/Proj" with "a.idw"
                // becomes "Proj\a.idw".
                int startIndex = 2;
                if (page.Location.Length == 1)
                    startIndex = 1;
                sourceProjectFileLocation = page.Location.Substring(startIndex).Replace(System.IO.Path.AltDirectorySeparatorChar, System.IO.Path.DirectorySeparatorChar)
                    + System.IO.Path.DirectorySeparatorChar + page.FileName;
                if (locationFolder.FullName.Length == 1)
                    startIndex = 1;
                else
                    startIndex = 2;
                libraryProjectFileLocation = locationFolder.FullName.Substring(startIndex).Replace(System.IO.Path.AltDirectorySeparatorChar, System.IO.Path.DirectorySeparatorChar)
                    + System.IO.Path.DirectorySeparatorChar + locationFileVersion.Name;

                // Maps the local path by swapping the file's Vault-relative part for the project
                // file's. For example, C:\Work\Proj\a.idw with project "$/Proj" and "p.ipj"
                // becomes C:\Work\Proj\p.ipj, and the switch happens only if that file exists.
                string localProjectFilePath = page.File.FullName.Replace(sourceProjectFileLocation, libraryProjectFileLocation);
                if (System.IO.File.Exists(localProjectFilePath))
                {
                    SetFileLocationsFile(localProjectFilePath);
                }
            }
        }

        /// <summary>
        /// Maps a .NET paper kind to Inventor's paper size enum. Any kind not listed maps to a
        /// user-defined size, which is why Print also sets the paper width and height explicitly.
        /// </summary>
        public static PaperSizeEnum GetPaperSize(Page setup)
        {
            switch (setup.Size.PaperKind)
            {
                case PaperKind.A2:
                    return PaperSizeEnum.kA2PaperSize;
                case PaperKind.A3:
                    return PaperSizeEnum.kA3PaperSize;
                case PaperKind.A4:
                    return Inventor.PaperSizeEnum.kA4PaperSize;
                case PaperKind.A4Small:
                    return PaperSizeEnum.kA4SmallPaperSize;
                case PaperKind.A5:
                    return PaperSizeEnum.kA5PaperSize;
                case PaperKind.A6:
                    return PaperSizeEnum.kA6PaperSize;
                case PaperKind.Letter:
                    return PaperSizeEnum.kLetterPaperSize;
                case PaperKind.Ledger:
                    return PaperSizeEnum.kLedgerPaperSize;
                case PaperKind.CSheet:
                    return PaperSizeEnum.kCSheetPaperSize;
                case PaperKind.DSheet:
                    return PaperSizeEnum.kDSheetPaperSize;
                case PaperKind.ESheet:
                    return PaperSizeEnum.kESheetPaperSize;
                case PaperKind.B4:
                    return Inventor.PaperSizeEnum.kB4PaperSize;
                case PaperKind.B5:
                    return Inventor.PaperSizeEnum.kB5PaperSize;
                case PaperKind.Standard10x14:
                    return PaperSizeEnum.kStandard10x14PaperSize;
                case PaperKind.Standard11x17:
                    return PaperSizeEnum.kStandard11x17PaperSize;
                case PaperKind.Folio:
                    return PaperSizeEnum.kFolioPaperSize;
                case PaperKind.Legal:
                    return PaperSizeEnum.kLegalPaperSize;
                case PaperKind.Quarto:
                    return PaperSizeEnum.kQuartoPaperSize;
                case PaperKind.Executive:
                    return PaperSizeEnum.kExecutivePaperSize;
                default:
                    return PaperSizeEnum.kUserPaperSize;
            }
        }
        #endregion
    }
}
