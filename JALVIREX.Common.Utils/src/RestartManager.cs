/*
 * Finds which processes have a given file open, using the Windows Restart Manager API in
 * rstrtmgr.dll. GetProcessesUsingFile opens a session under a fresh GUID key, registers the one
 * file, reads the list of processes using it and ends the session on dispose. The list is read in
 * two steps, a size probe and then a filled buffer, and the read is retried while the list keeps
 * growing. SystemErrorCodeExceptions turns nonzero return codes into exceptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

namespace JALVIREX.Common.Utils
{
    public sealed class RestartManager : IDisposable
    {
        const int RebootReasonNone = 0;
        const int MaxAppNameSize = 255;
        const int MaxServiceNameSize = 63;

        /// <summary>
        /// Zero means no open session; Dispose relies on this so the session is ended only once.
        /// </summary>
        uint sessionHandle;

        /// <summary>
        /// Throws when the session cannot be started, so an instance holds a live handle until it
        /// is disposed.
        /// </summary>
        internal RestartManager()
        {
            this.sessionHandle = StartSession();
        }

        /// <summary>
        /// The using block ends the session even when registration or the query throws. Processes
        /// that exit before GetProcessById runs are left out.
        /// </summary>
        public static List<Process> GetProcessesUsingFile(string filePath)
        {
            using (RestartManager session = new RestartManager())
            {
                session.RegisterFileResource(filePath);
                return session.GetProcessesUsingRegisteredResources();
            }
        }

        public void Dispose()
        {
            if (this.sessionHandle != 0)
            {
                EndSession(this.sessionHandle);
                this.sessionHandle = 0;
            }
        }

        List<Process> GetProcessesUsingRegisteredResources()
        {
            List<Process> processes = new List<Process>();
            uint neededCount = 0, infoCount = 0, rebootReasons = RebootReasonNone;
            // The first call passes no buffer. "neededCount" receives the needed size, while
            // "infoCount" is the buffer length passed in. Success here means no processes, so
            // the empty list is returned.
            var res = NativeMethods.RmGetList(this.sessionHandle, out neededCount, ref infoCount, null, ref rebootReasons);

            // MoreData means at least one process uses the file and neededCount holds how many;
            // any other nonzero code throws below.
            if (res == SystemErrorCodes.MoreData)
            {
                int retry = 0;
                // The pre-increment runs the body at most four times, with retry 1 to 4. If every
                // attempt still gets MoreData, the loop ends and the empty list is returned.
                while (++retry < 5)
                {
                    // Sized from the latest neededCount, and infoCount passes that capacity
                    // in.
                    RestartManagerProcessInfo[] processInfo = new RestartManagerProcessInfo[neededCount];
                    infoCount = neededCount;
                    res = NativeMethods.RmGetList(this.sessionHandle, out neededCount, ref infoCount, processInfo, ref rebootReasons);
                    
                    if (res == SystemErrorCodes.MoreData)
                    {
                        // MoreData again means the list grew between the calls; after the pause
                        // the array is rebuilt from the new neededCount.
                        Thread.Sleep(TimeSpan.FromMilliseconds(500));
                    }
                    else
                    {
                        SystemErrorCodeExceptions.ThrowOnError(res, "Failure to get the details about the list of applications using registered resources.");
                        // After success infoCount holds how many entries were filled.
                        for (var i = 0; i < infoCount; ++i)
                        {
                            try
                            {
                                processes.Add(Process.GetProcessById(processInfo[i].Process.dwProcessId));
                            }
                            catch (ArgumentException)
                            {
                                //failures normal when applications have been closed
                            }
                        }

                        return processes;
                    }
                }
            }
            else
            {
                SystemErrorCodeExceptions.ThrowOnError(res, "Failure to get info about the list of applications using registered resources.");
            }

            return processes;
        }

        /// <summary>
        /// Registers exactly one file and no applications or services; a failure throws with the
        /// file path in the message.
        /// </summary>
        void RegisterFileResource(string filePath)
        {
            string[] resources = new string[] { filePath };
            SystemErrorCodeExceptions.ThrowOnError(
                NativeMethods.RmRegisterResources(
                    this.sessionHandle,
                    (uint)resources.Length,
                    resources,
                    0,
                    null,
                    0,
                    null),
                "Unable to register resources with RestartManager for '" + filePath + "'");
        }

        /// <summary>
        /// Each session gets its own key, a new GUID in hyphenated D format; the flags are zero.
        /// </summary>
        static uint StartSession()
        {
            uint handle;
            string key = Guid.NewGuid().ToString("D", CultureInfo.InvariantCulture);
            SystemErrorCodeExceptions.ThrowOnError(NativeMethods.RmStartSession(out handle, 0, key), "Unable to create RestartManager session");
            return handle;
        }

        /// <summary>
        /// A nonzero result throws; Dispose clears the handle only after this returns.
        /// </summary>
        static void EndSession(uint handle)
        {
            SystemErrorCodeExceptions.ThrowOnError(NativeMethods.RmEndSession(handle), "Unable to end RestartManager session");
        }

        internal static class SystemErrorCodeExceptions
        {
            /// <summary>
            /// Same mapping with an empty message.
            /// </summary>
            public static void ThrowOnError(int code)
            {
                ThrowOnError(code, string.Empty);
            }

            /// <summary>
            /// Success returns. OutOfMemory becomes InsufficientMemoryException, WriteFault becomes
            /// an IOException whose HResult is the code, and any other code, listed or not, becomes
            /// a Win32Exception carrying the code and message; for example, 160 gives
            /// NativeErrorCode 160. MoreData would throw too, so callers handle it first.
            /// </summary>
            public static void ThrowOnError(int code, string message)
            {
                switch (code)
                {
                    case SystemErrorCodes.Success:
                        return;
                    case SystemErrorCodes.OutOfMemory:
                        throw new InsufficientMemoryException(message);
                    case SystemErrorCodes.WriteFault:
                        throw new System.IO.IOException(message, code);
                    case SystemErrorCodes.InvalidHandle:
                    case SystemErrorCodes.SemaphoreTimeout:
                    case SystemErrorCodes.BadArguments:
                    case SystemErrorCodes.MaxSessionsReached:
                    default:
                        throw new Win32Exception(code, message);
                }
            }
        }

        /// <summary>
        /// Windows system error codes returned by the Restart Manager functions.
        /// </summary>
        internal static class SystemErrorCodes
        {
            public const int Success = 0;
            public const int InvalidHandle = 6;
            public const int OutOfMemory = 14;
            public const int WriteFault = 29;
            public const int SemaphoreTimeout = 121;
            public const int BadArguments = 160;
            public const int MoreData = 234;
            public const int MaxSessionsReached = 353;
        }

        /// <summary>
        /// P/Invoke declarations; each function returns a Windows error code, which callers check
        /// directly.
        /// </summary>
        static class NativeMethods
        {
            /// <summary>
            /// Registers resources to be managed by a Restart Manager session. After the resources are registered, use RmGetList to get the list of all applications and services that are using these resources.
            /// </summary>
            [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
            internal static extern int RmRegisterResources(uint pSessionHandle,
                uint nFiles,
                string[] rgsFilenames,
                uint nApplications,
                [In] RestartManagerUniqueProcess[] rgApplications,
                uint nServices,
                string[] rgsServiceNames);

            /// <summary>
            /// Starts a new Restart Manager session.
            /// </summary>
            [DllImport("rstrtmgr.dll", CharSet = CharSet.Auto)]
            internal static extern int RmStartSession(out uint pSessionHandle, int dwSessionFlags, string strSessionKey);

            /// <summary>
            /// Ends the Restart Manager session.
            /// </summary>
            [DllImport("rstrtmgr.dll")]
            internal static extern int RmEndSession(uint pSessionHandle);

            /// <summary>
            /// Retrieves the list of applications that are registered in the Restart Manager session.
            /// </summary>
            [DllImport("rstrtmgr.dll")]
            internal static extern int RmGetList(uint dwSessionHandle,
                out uint pnProcInfoNeeded,
                ref uint pnProcInfo,
                [In, Out] RestartManagerProcessInfo[] rgAffectedApps,
                ref uint lpdwRebootReasons);
        }

        /// <summary>
        /// Must match the native process-info layout field for field. ByValTStr with the Unicode
        /// charset makes the names inline buffers of 256 and 64 UTF-16 characters, and the flag is
        /// a 4-byte BOOL. Only Process.dwProcessId is read here.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct RestartManagerProcessInfo
        {
            public RestartManagerUniqueProcess Process;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x100)]
            public string strAppName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x40)]
            public string strServiceShortName;

            public RestartManagerApplicationType ApplicationType;
            public uint AppStatus;
            public uint TSSessionId;

            [MarshalAs(UnmanagedType.Bool)]
            public bool bRestartable;
        }

        /// <summary>
        /// The id and start time together identify a process, since ids can be reused. C# structs
        /// default to sequential layout, which matches the native field order.
        /// </summary>
        struct RestartManagerUniqueProcess
        {
            public int dwProcessId;
            public System.Runtime.InteropServices.ComTypes.FILETIME ProcessStartTime;
        }

        /// <summary>
        /// Values follow the native application-type enumeration, with RmCritical being 1000.
        /// </summary>
        enum RestartManagerApplicationType
        {
            RmUnknownApp = 0,
            RmMainWindow = 1,
            RmOtherWindow = 2,
            RmService = 3,
            RmExplorer = 4,
            RmConsole = 5,
            RmCritical = 0x3e8
        }
    }
}
