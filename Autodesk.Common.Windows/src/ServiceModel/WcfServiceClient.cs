namespace Autodesk.Common.Windows.ServiceModel
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ServiceModel;
    using System.Threading.Tasks;

    /// <summary>
    /// Wraps a WCF client object whilst exposing `async` convenience methods.
    /// </summary>
    /// <typeparam name="T">The WCF service reference object type.</typeparam>
    public sealed class WcfServiceClient<T> : IDisposable
    {
        private T m_wedgeServiceImpl;
        private ChannelFactory<T> m_factory;
        private readonly IWcfServiceBindingDetails m_bindingDetails;

        internal WcfServiceClient(IWcfServiceBindingDetails bindingDetails)
        {
            this.m_bindingDetails = bindingDetails;
        }

        /// <summary>
        /// Sends a message to a WCF webservice
        /// </summary>
        /// <typeparam name="TResult">The response type returned by the <paramref name="webServiceMethod"/></typeparam>
        /// <param name="webServiceMethod">Represents an action to execute against the WCF service</param>
        /// <returns>The result of executing the <paramref name="webServiceMethod"/></returns>
        [SuppressMessage("Microsoft.Design", "CA1062")]
        public async Task<TResult> ExecuteMethodAsync<TResult>(Func<T, TResult> webServiceMethod)
        {
            // The channel is created lazily on first use.
            if (null == this.m_wedgeServiceImpl)
            {
                m_wedgeServiceImpl = SetUpClientChannelFactory();
            }

            var result = await TrySendMessageToReceptionSerivceAsync(webServiceMethod);
            // A false flag means only that the endpoint could not be reached; the channel is
            // rebuilt and the call retried exactly once, and a second failure is thrown to the
            // caller.
            if (!result.Item1)
            {
                m_wedgeServiceImpl = SetUpClientChannelFactory();
                result = await TrySendMessageToReceptionSerivceAsync(webServiceMethod);
            }

            var exception = result.Item3;
            if(exception != null)
            {
                // Only EndpointNotFoundException is captured here; every other exception from the
                // service call propagates directly from the task.
                throw exception;
            }
            return result.Item2;
        }

        /// <summary>
        /// Sends an asynchronous message to a WCF webservice.
        /// </summary>
        /// <param name="webServiceMethod">Represents an action to execute against the WCF service</param>
        /// <returns>Returns an asynchronous task which completes when the message has been sent to the WCF webservice.</returns>
        /// <remarks>This method is used for void-returning WCF service calls.</remarks>
        public Task ExecuteMethodAsync(Action<T> webServiceMethod)
        { 
            // Void calls are wrapped in a function returning IntPtr.Zero so that both overloads
            // share one retry path; the dummy result is discarded.
            return ExecuteMethodAsync(ToFunc(webServiceMethod));
        }

        private static Func<T, IntPtr> ToFunc(Action<T> action)
        {
            return (T t) =>
            {
                action(t);
                return IntPtr.Zero;
            };
        }

        private Tuple<Boolean, X, Exception> TrySendMessageToReceptionSerivce<X>(Func<T, X> webServiceMethod)
        {
            Exception exception = null;
            X result = default(X);
            try
            {
                // The call runs synchronously on a pool thread, so a blocking service call does
                // not hold up the caller.
                result = webServiceMethod(m_wedgeServiceImpl);
                return Tuple.Create(true, result, exception);
            }
            catch (EndpointNotFoundException e)
            {
                exception = e;
                return Tuple.Create(false, result, exception);
            }
        }

        private Task<Tuple<Boolean, X, Exception>> TrySendMessageToReceptionSerivceAsync<X>(Func<T, X> webServiceMethod)
        {
            return Task.Run(() => {
                return TrySendMessageToReceptionSerivce(webServiceMethod);
            });
        }

        private T SetUpClientChannelFactory()
        {
            // The endpoint and binding are read on every call, but they only take effect when the
            // factory is first created.
            var remoteAddress = new EndpointAddress(m_bindingDetails.Endpoint);
            var binding = m_bindingDetails.CreateBinding();

            // The factory is created once and reused; a reconnect creates a new channel from the
            // same factory.
            if (m_factory == null)
            {
                m_factory = new ChannelFactory<T>(binding, remoteAddress);
            }
            return m_factory.CreateChannel();
        }

        /// <summary>
        /// Asynchronously closes this WCF client.
        /// </summary>
        /// <returns>An awaitable task which completes when this WCF client has been closed.</returns>
        public async Task CloseAsync()
        {
            if (null == this.m_factory)
            {
                return;
            }

            // The factory is cleared only after it has closed, so a close that fails leaves it in
            // place for Dispose to try again.
            await Task.Factory.FromAsync(this.m_factory.BeginClose, this.m_factory.EndClose, null);
            m_factory = null;
        }

        public void Dispose()
        {
            if (null != this.m_factory)
            {
                this.m_factory.Close();
                this.m_factory = null;
            }
        }
    }
}
