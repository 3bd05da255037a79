/*
 * Holds an RGBA color as four ints, laid out in declaration order for native interop.
 */
using System.Runtime.InteropServices;

namespace Connectivity.Explorer.ExtensionHandlerAutocad
{
    [StructLayout(LayoutKind.Sequential)]
    public struct ColorParameters
    {
        public int colorRed;
        public int colorGreen;
        public int colorBlue;
        public int colorAlpha;
    }
}
