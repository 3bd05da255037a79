using Connectivity.Request.Runtime.Configuration;
using System;
using System.Collections;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Security.AccessControl;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Messaging;

namespace DGNService
{
    /// <summary>
    /// Client-side remoting proxy that forwards every call through the first registered sender
    /// channel able to reach the URL, rewriting the target URI and stripping call-context data
    /// before each call.
    /// </summary>
    class DGNServerProxy : RealProxy
    {
        IMessageSink m_messageSink = null;
        string m_objectURI = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="proxyType">Remoting object type</param>
        /// <param name="url">URL of the object</param>
        public DGNServerProxy(Type proxyType, string url) : base(proxyType)
        {
            // Channels are tried in registration order and the first one that returns a sink wins,
            // so registering a channel changes which one is used.
            foreach (IChannel channel in ChannelServices.RegisteredChannels)
            {
                if (channel is IChannelSender)
                {
                    IChannelSender chanSend = (IChannelSender)channel;

                    // try to create a message sink using the current channel
                    this.m_messageSink = chanSend.CreateMessageSink(url, null, out this.m_objectURI);

                    if (this.m_messageSink != null)
                        break;
                }
            }

            // A null sink here means no registered sender channel accepts the URL, and the proxy
            // would be unusable.
            if (this.m_messageSink == null)
            {
                throw new Exception("A supported channel could not be found at: " + url);
            }
        }

        public override IMessage Invoke(IMessage msg)
        {
            // Runs first, so the message carries a cleared copy of the context and the caller's
            // own context object is not modified.
            SanitizeCallContext(ref msg);

            // ensure that proper __Uri is set to the object URI, since
            // we intercepted all messages for the real proxy
            msg.Properties["__Uri"] = this.m_objectURI;

            // Every call is synchronous, so the caller blocks until the host process replies.
            IMessage returnMessage = this.m_messageSink.SyncProcessMessage(msg);

            if (returnMessage is IMethodReturnMessage)
            {
                // in this code we simply cast to IMethodReturnMessage but there we
                // could check for our own types and do different things for each
                // type of message (e.g. for one-way messages nothing should be done
                // on return from the client... there's no return!)
                return (IMethodReturnMessage)returnMessage;
            }

            return returnMessage;
        }

        /// <summary>
        /// Replaces the outgoing call context with a clone that has every named data slot freed, so
        /// no logical call-context data is sent to the host.
        /// </summary>
        void SanitizeCallContext(ref IMessage msg)
        {
            LogicalCallContext messageContext = msg.Properties["__CallContext"] as LogicalCallContext;
            if (messageContext == null)
            {
                return;
            }
            // The clone is what gets cleared; freeing slots on the original would remove them from
            // the caller's own context.
            LogicalCallContext sanitizedContext = (LogicalCallContext) messageContext.Clone();

            // Datastore is a non-public property of LogicalCallContext read through reflection; if
            // it is absent, GetProperty returns null and this line throws. The keys are copied to
            // an array first because freeing a slot changes the hashtable during the loop.
            var keys = (typeof(LogicalCallContext).GetProperty("Datastore", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sanitizedContext, null) as Hashtable).Keys.Cast<string>().ToArray();
            foreach (var key in keys)
            {
                sanitizedContext.FreeNamedDataSlot(key);
            }

            msg.Properties["__CallContext"] = sanitizedContext;
        }
    }

    /// <summary>
    /// Owns a host process that it starts and kills, and connects to it over a remoting channel
    /// whose name is a new GUID for each instance.
    /// </summary>
    public class DGNService : DGNServiceBase
    {
        #region class internal data

        private Process m_dgnServiceHostProcess = null;
        #endregion

        #region class properties
        public Process DGNServiceHost { get { return m_dgnServiceHostProcess; } }
        #endregion

        #region constructors

        /// <summary>
        /// Using the default Host for DGNService
        /// </summary>
        private const string DGN_HOST_PATH =
            @"h:\lib\x64\debug\DGNServiceHost.exe";

        /// <summary>
        /// This constant is never read in the code shown.
        /// </summary>
        private const string DEFAULT_APP_NAME = "Autodesk Vault";

