using System;
using System.Diagnostics;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace DynamoService
{
    /// <summary>
    /// Owns the helper process: each constructor starts it, opens a pipe to it and confirms it
    /// answers. Dispose asks it to release and then kills it.
    /// </summary>
    public class DynamoService : DynamoServiceBase
    {
        #region members
        private Process m_dynamoServiceHostProcess;

        public Process DynamoServiceHost
        {
            get
            {
                return m_dynamoServiceHostProcess;
            }
        }
        /// <summary>
        /// Relative path, joined to the folder of this assembly by the first two constructors.
        /// </summary>
        public const string HOSTNAME = "DynamoServiceHost\\" + "DynamoServiceHost.exe";
        private const string DEFAULT_APP_NAME = "Autodesk Vault";
        #endregion

        [DllImport("User32", CharSet = CharSet.Unicode)]
        static extern int ShowWindow(int hwnd, int nCmdShow);

        public int RequestCount { get; set; } = 0;
        /// <summary>
        /// Initializes a new instance of the <see cref="DynamoService" /> class.
        /// This default constructor will initialize the service in the directory of DynamoService.dll
        /// and will start default application and default revit
        /// </summary>
        /// <exception cref="DynamoServiceException">DynamoServiceException occurs when DynamoServiceHost doesn't exist </exception>
        public DynamoService()
        {
            // Assembly.Location is the folder of this DLL, so the helper must be deployed in a
            // DynamoServiceHost subfolder beside it.
            string dynamoServiceHostPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), HOSTNAME);

            if (!File.Exists(dynamoServiceHostPath))
            {
                throw new DynamoServiceException(Resource.E_DYNAMOSERVICEHOSTNOTFOUND);
            }

            // This constructor passes the helper's own folder where the other constructors pass a
            // Revit install path.
            string currentPath = Path.GetDirectoryName(dynamoServiceHostPath);
            StartHost(dynamoServiceHostPath, currentPath, DEFAULT_APP_NAME);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DynamoService" /> class.
        /// This constructor will initialize the service in the directory of DynamoService.dll
        /// and will start default application and revit
        /// </summary>
        /// <param name="revitPath">user specified Revit installation folder</param>
        /// <exception cref="DynamoServiceException">DynamoServiceException occurs when either revitPath or DynamoServiceHost doesn't exist </exception>
        public DynamoService(string revitPath)
        {
            //check input
            if (!Directory.Exists(revitPath))
            {
                throw new DynamoServiceException(Resource.E_REQUIREREVIT);
            }

            // Compute the path to DynamoServiceHost
            string dynamoServiceHostPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), HOSTNAME);
            if (!File.Exists(dynamoServiceHostPath))
            {
                throw new DynamoServiceException(Resource.E_DYNAMOSERVICEHOSTNOTFOUND);
            }
            
            StartHost(dynamoServiceHostPath, revitPath, DEFAULT_APP_NAME);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DynamoService" /> class.
        /// </summary>
        /// <param name="dynamoHostPath">The DynamoServiceHost path.  This is required.</param>
        /// <param name="revitPath">The host Revit installation path.  This is required</param>
        /// <param name="appName">The default application name.  This is required.  Must refer to an application
        /// in the application installation folder - this installation folder location is provided by the Revit Host and is specific to a 
        /// Revit version</param>
        /// <exception cref="DynamoServiceException">DynamoServiceException will be thrown if dynamoHostPath doesn't exist</exception>
        public DynamoService(string dynamoHostPath, string revitPath, string appName)
        {
            // Check whether dynamoServiceHostPath exists
            if (!File.Exists(dynamoHostPath))
            {
                throw new DynamoServiceException(Resource.E_DYNAMOSERVICEHOSTNOTFOUND);
            }
            
            StartHost(dynamoHostPath, revitPath, appName);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DynamoService" /> class.
        /// </summary>
        /// <param name="dynamoHostPath">The DynamoServiceHost path.  This is required</param>
        /// <param name="revitPath">The host Revit installation path.  This is required</param>
        /// <param name="appName">The default application name.  This is required.  Must refer to an application
        /// in the application installation folder - this installation folder location is provided by the Revit Host and is specific to a 
        /// Revit version</param>
        /// <param name="userName">The username under which to launch Revit. This can be qualified for the domain or not. 
        /// Examples: .\user or DOMAIN\user.</param>
        /// <param name="password">The password for the user.</param>
        /// <exception cref="DynamoServiceException">Dynamo Service Exception will be thrown if dynamoHostPath doesn't exist</exception>
        public DynamoService(string dynamoHostPath, string revitPath, string appName, string userName, string password)
        {
            // Check whether dynamoServiceHostPath exists
            if (!File.Exists(dynamoHostPath))
            {
                throw new DynamoServiceException(Resource.E_DYNAMOSERVICEHOSTNOTFOUND);
            }

            char[] splitChars = new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            // A bare user name with no separator is passed through unchanged.
            if (userName.IndexOfAny(splitChars) != -1)
            {
                var comps = userName.Split(splitChars);
                if (comps[0] == ".")
                {
                    userName = Environment.MachineName + "\\" + comps[1];
                }
            }

            StartHost(dynamoHostPath, revitPath, appName, userName, password);
        }

        #region Method

        /// <summary>
        /// Generate a unique channel name
        /// </summary>
        /// <returns>A string of unique channel name</returns>
        private string GenerateChannelName()
        {
            // A fresh GUID per instance gives each helper its own pipe, e.g. "Dynamo.3f2a…", so
            // several services can run side by side.
            return string.Format("Dynamo.{0}", Guid.NewGuid());
        }

        /// <summary>
        /// Start DynamoHost process and registed client channel
        /// </summary>
        /// <param name="dynamoHostPath">The DynamoService executable path</param>
        /// <param name="revitPath">The host Revit installation path</param>
        /// <param name="appName">The default application name</param>
        /// <returns>Succeeded in starting DynamoHost</returns>
        private bool StartHost(string dynamoHostPath, string revitPath, string appName)
        {
            return StartHost(dynamoHostPath, revitPath, appName, null, null);
        }

        /// <summary>
        /// Start DynamoHost process and registed client channel
        /// </summary>
        /// <param name="dynamoHostPath">The DynamoService executable path</param>
        /// <param name="revitPath">The host Revit installation path</param>
        /// <param name="appName">The default application name</param>
        /// <param name="userName">The username under which to launch Revit.</param>
        /// <param name="password">The password for the user.</param>
        /// <returns>Succeeded in starting DynamoHost</returns>
        private bool StartHost(string dynamoHostPath, string revitPath, string appName, string userName, string password)
        {
            try
            {
                // Generate channel name
                string channelName = GenerateChannelName();

                // A null or empty user name launches the helper under the current account;
                // anything else goes through the user-launch path.
                if (string.IsNullOrEmpty(userName))
                {
                    StartProcess(dynamoHostPath, revitPath, appName, channelName);
                }
                else
                {
                    StartProcessImpersonated(dynamoHostPath, revitPath, appName, channelName, userName, password);
                }
                
                // The channel can only be registered after the process exists, because its Id is
                // read from the started process.
                RegisterCommunicationChannel(channelName, m_dynamoServiceHostProcess.Id);

                // Echo confirms that the helper's pipe answers before any real request is sent.
                if (!DynamoServerProxy.Echo())
                {
                    throw new DynamoServiceException(Resource.E_DYNAMOSERVICEHOSTNOTFOUND);
                }

                // Initialize the server, this step is crucial
                DynamoServerProxy.Initalize();
            }
            catch (Exception e)
            {
                // Try to stop host
                try
                {
                    // Any startup failure kills a half-started helper so it is not left running;
                    // errors from the kill are ignored so the original error is the one reported.
                    StopHost();
                }
                // Fail to start host
                catch (Exception) { }

                // Throw exception to caller
                throw new DynamoServiceException(Resource.E_ERRORDURINGUPDATEVIEW, e);
            }
            return true;
        }

        private void StartProcess(string dynamoHostPath, string revitPath, string appName, string channelName)
        {
            // Start the host
            m_dynamoServiceHostProcess = new Process();
            m_dynamoServiceHostProcess.StartInfo.FileName = dynamoHostPath;
            // Each argument is quoted so paths containing spaces reach the helper as one argument.
            // The last argument is the UI culture's three-letter Windows language name in lower
            // case.
            m_dynamoServiceHostProcess.StartInfo.Arguments = string.Format("\"{0}\" \"{1}\" \"{2}\" \"{3}\"", channelName, revitPath, appName, CultureInfo.CurrentUICulture.ThreeLetterWindowsLanguageName.ToLower());
            m_dynamoServiceHostProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            m_dynamoServiceHostProcess.StartInfo.CreateNoWindow = true;
            // With UseShellExecute true, the window style is what hides the helper; CreateNoWindow
            // applies only when the shell is not used.
            m_dynamoServiceHostProcess.StartInfo.UseShellExecute = true;
            m_dynamoServiceHostProcess.Start();
        }

        private void StartProcessImpersonated(string dynamoHostPath, string revitPath, string appName, string channelName, string userName, string password)
        {
            // Start the host
            string commandLine = string.Format("{0} \"{1}\" \"{2}\" \"{3}\" \"{4}\"", dynamoHostPath, channelName, revitPath, appName, CultureInfo.CurrentUICulture.ThreeLetterWindowsLanguageName.ToLower());
            string domain = ".";
            // A user name with no backslash is treated as a local account under the "." domain.
            if (userName.Contains('\\'))
            {
                var parts = userName.Split(new char[] { '\\' });
                domain = parts[0];
                userName = parts[1];
            }

            int pid = ProcessUtility.LaunchProcessAsUser(commandLine, domain, userName, password);
            // The Process is looked up from the PID; if the helper has already exited,
            // GetProcessById throws, and StartHost turns that into its wrapped exception.
            m_dynamoServiceHostProcess = Process.GetProcessById(pid);
        }

        /// <summary>
        /// Stop the host process
        /// </summary>
        /// <returns>Succeeded in stopping DynamoHost</returns>
        private bool StopHost()
        {
            if (m_dynamoServiceHostProcess != null)
            {
                try
                {
                    // The field is cleared only after Kill succeeds. If Kill throws, the reference
                    // stays, so a later StopHost tries again.
                    m_dynamoServiceHostProcess.Kill();
                    m_dynamoServiceHostProcess = null;
                }
                catch { }
            }

            return true;
        }

        #endregion

        #region Protected virtual methods
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Tell server to release resource
                if (this.IsServerProxyRunning())
                {
                    DynamoServerProxy.Release();
                }

                // The base clears the proxy reference, so it has to run after Release has been
                // sent.
                base.Dispose(disposing);
            }
            finally
            {
                // Stop host process
                StopHost();
            }
        }
        #endregion
    }
}
