using System;
using System.IO;

using Autodesk.Connectivity.JobProcessor.Extensibility;
using Autodesk.DataManagement.Client.Framework.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Vault;
using Connectivity.Request.Foundation;
using Connectivity.Request.Document;
using Connectivity.Request.Document.Request.File;
using Connectivity.Services.Document;
using Connectivity.Services.Job;

using DWFGenerator;
using Connectivity.Common;
using Connectivity.Common.Vault;
using Connectivity.Explorer.Document;

namespace Connectivity.Explorer.JobHandlerBase
{
    /// <summary>
    /// Base class that implments all the JobHandler functionality to do nothing but we expect customer to override and extend this functionality.
    /// Derived classses override specific virtual functions to achieve what they want. Base class implements initializing the Vault Connection
    /// and the application environment.
    /// </summary>
    public abstract class ActionJobHandlerBase : IJobHandler
    {
        #region "Private Memebers"
        private Connection m_vdfConn;
        private CIPService m_cipService;
        #endregion

        #region "Public Properties"

        /// <summary>
        /// Created and initialized on first access only; later reads reuse the same instance.
        /// </summary>
        public CIPService CipService
        {
            get
            {
                if (m_cipService == null)
                {
                    m_cipService = CIPService.GetInstance();
                    m_cipService.Initialize();
                }

                return m_cipService;
            }
        }

        public Connection Connection
        {
            get
            {
                return m_vdfConn;
            }
        }
        
        #endregion

        #region "Public Virtual Functions"
        /// <summary> What identifies the running job's work (a handler that exports gives its output file); empty by default. </summary>
        public virtual string TransactionId
        {
            get { return string.Empty; }
        }

        public abstract bool CanProcess(string jobType);
        
        /// <summary>
        /// This virtual function is used by derived classes to customize whatever action for the job and return the outcome (in derived class) to ensure sequence flow for JP.
        /// This base initializes the Vault connection and the application environment.
        /// </summary>
        /// <param name="context">Autodesk.Connectivity.JobProcessor.Extensibility.IJobProcessorServices</param>
        /// <param name="job">Autodesk.Connectivity.JobProcessor.Extensibility.IJob</param>
        /// <returns></returns>
        public virtual JobOutcome Execute(IJobProcessorServices context, IJob job)
        {
            // Derived handlers should call this base first so the connection and application exist
            // before they do their own work.
            return InitializeVault(context, job);
        }

        /// <summary>
        /// This is called by JP on startup right before processing begins.
        /// </summary>
        /// <param name="context"></param>
        public virtual void OnJobProcessorStartup(IJobProcessorServices context)
        {
        }

        /// <summary>
        /// This is called by JP on shutdown right after processing ends.
        /// </summary>
        /// <param name="context"></param>
        public virtual void OnJobProcessorShutdown(IJobProcessorServices context)
        {
        }

        /// <summary>
        /// This is called by JP when JP wakes up to process exisitng or new jobs in the Job queue.
        /// </summary>
        /// <param name="context"></param>
        public virtual void OnJobProcessorWake(IJobProcessorServices context)
        {
        }

        /// <summary>
        /// This is virtual function is called by JP when JP goes to sleep and is not processing any jobs.
        /// </summary>
        /// <param name="context"></param>
        public virtual void OnJobProcessorSleep(IJobProcessorServices context)
        {
        }

