using System;
using System.ServiceProcess;

namespace JALVIREX.Client.SDK.WindowsService
{
    /// <summary>
    /// Holds the ServiceControllerStatus, while raising ServiceStatusChanged event.
    /// </summary>
    public class ServiceControllerStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Internal, so only this assembly creates instances when it raises the status-changed
        /// event.
        /// </summary>
        internal ServiceControllerStatusEventArgs(ServiceControllerStatus status)
        {            
            Status = status;
        }

        /// <summary>
        /// <see cref="ServiceControllerStatus"/>
        /// </summary>
        public ServiceControllerStatus Status { get; private set; }
    }
}
