using System;

namespace Connectivity.Explorer.Document
{
    /// <summary> A multi-site synchronization that a command asked for failed or was declined. </summary>
    public class MultiSyncException : Exception
    {
    }
}
