/*
 * Holds the ordered TCP ports that NetTcpServiceBindingDetails turns into candidate endpoints,
 * given as one port, an inclusive range, or any sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Common.ServiceModel
{
    public class TcpEndpointPorts
    {
        internal IEnumerable<int> Ports { get; private set; }

        public TcpEndpointPorts(int port)
        {
            Ports = new[] { port };
        }

        public TcpEndpointPorts(int startPort, int endPort)
        {
            if (endPort < startPort)
            {
                throw new ArgumentOutOfRangeException("endPort", "endPort cannot be less than start port");
            }

            if (startPort <= 0)
            {
                throw new ArgumentOutOfRangeException("startPort", "startPort cannot be less than 0");
            }

            var ports = new List<int>(endPort - startPort);
            // The range is inclusive, so 8000 to 8002 yields 8000, 8001 and 8002, and equal bounds
            // yield a single port.
            for (int i = startPort; i <= endPort; i++)
            {
                ports.Add(i);
            }

            Ports = ports;
        }

        public TcpEndpointPorts(IEnumerable<int> ports)
        {
            // ToList copies the sequence once, so later enumeration doesn't re-run the caller's
            // query.
            Ports = ports.ToList();
        }
    }
}
