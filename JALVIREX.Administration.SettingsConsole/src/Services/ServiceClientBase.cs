using JALVIREX.Service.Contracts;
using JALVIREX.WcfClient.SDK;
using System;
using System.ServiceModel;
using System.Threading.Tasks;

namespace JALVIREX.Administration.SettingsConsole.Services
{
    /// <summary>
    ///  Base abstract class for all service clients responsible for handling the service client proxy instance.  The
    ///  service client proxy instance is created for each method invocation to prevent sharing a single service
    ///  client proxy instance which would drop non FaultException<T> exception types for all subsequent service 
    ///  method proxies
    /// </summary>
    internal abstract class ServiceClientBase
    {
        /// <summary>
        /// Execute method and return modification result
        /// </summary>
        /// <param name="executeMethodAction"></param>
        /// <returns></returns>
        protected void ExecuteMethod(Action<JALVIREXServiceClient> executeMethodAction)
        {
            // The using statement handles exceptions thrown from within the code block.  The
            // client proxy is disposed (closed) when the code block is exited.  This avoids
            // the end-user workflow from changing due to service errors
            try
            {
                // create client proxy and execute the method
                using (var jalvirexServiceProxy = new JALVIREXServiceClient())
                {
                    // The action runs inside the using block, so the proxy is disposed whether it
                    // returns or throws.
                    executeMethodAction(jalvirexServiceProxy);
                }
            }
            // handle the service operations exceptions when there is an exception condition
            // defined in the operations contract of the service operation.
            // this handles any business logic errors that are appropriate
            catch (FaultException x)
            {
                // Only typed faults carrying a ServiceException detail give their own message;
                // other faults fall through to the generic rethrow below.
                if (x is FaultException<ServiceException> faultException)
                {
                    var serviceException = faultException.Detail;

                    // if there is a valid service exception then show it
                    if (serviceException != null)
                    {
                        // The fault's inner exception is dropped here; only the service's message
                        // reaches the user.
                        throw new Exception(serviceException.Message);
                    }
                }

                // Reached for untyped faults and for typed ones whose Detail is null.
                throw new Exception(x.Message, x.InnerException);
            }
            // handle the service connection terminating, e.g.
            //     * service crashes unexpectedly
            //     * client is outside of a firewall and cannot connect to the service
            catch (CommunicationException x)
            {
                // FaultException derives from CommunicationException, so this catch must stay
                // after the fault catch or faults would be reported as connection failures.
                throw new Exception(Resource.UnableToConnectToService, x);
            }
        }

        /// <summary>
        /// Execute method and return modification result
        /// </summary>
        /// <param name="executeMethodAction"></param>
        /// <returns></returns>
        protected T ExecuteMethodAndReturn<T>(Func<JALVIREXServiceClient, T> executeMethodAction)
        {
            // Stays default(T) only if the action never assigns it; any failure throws before the
            // return.
            var result = default(T);
            // The lambda captures result, so the value set inside the proxy scope survives after
            // the proxy is disposed.
            ExecuteMethod(jalvirexServiceProxy => result = executeMethodAction(jalvirexServiceProxy));
            return result;
        }

        /// <summary>
        /// Execute method and return modification result
        /// </summary>
        /// <param name="executeMethodAction"></param>
        /// <returns></returns>
        protected async Task ExecuteMethodAsync(Func<JALVIREXServiceClient, Task> executeMethodAction)
        {
            // The using statement handles exceptions thrown from within the code block.  The
            // client proxy is disposed (closed) when the code block is exited.  This avoids
            // the end-user workflow from changing due to service errors
            try
            {
                // create client proxy and execute the method
                using (var jalvirexServiceProxy = new JALVIREXServiceClient())
                {
                    // Awaiting inside the using block keeps the proxy open until the task
                    // completes; returning the task unawaited would dispose it too early.
                    await executeMethodAction(jalvirexServiceProxy);
                    return;
                }
            }
            // handle the service operations exceptions when there is an exception condition
            // defined in the operations contract of the service operation.
            // this handles any business logic errors that are appropriate
            catch (FaultException x)
            {
                if (x is FaultException<ServiceException> faultException)
                {
                    var serviceException = faultException.Detail;

                    // if there is a valid service exception then show it
                    if (serviceException != null)
                    {
                        throw new Exception(serviceException.Message);
                    }
                }

                throw new Exception(x.Message, x.InnerException);
            }
            // handle the service connection terminating, e.g.
            //     * service crashes unexpectedly
            //     * client is outside of a firewall and cannot connect to the service
            catch (CommunicationException x)
            {
                throw new Exception(Resource.UnableToConnectToService, x);
            }
        }

        /// <summary>
        /// Execute method and return modification result
        /// </summary>
        /// <param name="executeMethodAction"></param>
        /// <returns></returns>
        protected async Task<T> ExecuteMethodAndReturnAsync<T>(Func<JALVIREXServiceClient, Task<T>> executeMethodAction)
        {
            // The using statement handles exceptions thrown from within the code block.  The
            // client proxy is disposed (closed) when the code block is exited.  This avoids
            // the end-user workflow from changing due to service errors
            try
            {
                // create client proxy and execute the method
                using (var jalvirexServiceProxy = new JALVIREXServiceClient())
                {
                    // Await must stay inside using, or the proxy is disposed while the call is
                    // still running.
                    return await executeMethodAction(jalvirexServiceProxy);
                }
            }
            // handle the service operations exceptions when there is an exception condition
            // defined in the operations contract of the service operation.
            // this handles any business logic errors that are appropriate
            catch (FaultException x)
            {
                if (x is FaultException<ServiceException> faultException)
                {
                    var serviceException = faultException.Detail;

                    // if there is a valid service exception then show it
                    if (serviceException != null)
                    {
                        throw new Exception(serviceException.Message);
                    }
                }

                throw new Exception(x.Message, x.InnerException);
            }
            // handle the service connection terminating, e.g.
            //     * service crashes unexpectedly
            //     * client is outside of a firewall and cannot connect to the service
            catch (CommunicationException x)
            {
                // Same ordering rule as the sync path: this catch must follow the FaultException
                // catch.
                throw new Exception(Resource.UnableToConnectToService, x);
            }
        }
    }
}
