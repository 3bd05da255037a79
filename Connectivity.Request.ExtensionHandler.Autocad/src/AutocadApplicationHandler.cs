/*
 * Wraps the AutoCAD wrapper for one caller and records any failure as a restriction against the
 * file name instead of throwing. On first use it registers itself as the COM message filter,
 * passes the stored project path to the wrapper, then runs the open-save-close. The three static
 * fields are shared by every handler in the process, and the project path given to the constructor
 * is consumed by the next call that obtains the wrapper. Dispose unregisters the filter and calls
 * CleanUp, which quits AutoCAD.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using Connectivity.Request.Common.Currency;
using Connectivity.Request.Document.Shared.Utils;

namespace Connectivity.Request.ExtensionHandler.Autocad.Internal
{
    public class AutocadApplicationHandler : IDisposable, IMessageFilter
    {
        /// <summary>
        /// Set only after an install was found, so the lookup repeats until it first succeeds.
        /// </summary>
        private static bool m_anyACADInstalled = false;
        private static bool m_registeredMsgFilter = false;
        /// <summary>
        /// Static, so the most recently constructed handler's path wins; it is cleared once handed
        /// to the wrapper.
        /// </summary>
        private static string m_vaultProjectFilePath = string.Empty;

        private IAutocadApplication m_acadAppHandler = null;

        public AutocadApplicationHandler(string projectFilePath)
        {
            m_vaultProjectFilePath = projectFilePath;
        }

        [DllImport("ole32.dll")]
        private static extern int CoRegisterMessageFilter(IMessageFilter lpMessageFilter, out IMessageFilter lplpMessageFilter);

        public void FileOpenSaveAndClose(string fileFullPath, RestrictionReasonPairs restrictions)
        {
            try
            {
                if (!m_registeredMsgFilter)
                {
                    IMessageFilter prevFilter;
                    CoRegisterMessageFilter(this, out prevFilter);
                    m_registeredMsgFilter = true;
                }

                if (!string.IsNullOrEmpty(m_vaultProjectFilePath))
                {
                    AutocadApplication acadAppHandler = App as AutocadApplication;
                    if (acadAppHandler != null)
                    {
                        acadAppHandler.VaultProjectFilePath = m_vaultProjectFilePath;
                        // Cleared so later calls leave the wrapper's path as it is.
                        m_vaultProjectFilePath = string.Empty;
                    }
                }

                App.FileOpenSaveAndClose(fileFullPath);
            }
            catch (Exception ex)
            {
                // Keyed by file name only, with the exception message as the reason.
                restrictions.Add(Path.GetFileName(fileFullPath), ex.Message);
            }
        }

        /// <summary>
        /// Passing null to CoRegisterMessageFilter removes the filter. m_acadAppHandler is not
        /// reset, so a second Dispose calls CleanUp again, which does nothing once the instance has
        /// been released.
        /// </summary>
        public void Dispose()
        {
            if (m_registeredMsgFilter)
            {
                IMessageFilter prevFilter;
                CoRegisterMessageFilter(null, out prevFilter);
                m_registeredMsgFilter = false;
            }
            if (m_acadAppHandler != null)
            {
                m_acadAppHandler.CleanUp();
            }
        }

        private IAutocadApplication App
        {
            get
            {
                // Need to throw exception "There was an error with the AutoCAD application.  Contact your local support group.If theproblem persists, contact your administrator." 
                // when AutoCAD is installed but launching is failed as it could not find default installation path
                // When user is overriding AutoCAD installation location the AutoCADApplication.IsInstalled() will fail and no exception will be thrown.
                this.PreCheckACADInstall();
                // The wrapper is kept only if IsInstalled succeeds. That call starts AutoCAD, so
                // on success the instance is already running.
                if (m_acadAppHandler == null)
                {
                    IAutocadApplication acadAppHandler = new AutocadApplication();
                    if (acadAppHandler.IsInstalled())
                    {
                        m_acadAppHandler = acadAppHandler;
                    }
                }
                return m_acadAppHandler;
            }
        }

        private void PreCheckACADInstall()
        {
            if (m_anyACADInstalled)
                return;

            MachineApplicationInfo info = AcadApplicationLocations.GetAnyAvailableAutoCADInstallInfo();
            
            if (info == null || string.IsNullOrEmpty(info.ExePath))
                throw new Exception(Resource.ApplicationError);
            m_anyACADInstalled = true;
        }

        /// <summary>
        /// 0 is SERVERCALL_ISHANDLED, so incoming calls are accepted.
        /// </summary>
        int IMessageFilter.HandleInComingCall(int dwCallType, IntPtr hTaskCaller, int dwTickCount, IntPtr lpInterfaceInfo)
        {
            return 0;
        }

        /// <summary>
        /// A value of 100 or more tells COM to retry a rejected call after that many milliseconds,
        /// here one second, rather than failing at once while the server is busy.
        /// </summary>
        int IMessageFilter.RetryRejectedCall(IntPtr hTaskCallee, int dwTickCount, int dwRejectType)
        {
            return 1000;
        }

        /// <summary>
        /// 1 is PENDINGMSG_WAITNOPROCESS: keep waiting without dispatching the pending message.
        /// </summary>
        int IMessageFilter.MessagePending(IntPtr hTaskCallee, int dwTickCount, int dwPendingType)
        {
            return 1;
        }
    }
}
