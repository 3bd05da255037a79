/*
 * Calls a WCF service of contract T through a channel built from the shared binding details,
 * running each call on the thread pool. The channel is created lazily on first use from the
 * details' current Endpoint. If a call throws EndpointNotFoundException, a new channel is made
 * from the then-current Endpoint and the call is retried once. Any other exception surfaces
 * directly from the awaited task. CloseAsync or Dispose closes the channel factory.
 */
namespace Autodesk.Common.ServiceModel
{
    using System;
    using System.ServiceModel;
    using System.Threading.Tasks;

    public sealed class WcfServiceClient<T> : IDisposable
    {
        private T m_wedgeServiceImpl;
        private ChannelFactory<T> m_factory;
        private readonly IWcfServiceBindingDetails m_bindingDetails;

        internal WcfServiceClient(IWcfServiceBindingDetails bindingDetails)
        {
            m_bindingDetails = bindingDetails;
        }

        // If a connection to a service can't be found, assume it may have stopped and started again on a different port
        // and attempt to set up channel factory again
        public async Task<TResult> ExecuteMethodAsync<TResult>(Func<T, TResult> webServiceMethod)
        {
            if (m_wedgeServiceImpl == null)
            {
                m_wedgeServiceImpl = SetUpClientChannelFactory();
            }

            var result = await TrySendMessageToReceptionSerivceAsync(webServiceMethod);
            // Item1 is false only after EndpointNotFoundException, and an exception from the
            // second attempt is rethrown below, so there is at most one retry.
            if (!result.Item1)
            {
                m_wedgeServiceImpl = SetUpClientChannelFactory();
                result = await TrySendMessageToReceptionSerivceAsync(webServiceMethod);
            }

            // Item3 stays null on success, so a retry that succeeds returns its result normally.
            var resultException = result.Item3;
            if (resultException != null)
            {
                throw resultException;
            }

            return result.Item2;
        }

        public Task ExecuteMethodAsync(Action<T> webServiceMethod)
        {
            return ExecuteMethodAsync(ToFunc(webServiceMethod));
        }

        private static Func<T, IntPtr> ToFunc(Action<T> action)
        {
            // The zero IntPtr is a dummy result that lets actions reuse the Func path; the caller
            // sees only a plain Task.
            return t =>
            {
                action(t);
                return new IntPtr(0);
            };
        }

        private Tuple<bool, X, Exception> TrySendMessageToReceptionSerivce<X>(Func<T, X> webServiceMethod)
        {
            Exception exception = null;
            X result = default(X);
            try
            {
                result = webServiceMethod(m_wedgeServiceImpl);
                return Tuple.Create(true, result, exception);
            }
            catch (EndpointNotFoundException ex)
            {
                exception = ex;
                return Tuple.Create(false, result, exception);
            }
        }

        private Task<Tuple<bool, X, Exception>> TrySendMessageToReceptionSerivceAsync<X>(Func<T, X> webServiceMethod)
        {
            // Task.Run moves the blocking WCF call off the caller's thread.
            return Task.Run(() =>
            {
                return TrySendMessageToReceptionSerivce(webServiceMethod);
            });
        }

        private T SetUpClientChannelFactory()
        {
            var remoteAddress = new EndpointAddress(m_bindingDetails.Endpoint);
            var binding = m_bindingDetails.CreateBinding();
            // The factory is built only once, so its binding stays fixed after the first call;
            // each channel is created for the current endpoint address.
            if (m_factory == null)
            {
                m_factory = new ChannelFactory<T>(binding, remoteAddress);
            }
            return m_factory.CreateChannel(remoteAddress);
        }

        public async Task CloseAsync()
        {
            if (m_factory == null)
            {
                return;
            }

            // FromAsync wraps the Begin/End close pair as a Task; the field is cleared only after
            // the close completes, so a failed close leaves the factory set.
            await Task.Factory.FromAsync(m_factory.BeginClose(null, null), m_factory.EndClose);
            m_factory = null;
        }

        public void Dispose()
        {
            if (m_factory != null)
            {
                m_factory.Close();
                m_factory = null;
            }
        }
    }
}
