using System;
using System.IO;
using System.Runtime.InteropServices;
using Autodesk.IpcServiceFramework.Client;
using Autodesk.IpcServiceFramework.Client.NamedPipe;
using Microsoft.Extensions.DependencyInjection;

namespace DynamoService
{
    public class UnattachedDynamoService : DynamoServiceBase
    {
        public UnattachedDynamoService(string channelName)
        {
            // use local NamedPipe for our communication channel with Revit. Since it's localhost, it should not 
            // severely affect our decision making logic for detaching or reattaching
            RegisterCommunicationChannel(channelName, 0);

            // start communication with Revit
            DynamoServerProxy.Initalize();
        }

        /// <summary>
        /// Intentionally holds nothing extra to release.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
        }
    }
}
