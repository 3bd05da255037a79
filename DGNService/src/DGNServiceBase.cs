using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

namespace DGNService
{
    /// <summary>
    /// Derived classes call RegisterCommunicationChannel to connect, then Dispose to unregister the
    /// channel and drop the proxy.
    /// </summary>
    public abstract class DGNServiceBase : IDisposable
    {
        /// <summary>
        /// The common well known URI for all versions of Dynamo
        /// </summary>
        public const string PORTNAME = "DGNServer";
        /// <summary>
        /// The protocol for communication between Dynamo and the Client
        /// </summary>
        public const string PROTOCOLTYPE = "ipc://";

        /// <summary>
        /// Proxy object representing the DGNServer hosted in Dynamo application.
        /// </summary>
        protected IDGNServer m_dgnServerProxy;

        /// <summary>
        /// Communication channel between the Dynamo application and Client. This cannot be shared between
        /// versions of Dynamo and Micro Station because IPC channel name must be unique.
        /// </summary>
        protected IChannel m_clientIpcChannel;

        private string m_channelName;
        private bool m_disposed = false;

        #region Properties

        public IDGNServer DGNServerProxy
        {
            get
            {
                // Throws until RegisterCommunicationChannel has completed, and again after Dispose
                // clears the proxy.
                if (m_dgnServerProxy == null)
                    throw new DGNServiceException(Resource.E_PROXYUNINITIALIZED);

                return m_dgnServerProxy;
            }
        }

        /// <summary>
        /// The name of the client channel.
        /// </summary>
        public string ChannelName
        {
            get
            {
                return m_channelName;
            }
        }

        #endregion

        protected void RegisterCommunicationChannel(string channelName)
        {
            // Stored before registration, so ChannelName holds the requested name even if
            // registration or proxy creation then throws.
            m_channelName = channelName;
            m_clientIpcChannel = new IpcClientChannel(m_channelName, new BinaryClientFormatterSinkProvider());
            // Registering a second channel under a name already registered in this process throws
            // RemotingException, so each name may be registered only once until Dispose
            // unregisters it.
            ChannelServices.RegisterChannel(m_clientIpcChannel, false);

            string serviceUrl = BuildServiceUrl(m_channelName);


            // Create proxy dynamically instead of using Activator. RemoteObject.GetProxy
            // appears to create StackOverFlowException, quickly exhausting the stack.
            DGNServerProxy proxy = GetDGNServerProxy(serviceUrl);
            // Get the transparent proxy
            m_dgnServerProxy = (IDGNServer)proxy.GetTransparentProxy();
            // Work around for bug found when testing on isolated environments (Win 7 Ult 64 bit) 
            // We found that everytime Dynamo is loaded, a client channel is created for it, however
            // communicaiton will fail thereafter even using the same instance of the IPC server. We
            // can fix this by unloading the client channel for Dynamo when it is closed, forcing a new channel
            // to always be created when a plugin attempts to communicate with Dynamo. As a result of this fix
            // a valid Proxy object should always be returned. In the event that a proxy object is null, a DGNServiceException
            // will be thrown.
            if (m_dgnServerProxy == null)
                throw new DGNServiceException(string.Format(Resource.E_DYNAMOSERVICECHANNELUNAVAILABLE, serviceUrl));
        }

        #region Dispose Pattern Methods

        /// <summary>
        /// Public implementation of Dispose pattern callable by consumers.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing once a previous call has completed.
            if (!m_disposed)
            {
                if (disposing)
                {

                    try
                    {
                        if (m_clientIpcChannel != null)
                        {
                            // Unregister our channel
                            ChannelServices.UnregisterChannel(m_clientIpcChannel);
                            // Cleared right after unregistering so a retried Dispose skips this
                            // step.
                            m_clientIpcChannel = null;
                        }

                        if (m_dgnServerProxy != null)
                        {
                            // Release references to IPC server
                            m_dgnServerProxy = null;
                        }
                    }
                    catch (RemotingException)
                    {
                        // If we have already disconnected from the remote instance of the Dynamo
                        // server the RemotingException will be thrown, this can be safely ignored
                        // as it is expected.
                        // Sets to null to release references to IPC server
                        m_dgnServerProxy = null;
                        // Both fields are cleared so a later Dispose call does not try to
                        // unregister the channel a second time.
                        m_clientIpcChannel = null;
                    }
                    catch (Exception e)
                    {
                        // Any failure other than RemotingException is wrapped and rethrown before
                        // m_disposed is set, so a later Dispose call runs the cleanup again.
                        throw new DGNServiceException(Resource.E_DISPOSEERROR, e);
                    }
                }
                m_disposed = true;
            }
        }

        #endregion

        #region Private Methods

        private string BuildServiceUrl(string channelName)
        {
            return PROTOCOLTYPE + channelName + '/' + PORTNAME;
        }

        private DGNServerProxy GetDGNServerProxy(string url)
        {
            return new DGNServerProxy(typeof(IDGNServer), url);
        }

        #endregion
    }

    /// <summary>
    /// Serializable, together with the serialization constructor, is needed for this exception to
    /// be marshalled across a remoting boundary.
    /// </summary>
    [Serializable]
    /// <summary>
    /// This exception is thrown when an unexpected DGNServiceException is thrown.
    /// </summary>
    public class DGNServiceException : Exception
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public DGNServiceException()
        {

        }
        /// <summary>
        /// Constructor with a custom message.
        /// </summary>
        /// <param name="message"></param>
        public DGNServiceException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// Serialization constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public DGNServiceException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            
        }
        /// <summary>
        /// Constructor with inner exception.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public DGNServiceException(string message, Exception innerException)
            : base(message, innerException)
        {

        }
    }
}
