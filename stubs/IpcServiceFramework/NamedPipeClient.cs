// Stand-in for the maker's Autodesk.IpcServiceFramework.Client.NamedPipe: a client that opens one
// local named-pipe connection per call, and the registration of such clients in a service
// collection.
using System;
using System.IO.Pipes;
using System.Linq;
using System.Threading;
using Microsoft.Extensions.DependencyInjection;

namespace Autodesk.IpcServiceFramework.Client.NamedPipe
{
    public class NamedPipeIpcClient<TInterface> : IpcClient<TInterface> where TInterface : class
    {
        private readonly string _pipeName;

        public NamedPipeIpcClient(string name, string pipeName) : base(name)
        {
            _pipeName = pipeName;
        }

        protected override IpcResponse SendRequest(IpcRequest request, CancellationToken cancellationToken)
        {
            using (var pipe = new NamedPipeClientStream(".", _pipeName, PipeDirection.InOut))
            {
                // The server takes one call at a time, so wait while it is busy with another.
                pipe.Connect();
                cancellationToken.ThrowIfCancellationRequested();
                IpcFraming.Write(pipe, request);
                return (IpcResponse)IpcFraming.Read(pipe);
            }
        }
    }

    public static class NamedPipeIpcClientServiceCollectionExtensions
    {
        public static IServiceCollection AddNamedPipeIpcClient<TInterface>(this IServiceCollection services, string clientName, string pipeName)
            where TInterface : class
        {
            var factory = services.Where(d => d.ServiceType == typeof(IIpcClientFactory<TInterface>))
                .Select(d => d.ImplementationInstance).OfType<IpcClientFactory<TInterface>>().FirstOrDefault();
            if (factory == null)
            {
                factory = new IpcClientFactory<TInterface>();
                services.AddSingleton<IIpcClientFactory<TInterface>>(factory);
            }
            factory.Register(clientName, () => new NamedPipeIpcClient<TInterface>(clientName, pipeName));
            return services;
        }
    }
}
