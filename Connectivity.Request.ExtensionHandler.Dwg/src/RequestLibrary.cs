using System.Diagnostics;

using Connectivity.Request.Runtime;

using Autodesk.Connectivity.WebServices;

namespace Connectivity.Request.ExtensionHandler.Dwg
{
    /// <summary>
    /// Only writes trace lines at runtime start and stop. The protected constructor means only
    /// subclasses can create instances.
    /// </summary>
    public class RequestLibrary : IRequestLibrary
    {
        protected RequestLibrary() { }

        public void RequestRuntimeStart()
        {
            //print a message to the trace listener
            Trace.WriteLine(this.GetType().FullName + " - RequestRuntimeStart()");
        }

        public void RequestRuntimeStop()
        {
            //print a message to the trace listener
            Trace.WriteLine(this.GetType().FullName + " - RequestRuntimeStop()");
        }
        
    }
}
