/*
 * Pairs horizontal and vertical DPI values and checks both for validity. It turns them into a
 * single DPI value or into a per-axis scale factor against 96 DPI on each axis.
 */
using System;

namespace Autodesk.Windows {
    public struct DpiValue2D {
        public DpiValue2D( DpiValue dpi ) {
            X = dpi;
            Y = dpi;
        }

        public DpiValue2D( DpiValue dpiX, DpiValue dpiY ) {
            X = dpiX;
            Y = dpiY;
        }

        public DpiValue X { get; }
        public DpiValue Y { get; }

        public bool IsValid() => IsValid( null );

        public bool IsValid( DpiValueComparer comparer ) {
            comparer = comparer ?? DpiValueComparer.Default;

            return X.IsValid( comparer ) && Y.IsValid( comparer );
        }

        public DpiValue ToDpiValue() => ToDpiValue( null );

        public DpiValue ToDpiValue( DpiValueComparer comparer ) {
            comparer = comparer ?? DpiValueComparer.Default;

            // The axes must agree within the comparer's tolerance. For example, 96 and 96.05 give
            // 96.025, while 96 and 120 give DpiValue.Invalid, which is NaN.
            return IsValid( comparer ) && comparer.Equals( X, Y ) ? (DpiValue)( ( X + Y ) / 2 ) : DpiValue.Invalid;
        }

        public override string ToString() => $"{X},{Y}";

        public ScaleFactor2D ToScaleFactor() => ToScaleFactor( Standard );
        /// <summary>
        /// Divides axis by axis, so 144 over 96 horizontally and 96 over 96 vertically give factors
        /// of 1.5 and 1.
        /// </summary>
        public ScaleFactor2D ToScaleFactor( DpiValue2D other ) => new ScaleFactor2D( X / other.X, Y / other.Y );

        public static DpiValue2D System => DisplayDeviceInfo.Primary.Dpi2D;

        public static DpiValue2D Standard { get; } = new DpiValue2D( DpiValue.Standard );
    }
}
