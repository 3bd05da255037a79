using System;
using System.Diagnostics;

namespace Autodesk.Common
{
    /// <summary>
    /// A process as the <see cref="ProcessCache"/> sees it (implemented by <see cref="ProcessDelegate"/>).
    /// </summary>
    public interface IProcess
    {
        Process Process { get; }
        bool HasExited { get; }
        string ProcessName { get; }
        int Id { get; }
        event EventHandler Exited;
    }
}