        /// <summary>
        /// Create an unattached DGNService running locally on specified revit version
        /// </summary>
        /// <param name="DgnHostPath">Path to DGNServiceHost</param>
        /// <param name="revitPath">Path to specified Revit version</param>
        /// <param name="appName">Application Name could be Vault, for Version coubt</param>
        public DGNService(string DgnHostPath, string revitPath, string appName)
        {
            // The host path is resolved in order: the explicit argument, then the DgnHostPath
            // application setting, then the built-in default. The file must exist at the chosen
            // path.
            string assemblyPath = DgnHostPath;
            if (string.IsNullOrEmpty(DgnHostPath))
            {
                // If the config file is used and DgnHostPath is 
                // not provided, use the config file instead
                assemblyPath = ConfigUtil.GetApplicationSetting("DgnHostPath");
            }

            if (string.IsNullOrEmpty(assemblyPath))
            {
                assemblyPath = DGN_HOST_PATH;
            }

            if (!File.Exists(assemblyPath))
            {
                throw new DGNServiceException(Resource.E_DYNAMOSERVICEHOSTNOTFOUND);
            }

            StartHost(assemblyPath, revitPath, appName);
        }

        /// <summary>
        /// Create an unattached DGNservice running locally under specified identity
        /// </summary>
        /// <param name="DgnHostPath">Path to DGNServiceHost</param>
        /// <param name="revitPath">Path to specified Revit version</param>
        /// <param name="appName">Application Name could be Vault, for Version coubt</param>
        /// <param name="userName">Name of the user account that the host process will be run under</param>
        /// <param name="password">Password for user name</param>
        public DGNService(string DgnHostPath, string revitPath, string appName, string userName, string password)
        {
            // This overload has no config or default fallback, so a null or empty path fails the
            // existence check.
            if (!File.Exists(DgnHostPath))
            {
                throw new DGNServiceException(Resource.E_DYNAMOSERVICEHOSTNOTFOUND);
            }

            StartHost(DgnHostPath, revitPath, appName, userName, password);
        }

        #endregion

        #region Private Class Methods
        private Boolean StartHost(string dynamoHostPath, string revitPath, string appName)
        {
            return StartHost(dynamoHostPath, revitPath, appName, null, null);
        }

        private bool StartHost(string dynamoHostPath, string revitPath, string appName, string userName, string password)
        {
            try
            {
                // A fresh GUID gives each host its own channel and semaphore name, so several
                // hosts can run at the same time.
                string channelName = Guid.NewGuid().ToString();
                bool createdNew = false;
                // The semaphore starts at 0 with a maximum of 1, so WaitOne blocks until the host
                // releases it once, or for a minute at most. The host is not started until the
                // named semaphore exists.
                using (Semaphore channelSemaphore = createChannelSemaphore(0, 1, channelName, out createdNew, userName))
                {
                    // An empty user name starts the host as the current user; any other value logs
                    // that user on.
                    if (String.IsNullOrEmpty(userName))
                    {
                        StartProcess(dynamoHostPath, revitPath, appName, channelName);
                    }
                    else
                    {
                        StartProcessImpersonated(dynamoHostPath, revitPath, appName, channelName, userName, password);
                    }

                    // Wait until communication channel is up and ready
                    if (!channelSemaphore.WaitOne(60 * 1000))
                    {
                        throw new DGNServiceException(Resource.E_DYNAMOSERVICEHOSTNOTFOUND);
                    }
                }
                // The channel is registered only after the wait, once the host has signalled that
                // its end is ready.
                RegisterCommunicationChannel(channelName);
                this.DGNServerProxy.Initalize();
            }
            catch (Exception e)
            {
                // On any failure the host is killed so no orphaned process is left running. Errors
                // from the cleanup are ignored so that the original exception is the one wrapped
                // and thrown.
                try
                {
                    StopHost();
                }
                catch (Exception)
                { }

                throw new DGNServiceException(Resource.E_ERRORDURINGUPDATEVIEW, e);
            }

            return true;
        }

        /// <summary>
        /// When a user is given, that user gets full control of the semaphore so the host running
        /// under that account can open and release it.
        /// </summary>
        private Semaphore createChannelSemaphore(int initialCount, int maximumCount, string channelName, out bool createdNew, string userName)
        {
            if (String.IsNullOrEmpty(userName))
            {
                return new Semaphore(initialCount, maximumCount, channelName, out createdNew);
            }
            var semaphoreSecurity = new SemaphoreSecurity();
            semaphoreSecurity.AddAccessRule(new SemaphoreAccessRule(userName, SemaphoreRights.FullControl, AccessControlType.Allow));
            return new Semaphore(initialCount, maximumCount, channelName, out createdNew, semaphoreSecurity);
        }