        /// <summary>
        /// Any exception thrown in the OnJobProcessor(*) functions shuts down the JP so it's best to catch and handle or log errors without throwing an exception.
        /// </summary>
        /// <param name="context"></param>
        public void LogError(IJobProcessorServices context, Exception ex)
        {
            // Logging must not throw, since this is used from handlers where an exception would
            // stop the job processor.
            try //If there's an issue in logging the exception to JP log...just ignore it
            {
                string exceptionMessage = ExceptionParser.GetMessage(ex);
                if (exceptionMessage == null)
                    exceptionMessage = ex.Message;

                context.Log(exceptionMessage, MessageType.eError);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns true when the requested DXF types cannot be produced for this file. Any
        /// exception while checking is treated as supported (false).
        /// </summary>
        protected bool SkipUnsupportedDxfType(DxfCreateJob.DxfLcTypes dxfTypes, FileVersion fileVersion)
        {
            //Dxf lofting is not supported
            if ((dxfTypes & DxfCreateJob.DxfLcTypes.None) != 0)
                return true;

            FileInfo tmpFileInfo = null;
            try
            {
                DWFCreateCenter dwfCreateCenter = DWFCreateCenter.Instance;

                //Check if the type is SM DXF
                bool isSmDxf = ((dxfTypes & DxfCreateJob.DxfLcTypes.FlatPatternDxf) != 0);
                string fileExt = Path.GetExtension(fileVersion.Name);
                // Extension comparison is case-sensitive, so ".IPT" or ".DWG" files are not
                // recognized here.
                bool isIpt = (fileExt == ".ipt");
                bool isSheetMetal = false;
                if (isIpt && isSmDxf)
                {
                    // The sheet metal check needs a local file; if the cached copy is absent the
                    // version is downloaded into a fresh temporary folder.
                    string filePath = fileVersion?.File?.FilePath?.FullName;

                    //If client cache file doesn't exist, we need to download the file
                    if (!System.IO.File.Exists(filePath))
                    {
                        var tmpDir = Connectivity.Common.FileSystemRequest.GetTemporaryDirectory(Guid.NewGuid().ToString());
                        string tempFileName = Path.Combine(tmpDir.FullName, fileVersion.Name);
                        // Set before downloading so the finally block removes the temporary folder
                        // even when the download or check fails.
                        tmpFileInfo = new FileInfo(tempFileName);
                        Connectivity.Explorer.Document.RequestWrapper.DownloadFileVersionRequestWrapper(fileVersion, tmpFileInfo.FullName, Connectivity.Explorer.Document.VaultUtils.CommandMultiSiteSyncProvider);
                        filePath = tempFileName;
                    }
                    isSheetMetal = dwfCreateCenter.IsSheetMetalPart(filePath);
                }
                bool isFlatPatternDxf = (dxfTypes & DxfCreateJob.DxfLcTypes.Dxf2d) != 0;
                bool isDwgOrIdw = (fileExt == ".dwg") || (fileExt == ".idw");

                //SM DXF or Flat pattern dxf for assembly is supported
                if (isSheetMetal || isDwgOrIdw && isFlatPatternDxf)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                //clean up the downloaded temp file
                DeleteFileInTempFolder(tmpFileInfo);
            }

            // Return true if DXF type is not supported
            return true;
        }

        /// <summary>
        /// Deletes the whole parent folder, not just the file, which is only valid for the per-call
        /// GUID folders created above. Returns false when there was nothing to delete or deletion
        /// failed.
        /// </summary>
        private bool DeleteFileInTempFolder(FileInfo tempFileInfo)
        {
            if (null == tempFileInfo || null == tempFileInfo.Directory || !tempFileInfo.Directory.Exists)
                return false;

            try
            {
                FileSystemRequest.DeleteLocalDirectory(tempFileInfo.Directory);
            }
            catch
            {
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// This function is used to get the connection object and to set up the application environment.
        /// This function is called by Execute() virtual function above.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="job"></param>
        /// <returns></returns>
        private JobOutcome InitializeVault(IJobProcessorServices context, IJob job)
        {
            //Initialize vault connection object (in every Execute() call)
            m_vdfConn = context.Connection;

            //For CAD Explorer's use, we need to set common Connection with the job connection object
            Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection = m_vdfConn;

            Connectivity.Application.VaultBase.ApplicationClass app = null;
            try
            {
                // Reuses the shared application when it already exists and only refreshes its
                // workgroup; a failed cast or call falls through to a full setup.
                app = (Connectivity.Application.VaultBase.ApplicationClass)CommonApp.Instance;
                app.UpdateLocalWorkgroup();
            }
            catch (Exception)
            {
                app = new Connectivity.Application.VaultBase.ApplicationClass();
                CommonApp.Instance = app;
                app.UpdateLocalWorkgroup();

                // Added only when absent so repeated setups do not register the service twice.
                if (app.Services.Get<IUpdateViewProviderService>() == null)
                {
                    IUpdateViewProviderService updateViewProviderService = new Connectivity.Explorer.Document.UpdateViewProviderService();
                    updateViewProviderService.Provider = new Connectivity.Explorer.DocumentPS.UpdateViewProvider();
                    app.Services.Add(updateViewProviderService);
                }

                RegisterContentSourceProviders registerProviders =
                    new RegisterContentSourceProviders(
                        Connectivity.Explorer.Foundation.FoundationRequestWrapper.GetContentSourceProviders());
                // Content source providers must be registered before the configuration download
                // below runs through the same executor.
                RequestRuntimeManager.Instance.RequestExecutor.Execute(registerProviders);

                // Uses Connection, which was just set from the job context, so it is non-null
                // here.
                string storageRoot = VaultPreferences.GetStorageRoot(
                                     VaultPreferences.StorageAppType.ConfigurationData,
                                     VaultPreferences.StorageServerType.VaultServer,
                                     Connection.Server, Connection.Vault);

                storageRoot = System.IO.Path.Combine(storageRoot, "FilterConfig.xml");

                DownloadAcadBlockAttributeConfiguration download = new DownloadAcadBlockAttributeConfiguration(m_vdfConn, storageRoot);
                RequestRuntimeManager.Instance.RequestExecutor.Execute(download);

                // Starts the application without a window, as the job processor runs unattended.
                app.RunWithNoFrame();
            }

            return JobOutcome.Success;
        }
    }
}
