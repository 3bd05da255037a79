/*
 * Holds the IPC proxy that a derived class creates by calling RegisterCommunicationChannel with a
 * channel name. That call builds a named-pipe client whose pipe name equals the channel name and
 * wraps it in a DynamoServerProxy. Reading DynamoServerProxy before registration, or after Dispose
 * has cleared it, throws DynamoServiceException. IsServerProxyRunning turns that error, and any
 * failed call, into false. Dispose runs its body once and drops the proxy reference only on the
 * disposing path.
 */
using System;
using Autodesk.IpcServiceFramework.Client;
using Autodesk.IpcServiceFramework.Client.NamedPipe;
using Microsoft.Extensions.DependencyInjection;

namespace DynamoService
{
    public abstract class DynamoServiceBase : IDisposable
    {
        #region members
        public const string PORTNAME = "DynamoServer";
        public const string PROTOCOLTYPE = "ipc://";
        protected IDynamoServer m_dynamoServerProxy;
        private string m_channelName;
        private bool m_disposed = false;

        /// <summary>
        /// Callers go through this getter rather than the field, so using the proxy too early or
        /// after disposal fails with a clear error instead of a null reference.
        /// </summary>
        public IDynamoServer DynamoServerProxy
        {
            get
            {
                if (m_dynamoServerProxy == null)
                {
                    throw new DynamoServiceException(Resource.E_PROXYUNINITIALIZED);
                }

                return m_dynamoServerProxy;
            }
        }

        public string ChannelName { get { return m_channelName; } }

        #endregion

        #region Methods

        /// <summary>
        /// Register a client channel and get the proxy to remote DynamoServerHost
        /// </summary>
        /// <param name="channelName">The unqiue channel name for DynamoService</param>
        /// <param name="pid">The process id of DynamoServiceHost</param>
        protected void RegisterCommunicationChannel(string channelName, int pid)
        {
            // Register channel
            m_channelName = channelName;
            string serviceUrl = BuildServiceUrl(m_channelName);

            // Each registration builds its own service provider. The client is looked up by the
            // name it was registered under, so clientName and the CreateClient argument must stay
            // the same string.
            IServiceProvider serviceProvider = new ServiceCollection()
                .AddNamedPipeIpcClient<IDynamoServer>(
                    clientName: channelName, 
                    pipeName: channelName)
                .BuildServiceProvider();
            IIpcClientFactory<IDynamoServer> clientFactory = serviceProvider.GetRequiredService<IIpcClientFactory<IDynamoServer>>();
            var client = clientFactory.CreateClient(channelName);
            m_dynamoServerProxy = new DynamoServerProxy(client);

            if (m_dynamoServerProxy == null)
            {
                throw new DynamoServiceException(string.Format(Resource.E_DYNAMOSERVICECHANNELUNAVAILABLE, serviceUrl));
            }
        }

        #endregion

        #region IDisposable members
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose the channel
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Guards repeated Dispose calls, so an override that calls base.Dispose more than once
            // does nothing after the first call.
            if (!m_disposed)
            {
                if (disposing)
                {
                    try
                    {
                        if (m_dynamoServerProxy != null)
                        {
                            m_dynamoServerProxy = null;
                        }
                    }
                    catch (Exception e)
                    {
                        throw new DynamoServiceException(Resource.E_DISPOSEERROR, e);
                    }

                }
                m_disposed = true;
            }
        }
        #endregion

        #region Protected helper method

        private string BuildServiceUrl(string channelName)
        {
            return String.Format("{0}{1}/{2}", PROTOCOLTYPE, channelName, PORTNAME);
        }

        /// <summary>
        /// Check whether the server proxy answers
        /// </summary>
        /// <returns>true if the proxy could be queried</returns>
        public bool IsServerProxyRunning()
        {
            bool isRunning = false;

            try
            {
                // Any reply counts as running, whatever it says. A missing proxy, a timeout or a
                // failed call lands in the catch and leaves false.
                _ = DynamoServerProxy.IsFaulted();

                isRunning = true;
            }
            catch { }

            return isRunning;
        }
        #endregion
    }
}