        private void StartProcess(string dgnHostPath, string revitPath, string appName, string channelName)
        {
            m_dgnServiceHostProcess = new Process();
            m_dgnServiceHostProcess.StartInfo.FileName = dgnHostPath;
            // Only placeholders 0 to 2 appear in the format string, so the language argument is
            // formatted but never passed. Host arguments: channel name, Revit path, app name.
            m_dgnServiceHostProcess.StartInfo.Arguments = string.Format(
                "\"{0}\" \"{1}\" \"{2}\"", 
                channelName, 
                revitPath, 
                appName, 
                CultureInfo.CurrentUICulture.ThreeLetterWindowsLanguageName.ToLower());
            m_dgnServiceHostProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            m_dgnServiceHostProcess.Start();
        }

        private void StartProcessImpersonated(string dgnHostPath, string revitPath, string appName, string channelName, string userName, string password)
        {
            // Unlike StartProcess, the command line here begins with the executable path, because
            // CreateProcessAsUser is called without an application name. Only placeholders 0 to 3
            // are used, so the language argument is again dropped.
            var commandLine = string.Format(
                "\"{0}\" \"{1}\" \"{2}\" \"{3}\"",
                dgnHostPath, 
                channelName, 
                revitPath, 
                appName, 
                CultureInfo.CurrentUICulture.ThreeLetterWindowsLanguageName.ToLower());

            var domain = ".";
            if (userName.Contains('\\'))
            {
                var parts = userName.Split('\\');
                domain = parts[0];
                userName = parts[1];
            }
            var processId = ProcessUtility.LaunchProcessAsUser(commandLine, domain, userName, password);

            // This looks up the process by its id after the native handles have already been
            // closed.
            m_dgnServiceHostProcess = Process.GetProcessById(processId);
        }

        /// <summary>
        /// Kill failures are swallowed, for example when the process has already exited. In that
        /// case the field stays set.
        /// </summary>
        private Boolean StopHost()
        {
            if (m_dgnServiceHostProcess != null)
            {
                try
                {
                    m_dgnServiceHostProcess.Kill();
                    m_dgnServiceHostProcess = null;
                }
                catch
                { }
            }

            return true;
        }

