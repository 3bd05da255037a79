using System;
using System.Runtime.InteropServices;

namespace Connectivity.Explorer.Framework
{
    /// <summary> Native calls of the explorer's windows. </summary>
    public static class PInvoke
    {
        [DllImport("user32.dll", EntryPoint = "DestroyIcon")]
        private static extern bool NativeDestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Frees an icon handle a window made from its icon. Where the system has no user32
        /// (Mono on Linux) icons hold no native handle to free, so nothing is done.
        /// </summary>
        public static bool DestroyIcon(IntPtr hIcon)
        {
            try
            {
                return NativeDestroyIcon(hIcon);
            }
            catch (DllNotFoundException)
            {
                return false;
            }
            catch (EntryPointNotFoundException)
            {
                return false;
            }
        }
    }
}
