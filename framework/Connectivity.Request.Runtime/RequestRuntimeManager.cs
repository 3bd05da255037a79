using Connectivity.Request.Runtime;

namespace Connectivity.Common
{
    /// <summary> The process's one request runtime and the executor its callers share. </summary>
    public class RequestRuntimeManager
    {
        private static readonly RequestRuntimeManager s_instance = new RequestRuntimeManager();

        private RequestRuntimeManager()
        {
            Runtime = new RequestRuntime();
            RequestExecutor = Runtime.CreateExecutor();
        }

        public static RequestRuntimeManager Instance
        {
            get { return s_instance; }
        }

        public RequestRuntime Runtime { get; private set; }

        public RequestExecutor RequestExecutor { get; private set; }

        /// <summary> The hosting program, set by Initialize; null in a program of its own. </summary>
        public Connectivity.Request.Common.Interfaces.AutomatedApplication AutomatedApplication { get; private set; }

        /// <summary>
        /// Sets the runtime up inside a host program: the add-in's configuration file (whose
        /// settings ConfigUtil reads) and the host's description. The first argument (a recording
        /// of requests to replay) is not supported and must be null.
        /// </summary>
        public static void Initialize(object replayFile, string configFile, Connectivity.Request.Common.Interfaces.AutomatedApplication application)
        {
            if (replayFile != null)
                throw new System.NotSupportedException("Replaying requests is not supported.");
            Connectivity.Request.Runtime.Configuration.ConfigUtil.ConfigFile = configFile;
            s_instance.AutomatedApplication = application;
        }

        /// <summary> Ends the runtime's use by the host: forgets the host and its configuration file. </summary>
        public void Dispose()
        {
            AutomatedApplication = null;
            Connectivity.Request.Runtime.Configuration.ConfigUtil.ConfigFile = null;
        }
    }
}