        /// <summary>
        /// StopHost is in the finally block, so the host is killed even if releasing the proxy or
        /// disposing the base class throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                this.DGNServerProxy.Release();
                base.Dispose(disposing);
            }
            finally
            {
                StopHost();
            }
        }

        #endregion

    }
    /// <summary>
    /// Win32 helpers for logging a user on and starting a process under that user's token, profile
    /// and environment.
    /// </summary>
    public class ProcessUtility
    {
        #region Platform Invoke methods
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern bool LogonUser(String lpszUserName, String lpszDomain, String lpszPassword, LogonType dwLogonType, LogonProvider dwLogonProvider, out IntPtr phToken);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern bool CreateProcessAsUser(IntPtr hToken, String lpApplicationName, String lpCommandLine, IntPtr lpProcessAttributes, IntPtr lpThreadAttributes, bool bInheritHandles, UInt32 dwCreationFlags, IntPtr lpEnvironment, String lpCurrentDirectory, ref STARTUPINFO lpStartupInfo, out PROCESS_INFORMATION lpProcessInformation);

        [DllImport("userenv.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern bool LoadUserProfile(IntPtr hToken, ref PROFILE_INFO lpProfileInfo);

        [DllImport("userenv.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern bool UnloadUserProfile(IntPtr hToken, IntPtr hProfile);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool CloseHandle(IntPtr handle);

        [DllImport("userenv.dll", SetLastError = true)]
        static extern bool CreateEnvironmentBlock(out IntPtr lpEnvironment, IntPtr hToken, bool bInherit);

        [DllImport("userenv.dll", SetLastError = true)]
        static extern bool DestroyEnvironmentBlock(IntPtr lpEnvironment);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct PROFILE_INFO
        {
            public int dwSize;
            public int dwFlags;
            public string lpUserName;
            public string lpProfilePath;
            public string lpDefaultPath;
            public string lpServerName;
            public string lpPolicyPath;
            public IntPtr hProfile;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct PROCESS_INFORMATION
        {
            public IntPtr hProcess;
            public IntPtr hThread;
            public int dwProcessId;
            public int dwThreadId;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct STARTUPINFO
        {
            public Int32 cb;
            public string lpReserved;
            public string lpDesktop;
            public string lpTitle;
            public Int32 dwX;
            public Int32 dwY;
            public Int32 dwXSize;
            public Int32 dwYSize;
            public Int32 dwXCountChars;
            public Int32 dwYCountChars;
            public Int32 dwFillAttribute;
            public Int32 dwFlags;
            public Int16 wShowWindow;
            public Int16 cbReserved2;
            public IntPtr lpReserved2;
            public IntPtr hStdInput;
            public IntPtr hStdOutput;
            public IntPtr hStdError;
        }

        [Flags]
        private enum LogonType
        {
            //This logon type is intended for users who will be interactively using the computer, such as a user being logged on by a terminal server, remote shell, or similar process. This logon type has the additional expense of caching logon information for disconnected operations; therefore, it is inappropriate for some client/server applications, such as a mail server.
            LOGON32_LOGON_INTERACTIVE = 2,
            //This logon type is intended for high performance servers to authenticate plaintext passwords. The LogonUser function does not cache credentials for this logon type.
            LOGON32_LOGON_NETWORK = 3,
            //This logon type is intended for batch servers, where processes may be executing on behalf of a user without their direct intervention. This type is also for higher performance servers that process many plaintext authentication attempts at a time, such as mail or Web servers. The LogonUser function does not cache credentials for this logon type.
            LOGON32_LOGON_BATCH = 4,
            //Indicates a service-type logon. The credentials are contained in the token of a process executing on behalf of the user.
            LOGON32_LOGON_SERVICE = 5,
            //This logon type is for GINA DLLs that log on users who will be interactively using the computer. This logon type can generate a unique audit record that shows when the workstation was unlocked.

            LOGON32_LOGON_UNLOCK = 7,
            //This logon type preserves the name and password in the authentication package, which allows the server to make connections to other network servers while impersonating the client. A server can accept plaintext credentials from a client, call LogonUser, verify that the user can access the system across the network, and still communicate with other servers.
            LOGON32_LOGON_NETWORK_CLEARTEXT = 8,
            //This logon type allows the caller to clone its current token and specify new credentials for outbound connections. The new logon session has the same local identifier but uses different credentials for other network connections.
            LOGON32_LOGON_NEW_CREDENTIALS = 9,
        }

        [Flags]
        private enum LogonProvider
        {
            //Use the standard logon provider for the system.
            //The default security provider is negotiate, unless you pass NULL for the domain name and the user name 
            //is not in UPN format. In this case, the default provider is NTLM. 
            //NOTE: Windows 2000/NT:   The default security provider is NTLM.
            LOGON32_PROVIDER_DEFAULT = 0,
            LOGON32_PROVIDER_WINNT35 = 1,
            LOGON32_PROVIDER_WINNT40 = 2,
            LOGON32_PROVIDER_WINNT50 = 3
        }

        #endregion

        /// <summary>
        /// INFINITE and WAIT_FAILED are not used in the code shown.
        /// </summary>
        private const UInt32 INFINITE = 0xFFFFFFFF;
        private const UInt32 WAIT_FAILED = 0xFFFFFFFF;
        private const UInt32 CREATE_UNICODE_ENVIRONMENT = 0x00000400;

        /// <summary>
        /// Allows for the launching of a process under another user using alternate user credentials.
        /// </summary>
        /// <param name="command">The full command line to be executed.</param>
        /// <param name="domain">The domain of the user.</param>
        /// <param name="userName">The name of the user.</param>
        /// <param name="password">The password to be used for the user.</param>
        /// <returns></returns>
        public static int LaunchProcessAsUser(string command, string domain, string userName, string password)
        {
            // The handles start zeroed so that the finally block can run whichever step failed
            // first.
            var pi = new PROCESS_INFORMATION();
            var si = new STARTUPINFO();
            bool result = false;
            var environmentBlock = IntPtr.Zero;
            IntPtr hImpersonationToken = IntPtr.Zero;

            try
            {
                // The helper takes the domain before the user name. It reorders them for the
                // native call.
                result = LogonUser(domain, userName, password, LogonType.LOGON32_LOGON_INTERACTIVE, out hImpersonationToken);
                if (!result)
                {
                    // The UAC system (Consent.exe) sometimes denies the 
                    // attempt to log in as an interactive user for some reason,
                    // but will allow a batch login which is just as good for
                    // this insrumentation.
                    if (Marshal.GetLastWin32Error() == 1385)
                    {
                        result = LogonUser(domain, userName, password, LogonType.LOGON32_LOGON_BATCH, out hImpersonationToken);
                    }

                    if (!result)
                    {
                        throw new Exception("Logon error #" + Marshal.GetLastWin32Error());
                    }
                }

                // Load user profile to capture its user-specific environment 
                // so we can impersonate the user thoroughly.
                var profileInfo = new PROFILE_INFO();
                // The size must be set before the call. The hProfile returned here is never
                // unloaded by this method.
                profileInfo.dwSize = Marshal.SizeOf(profileInfo);
                profileInfo.lpUserName = userName;
                // A value of 1 is PI_NOPROFILE... the comment on the right already says the UI is
                // suppressed.
                profileInfo.dwFlags = 1; // Prevent ui from displaying; no way to return it
                result = LoadUserProfile(hImpersonationToken, ref profileInfo);
                if (!result)
                {
                    throw new Exception("LoadUserProfile error #" + Marshal.GetLastWin32Error());
                }

                // Create an environment block representing the logged in user.
                // This is used in creating the process to be run, and allows it
                // to install to the user profile without permissions errors.
                result = CreateEnvironmentBlock(out environmentBlock, hImpersonationToken, false);
                if (!result)
                {
                    throw new Exception("CreateEnvironmentBlock error #" + Marshal.GetLastWin32Error());
                }

                // CreateProcessAsUser rejects a STARTUPINFO whose cb is not set to the structure
                // size.
                si.cb = Marshal.SizeOf(si);

                var curDir = Directory.GetCurrentDirectory();

                // The interactive desktop (and sub-desktops specified by their name) are NOT equivalent to Windows Stations.
                // Set this string to specify the interactive windows station and desktop.
                // If we don't specify this, even a batch login will have problems because it tries to access a desktop
                // in a non-existent window station.
                si.lpDesktop = @"WinSta0\Default";

                result = CreateProcessAsUser(
                    hImpersonationToken,
                    null, // Application Name
                    command, // Command Line
                    IntPtr.Zero, // Process Attributes
                    IntPtr.Zero, // Thread Attributes
                    false,       // Inherit Handles
                    CREATE_UNICODE_ENVIRONMENT,
                    environmentBlock,   // Environment block
                    curDir, // Current Directory,
                    ref si, // Startup Info.
                    out pi); // Process Information

                if (!result)
                {
                    throw new Exception("CreateProcessAsUser error #" + Marshal.GetLastWin32Error());
                }

                // Only the id is returned. Both process handles are closed in the finally block,
                // so the caller has to reopen the process by its id.
                return pi.dwProcessId;
            }
            finally
            {
                // These cleanup calls also run with zero handles on early failures; their results
                // are ignored.
                DestroyEnvironmentBlock(environmentBlock);

                CloseHandle(pi.hThread);
                CloseHandle(pi.hProcess);
                CloseHandle(hImpersonationToken);
            }
        }

        /// <summary>
        /// Helper method to call the platform invoke LogonUser method so it handles the boilerplate parameters.
        /// </summary>
        /// <param name="domain">The domain.</param>
        /// <param name="userName">The name of the user.</param>
        /// <param name="password">The password to use for the user.</param>
        /// <param name="logonType">Type of the logon.</param>
        /// <param name="hToken">The token returned.</param>
        /// <returns></returns>
        static bool LogonUser(string domain, string userName, string password, LogonType logonType, out IntPtr hToken)
        {
            // An empty domain becomes ".", which means the local account database.
            return LogonUser(userName, string.IsNullOrEmpty(domain) ? "." : domain, password, logonType, LogonProvider.LOGON32_PROVIDER_DEFAULT, out hToken);
        }

        /// <summary>
        /// Cleanup for impersonation.
        /// </summary>
        /// <param name="hToken">Login token returned by LogonUser.</param>
        /// <param name="hUserProfile">Profile token returned in PROFILE_INFO by LoadUserProfile.</param>
        public static void CleanupImpersonatedLoginAndProfile(IntPtr hToken, IntPtr hUserProfile)
        {
            try
            {
                if (hUserProfile != IntPtr.Zero)
                {
                    // Call to DllMain() in UserProfile Returns error (1054) which is not necessarily an error.
                    // Checked private and public forums on the web and can safely ignore it.
                    if (!UnloadUserProfile(hToken, hUserProfile))
                    {
                        throw new Exception("UnloadUserProfile error #" + Marshal.GetLastWin32Error());
                    }
                }
            }
            finally
            {
                CloseHandle(hToken);
            }
        }
    }
}
