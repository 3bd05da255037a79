using System;
using System.Runtime.InteropServices;
using System.Security;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews
{
    /// <summary>
    /// Enumeration of various error modes used by the SetErrorMode() windows API function.
    /// </summary>
    [Flags]
    public enum ErrorModes : uint
    {
        /// <summary>
        /// Zero lets the system show its own error dialogs; the other values are bit flags combined
        /// with OR.
        /// </summary>
        SYSTEM_DEFAULT = 0x0,
        SEM_FAILCRITICALERRORS = 0x0001,
        SEM_NOALIGNMENTFAULTEXCEPT = 0x0004,
        SEM_NOGPFAULTERRORBOX = 0x0002,
        /// <summary>
        /// Stops the system showing a message box when a file cannot be found or opened.
        /// </summary>
        SEM_NOOPENFILEERRORBOX = 0x8000
    }

    /// <summary>
    /// Provides functionality to modify the current system error handling behaviour.
    /// </summary>
    public static class NativeMethods
    {
        /// <summary>
        /// Controls whether the system will handle the specified types of serious errors 
        /// or whether the process will handle them.
        /// </summary>
        /// <param name="mode">
        /// The process error mode. To combine modes, specify the desired modes by using 
        /// the bitwise OR operator (|) and the available <see cref="ErrorModes"/> values.
        /// </param>
        [DllImport("kernel32.dll")]
        internal static extern ErrorModes SetErrorMode(ErrorModes mode);

        /// <summary>
        /// Retrieves the error mode for the current process.
        /// </summary>
        /// <returns>Current process error mode.</returns>
        [DllImport("kernel32.dll")]
        internal static extern ErrorModes GetErrorMode();
    }
}
