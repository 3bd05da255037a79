/*
 * Relays runtime start and stop notifications to static events, raising each with a null sender
 * and null arguments, and only when a handler is attached.
 */
using System;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.ExtensionHandler.Autocad
{
    public class RequestLibrary : IRequestLibrary
    {
        public static event EventHandler Start;
        public static event EventHandler Stop;

        protected RequestLibrary() { }

        public void RequestRuntimeStart()
        {
            if (Start != null)
                Start(null, null);
        }

        public void RequestRuntimeStop()
        {
            if (Stop != null)
                Stop(null, null);
        }
    }
}
