using System.Diagnostics;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.ExtensionHandler.Navisworks
{
    /// <summary>
    /// This is an entry point for the Vault Online extension module for Navisworks files.
    /// Please refer to the interface IRequestLibrary and its help document for more details.
    /// </summary>
    /// <seealso cref="Connectivity.Request.Runtime.IRequestLibrary"/>
    public class RequestLibrary : IRequestLibrary
    {
        /// <summary>
        /// The constructor is protected, so this class is created only by the runtime or a
        /// subclass.
        /// </summary>
        protected RequestLibrary() { }

        #region IRequestLibrary Members

        /// <summary>
        /// Start and stop only write a trace line; this library keeps no state to set up or
        /// release.
        /// </summary>
        public void RequestRuntimeStart()
        {
            Trace.WriteLine(GetType().FullName + " - RequestRuntimeStart()");
        }

        public void RequestRuntimeStop()
        {
            Trace.WriteLine(GetType().FullName + " - RequestRuntimeStop()");
        }

        #endregion IRequestLibrary Members
    }
}
