using System;
using System.ServiceModel;
using System.Threading.Tasks;
using JALVIREX.Service.Contracts;
using JALVIREX.Service.Initializer;
using JALVIREX.WcfClient.SDK;

namespace JALVIREX.Client.SDK
{
    /// <summary>
    /// An utility class which exposes api to interact with Jalvirex WCF Service.
    /// </summary>
    public sealed class JalvirexWcfServiceApi : JalvirexWcfServiceApiBase, IJalvirexApi
    {
        /// <summary>
        /// Set only after StartJalvirexService completes; a start that throws leaves it false.
        /// </summary>
        public bool JalvirexServiceStarted { get; private set; }
        private JalvirexFileReferenceWcfServiceApi m_FileReferenceApi;
        private JalvirexFilePropertyWcfServiceApi m_FilePropertyApi;
        private JalvirexConfigurationWcfServiceApi m_ConfigurationApi;
        private JalvirexFrameworkWcfServiceApi m_frameworkApi;
        private CoreInitSettings m_CoreInitSettings;
        private bool m_IsInitialized;

        public IJalvirexFileReferenceApi FileReferenceApi => m_FileReferenceApi;

        public IJalvirexConfigurationApi ConfigurationApi => m_ConfigurationApi;

        public IJalvirexFilePropertyApi FilePropertyApi => m_FilePropertyApi;

        /// <summary>
        /// Settings are stored before initialization so StartJalvirexService can later pass them to the
        /// service manager.
        /// </summary>
        public Task InitializeAsync(CoreInitSettings coreInitSettings)
        {
            if (coreInitSettings == null)
            {
                throw new ArgumentNullException("coreInitSettings");
            }
            m_CoreInitSettings = coreInitSettings;
            return InitializeServiceAsync(coreInitSettings);
        }

        public IJalvirexFrameworkApi FrameworkApi => m_frameworkApi;

        /// <summary>
        /// Builds the client on a worker thread; m_IsInitialized is set last, so the guards in
        /// GetEndpointAddress and StartJalvirexService fail until every API wrapper exists.
        /// </summary>
        public Task InitializeServiceAsync(CoreInitSettings coreInitSettings)
        {
            return Task.Factory.StartNew(() =>
            {
                // Calling this again replaces the shared client and every API wrapper; wrappers
                // handed out earlier keep the old client.
                m_jalvirexServiceClient = new JALVIREXServiceClient();

                // WcfClient is ready, Initialize all available Apis.
                m_FileReferenceApi = new JalvirexFileReferenceWcfServiceApi(m_jalvirexServiceClient);
                m_FilePropertyApi = new JalvirexFilePropertyWcfServiceApi(m_jalvirexServiceClient);
                m_ConfigurationApi = new JalvirexConfigurationWcfServiceApi(m_jalvirexServiceClient);
                m_frameworkApi = new JalvirexFrameworkWcfServiceApi(m_jalvirexServiceClient);
                m_IsInitialized = true;
            });
        }

        /// <summary>
        /// Gets the Wcf Service EndpointAddress, provides access to the Uri property.
        /// </summary>
        /// <returns>Current address details.</returns>
        public EndpointAddress GetEndpointAddress()
        {
            // Throws InvalidOperationException before initialization, while m_jalvirexServiceClient is
            // still null.
            if (!m_IsInitialized)
            {
                throw new InvalidOperationException(Resource.JalvirexWcfSvcApiNotInitEx);
            }
            return m_jalvirexServiceClient.GetEndpoint().Address;
        }

        public async Task StartJalvirexService()
        {
            // Requires InitializeAsync first: the service manager needs m_CoreInitSettings, which
            // only InitializeAsync sets.
            if(!m_IsInitialized)
            {
                throw new InvalidOperationException(Resource.JalvirexWcfSvcApiNotInitEx);
            }
            await JalvirexServiceManager.Instance.StartJalvirexService(m_CoreInitSettings);
            JalvirexServiceStarted = true;
        }

        /// <summary>
        /// Has no initialization check, so it can be called before initialization; the flag is
        /// cleared only once stopping succeeds.
        /// </summary>
        public async Task StopJalvirexService()
        {
            await JalvirexServiceManager.Instance.StopJalvirexService();
            JalvirexServiceStarted = false;
        }

        public OperationCancellationResult CancelOperation(OperationCancellationToken cancellationToken)
        {
            OperationCancellationResult retService = null;
            // The result is captured through the closure; it stays null if ExecuteMethod throws
            // before the call returns.
            ExecuteMethod(srvClient => retService = ((IFileOperationsService)srvClient.FileOperationService).CancelOperation(cancellationToken));
            return retService;
        }
    }
}
