// Stand-in for the maker's Autodesk.IpcServiceFramework.Client: a typed client that sends a call
// written as an expression over the service interface to a server, and the factory that makes
// clients registered by name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace Autodesk.IpcServiceFramework.Client
{
    /// <summary>
    /// Turns a call written as an expression over the service interface into a request holding the
    /// method name, its parameter type names and its argument values, which are evaluated on the
    /// client. A subclass sends the request, and a failed reply is thrown as IpcFaultException. The
    /// factory builds clients from creators registered by name and throws for any name that was
    /// never registered.
    /// </summary>
    public interface IIpcClient<TInterface> where TInterface : class
    {
        string Name { get; }

        Task InvokeAsync(Expression<Action<TInterface>> exp, CancellationToken cancellationToken = default(CancellationToken));

        Task<TResult> InvokeAsync<TResult>(Expression<Func<TInterface, TResult>> exp, CancellationToken cancellationToken = default(CancellationToken));
    }

    public interface IIpcClientFactory<TInterface> where TInterface : class
    {
        IIpcClient<TInterface> CreateClient(string name);
    }

    /// <summary>
    /// Turns the call of an expression into a request, sends it, and gives back the reply.
    /// </summary>
    public abstract class IpcClient<TInterface> : IIpcClient<TInterface> where TInterface : class
    {
        protected IpcClient(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public Task InvokeAsync(Expression<Action<TInterface>> exp, CancellationToken cancellationToken = default(CancellationToken))
        {
            IpcRequest request = CreateRequest(exp.Body);
            return Task.Run(() => { Send(request, cancellationToken); }, cancellationToken);
        }

        public Task<TResult> InvokeAsync<TResult>(Expression<Func<TInterface, TResult>> exp, CancellationToken cancellationToken = default(CancellationToken))
        {
            IpcRequest request = CreateRequest(exp.Body);
            return Task.Run(() => (TResult)Send(request, cancellationToken), cancellationToken);
        }

        private object Send(IpcRequest request, CancellationToken cancellationToken)
        {
            IpcResponse response = SendRequest(request, cancellationToken);
            if (!response.Succeeded)
            {
                throw new IpcFaultException(response.ErrorMessage);
            }
            return response.Data;
        }

        protected abstract IpcResponse SendRequest(IpcRequest request, CancellationToken cancellationToken);

        private static IpcRequest CreateRequest(Expression body)
        {
            var call = body as MethodCallExpression;
            if (call == null)
            {
                throw new ArgumentException("Only method calls on the service interface can be sent.");
            }
            return new IpcRequest
            {
                MethodName = call.Method.Name,
                ParameterTypes = call.Method.GetParameters().Select(p => p.ParameterType.FullName).ToArray(),
                // Each argument is evaluated here, on the client, so only values cross the pipe.
                Arguments = call.Arguments.Select(a => Expression.Lambda(Expression.Convert(a, typeof(object))).Compile().DynamicInvoke()).ToArray()
            };
        }
    }

    internal class IpcClientFactory<TInterface> : IIpcClientFactory<TInterface> where TInterface : class
    {
        private readonly Dictionary<string, Func<IIpcClient<TInterface>>> _clients = new Dictionary<string, Func<IIpcClient<TInterface>>>();

        internal void Register(string name, Func<IIpcClient<TInterface>> create)
        {
            _clients[name] = create;
        }

        public IIpcClient<TInterface> CreateClient(string name)
        {
            Func<IIpcClient<TInterface>> create;
            if (!_clients.TryGetValue(name, out create))
            {
                throw new ArgumentException(string.Format("IPC client '{0}' is not configured.", name), nameof(name));
            }
            return create();
        }
    }
}
