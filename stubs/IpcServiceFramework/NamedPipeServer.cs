// Stand-in for the maker's Autodesk.IpcServiceFramework.Hosting: serves one implementation of a
// service interface on a local named pipe, one call at a time, until stopped.
using System;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Autodesk.IpcServiceFramework.Hosting
{
    public class NamedPipeIpcServer<TInterface> where TInterface : class
    {
        private readonly string _pipeName;
        private readonly TInterface _service;

        public NamedPipeIpcServer(string pipeName, TInterface service)
        {
            _pipeName = pipeName;
            _service = service;
        }

        /// <summary>
        /// Answers calls until the token is cancelled.
        /// </summary>
        public Task RunAsync(CancellationToken cancellationToken)
        {
            return Task.Run(() =>
            {
                var pipe = CreatePipe();
                while (!cancellationToken.IsCancellationRequested)
                {
                    var connected = pipe.WaitForConnectionAsync(cancellationToken);
                    try
                    {
                        connected.Wait(cancellationToken);
                    }
                    catch (OperationCanceledException)
                    {
                        break;
                    }
                    // The next instance listens before this one closes, so a client that connects
                    // while this call is answered waits for its turn instead of being cut off.
                    var next = CreatePipe();
                    using (pipe)
                    {
                        var request = (IpcRequest)IpcFraming.Read(pipe);
                        IpcFraming.Write(pipe, Process(request));
                    }
                    pipe = next;
                }
                pipe.Dispose();
            });
        }

        private NamedPipeServerStream CreatePipe()
        {
            return new NamedPipeServerStream(_pipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances);
        }

        public IpcResponse Process(IpcRequest request)
        {
            MethodInfo method = typeof(TInterface).GetMethods().FirstOrDefault(m => m.Name == request.MethodName
                && m.GetParameters().Select(p => p.ParameterType.FullName).SequenceEqual(request.ParameterTypes));
            if (method == null)
            {
                return new IpcResponse { Succeeded = false, ErrorMessage = string.Format("Method '{0}' not found on {1}.", request.MethodName, typeof(TInterface).Name) };
            }
            try
            {
                return new IpcResponse { Succeeded = true, Data = method.Invoke(_service, request.Arguments) };
            }
            catch (TargetInvocationException e)
            {
                return new IpcResponse { Succeeded = false, ErrorMessage = e.InnerException.Message };
            }
        }
    }
}
