namespace Autodesk.Common.Windows.ServiceModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A collection of TCP ports to try.
    /// </summary>
    public class TcpEndpointPorts
    {
        /// <summary>
        /// Ports are kept in the order given, and the host tries its endpoints in that order, so
        /// the first entry is the preferred one.
        /// </summary>
        internal IEnumerable<Int32> Ports { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TcpEndpointPorts"/> class.
        /// </summary>
        /// <param name="port">The single port to test.</param>
        public TcpEndpointPorts(Int32 port)
        {
            this.Ports = new[] { port };
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TcpEndpointPorts"/> class.
        /// </summary>
        /// <param name="startPort">The start of the port to test.</param>
        /// <param name="endPort">The end of the ports to test.</param>
        public TcpEndpointPorts(Int32 startPort, Int32 endPort)
        {
            // Both bounds are inclusive, so a range of 8000 to 8002 yields the three ports 8000,
            // 8001 and 8002.
            if (endPort < startPort)
            {
                throw new ArgumentOutOfRangeException(nameof(endPort), $"{nameof(endPort)} cannot be less than start port");
            }

            // Zero and negative ports are rejected; this runs after the order check, so a reversed
            // range reports endPort rather than startPort.
            if (startPort <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(startPort), $"{nameof(startPort)} cannot be less than 0");
            }

            var ports = new List<Int32>(endPort - startPort);

            for (var i = startPort; i <= endPort; i++)
            {
                ports.Add(i);
            }

            this.Ports = ports;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TcpEndpointPorts"/> class.
        /// </summary>
        /// <param name="ports">The collection of ports to test.</param>
        public TcpEndpointPorts(IEnumerable<Int32> ports)
        {
            // The sequence is copied once here, so later changes to the caller's collection do not
            // alter the ports tried.
            this.Ports = ports.ToList();
        }
    }
}
