// Stand-in for the helper process DynamoServiceHost.exe (absent). Arguments, as DynamoService
// passes them: pipe/channel name, Revit install folder, application name, UI language. Serves
// IDynamoServer on the pipe until the client kills the process.
using System;
using System.Threading;
using Autodesk.IpcServiceFramework.Hosting;
using DynamoService;

namespace DynamoServiceHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: DynamoServiceHost <channelName> [revitPath] [appName] [language]");
                return 1;
            }
            var server = new DynamoServer(new Autodesk.Revit.ApplicationServices.Application());
            new NamedPipeIpcServer<IDynamoServer>(args[0], server).RunAsync(CancellationToken.None).Wait();
            return 0;
        }
    }
}
