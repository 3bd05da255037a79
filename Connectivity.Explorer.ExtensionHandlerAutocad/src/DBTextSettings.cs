/*
 * Groups text content, font, style name, color, size, corner location and display flags into one
 * struct. Its fields marshal in declaration order, with each string passed as a wide-character
 * pointer.
 */
using System.Runtime.InteropServices;

namespace Connectivity.Explorer.ExtensionHandlerAutocad
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct DBTextSettings
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string text;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string font;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string textStyleName;
        public ColorParameters color;
        public double textSize;
        public DBTextLocation location;
        /// <summary>
        /// Each flag is marshalled as a single byte, not as the default four-byte Win32 BOOL.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool enabled;
        [MarshalAs(UnmanagedType.I1)]
        public bool isCenter;
        [MarshalAs(UnmanagedType.I1)]
        public bool isDiagonal;
        [MarshalAs(UnmanagedType.I1)]
        public bool isHorizontal;
    }
}
