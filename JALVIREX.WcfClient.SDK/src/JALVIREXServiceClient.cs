using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using JALVIREX.Common.Utils;
using JALVIREX.Service.Config;
using JALVIREX.Service.Contracts;

namespace JALVIREX.WcfClient.SDK
{
    /// <summary>
    /// Owns one proxy at a time and rebuilds it when it is missing or faulted, so callers never
    /// handle channel recreation themselves.
    /// </summary>
    public class JALVIREXServiceClient : IDisposable
    {
        private FileOperationsServiceClient m_JALVIREXServiceProxy;

        ~JALVIREXServiceClient()
        {
            Dispose(false);
        }


        /// <summary>
        /// Every read may replace the proxy, so read this property each time instead of keeping the
        /// result; a kept reference stays faulted.
        /// </summary>
        public IFileOperationsService FileOperationService
        {
            get
            {
                // JALVIREXServiceClient is mainly used to abstract WCF client channel management. We don't want the consumers
                // to worry about what happens when a channel gets 'Faulted' or closed. Hence we always check if the proxy
                // is valid before passing it to the consumer. It is upto the consumer to deal with other issues.

                CreateorUpdateJALVIREXServiceProxy();
                return m_JALVIREXServiceProxy;
            }
        }

        public IFileOperationsPropertyService FilePropertyService
        {
            // Goes through FileOperationService so the same fault check runs; the implicit
            // conversion works because IFileOperationsService extends this interface.
            get { return FileOperationService; }
        }

        public IFileOperationsReferenceService FileReferenceService
        {
            get { return FileOperationService; }
        }

        public IFileOperationsConfigurationService ConfigurationService
        {
            get { return FileOperationService; }
        }


        public ServiceEndpoint GetEndpoint()
        {
            CreateorUpdateJALVIREXServiceProxy();

            return m_JALVIREXServiceProxy.Endpoint;
        }


        /// <summary>
        /// The action can run twice: once, then once more after a CommunicationException, so it
        /// must tolerate being repeated. A failure on the second run propagates to the caller.
        /// </summary>
        public void ExecuteMethod(Action<JALVIREXServiceClient> executeMethodAction)
        {
            try
            {
                 _ExecuteMethod(executeMethodAction);
            }
            catch (CommunicationException)
            {
                // The proxy is rebuilt here only if the first failure left it faulted; otherwise
                // the retry uses the same proxy.
                _ExecuteMethod(executeMethodAction);
            }
        }


        private void _ExecuteMethod(Action<JALVIREXServiceClient> executeMethodAction)
        {
            CreateorUpdateJALVIREXServiceProxy();

            executeMethodAction.Invoke(this);
        }

        /// <summary>
        /// Cleans up all the WCF connections that may be open.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_JALVIREXServiceProxy != null)
                {
                    try
                    {
                        m_JALVIREXServiceProxy.Close();
                    }
                    catch (CommunicationException)
                    {
                        m_JALVIREXServiceProxy.Abort();
                    }
                    catch (TimeoutException)
                    {
                        m_JALVIREXServiceProxy.Abort();
                    }
                    // Clearing the field lets a later property read build a fresh proxy instead of
                    // using a closed one.
                    m_JALVIREXServiceProxy = null;
                }
            }
        }

        private void CreateorUpdateJALVIREXServiceProxy()
        {
            if (m_JALVIREXServiceProxy == null || m_JALVIREXServiceProxy.State == CommunicationState.Faulted)
            {
                // If the proxy is faulted we need to close it and then create a new one
                // because a faulted proxy cannot be used further.
                // https://msdn.microsoft.com/en-us/library/aa717050(v=vs.110).aspx#fault_behavior

                if (m_JALVIREXServiceProxy != null)
                {
                    m_JALVIREXServiceProxy.Abort();
                    m_JALVIREXServiceProxy.Close();
                }

                m_JALVIREXServiceProxy = FileOperationsServiceClient.CreateInstance();
            }
        }
    }
}
