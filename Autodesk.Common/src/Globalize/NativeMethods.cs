using System.Runtime.InteropServices;

namespace Autodesk.Common.Globalize
{
    /// <summary>
    /// Windows calls for the user's format culture.
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("kernel32.dll")]
        internal static extern uint GetUserDefaultLCID();
    }
}
