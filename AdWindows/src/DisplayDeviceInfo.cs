/*
 * Reads the screen's horizontal and vertical DPI once, in the static constructor. It exposes them
 * through Primary, together with the single-value DPI and the scale factors relative to the 96 DPI
 * standard.
 */
using System;

namespace Autodesk.Windows {
    public sealed class DisplayDeviceInfo {
        private const int LOGPIXELSX = 88;
        private const int LOGPIXELSY = 90;

        static DisplayDeviceInfo() {
            // A window DC requested for the null handle covers the whole screen. It is released
            // right after the two GetDeviceCaps reads.
            IntPtr dc = NativeMethods.GetWindowDC( IntPtr.Zero );
            DpiValue2D dpi2d = new DpiValue2D( NativeMethods.GetDeviceCaps( dc, LOGPIXELSX ),
                                               NativeMethods.GetDeviceCaps( dc, LOGPIXELSY ) );

            NativeMethods.ReleaseDC( IntPtr.Zero, dc );

            // Dpi and Scale collapse the two axes into one value; ToDpiValue averages them only
            // when they agree within the default tolerance.
            Primary = new DisplayDeviceInfo
                      {
                          Dpi = dpi2d.ToDpiValue(),
                          Dpi2D = dpi2d,

                          Scale = dpi2d.ToDpiValue().ToScaleFactor(),
                          Scale2D = dpi2d.ToScaleFactor()
                      };
        }

        public static DisplayDeviceInfo Primary { get; }

        public DpiValue Dpi { get; private set; }
        public DpiValue2D Dpi2D { get; private set; }

        public ScaleFactor Scale { get; private set; }
        public ScaleFactor2D Scale2D { get; private set; }
    }
}
