using System;

namespace Connectivity.Request.Common
{
    /// <summary> The arguments every request runs with (a request context's RequestArgs). </summary>
    public class CommonRequestEventArgs : EventArgs
    {
    }
}
