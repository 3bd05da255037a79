using System;

namespace Connectivity.Request.Document.Internal.ExtensionHandlers
{
    /// <summary>
    /// Said by a request library whose handlers need an application that may be absent: its
    /// handlers are offered only while the group is available.
    /// </summary>
    public interface IExtensionHandlerGroup
    {
        bool IsGroupAvailable(Type extHandlerType);
    }
}
