/*
 * Wraps a dots-per-inch number and converts it to scale factors and percentages against the 96 DPI
 * standard. A value is valid when it is finite and greater than zero by more than the comparer's
 * tolerance.
 */
using System.Globalization;

namespace Autodesk.Windows {
    public struct DpiValue {
        private const double _percent = 100;
        private const double _standard = 96;

        public DpiValue( double dpi ) => Dpi = dpi;

        private double Dpi { get; }

        public bool IsValid() => IsValid( null );

        public bool IsValid( DpiValueComparer comparer ) {
            comparer = comparer ?? DpiValueComparer.Default;

            return !double.IsNaN( Dpi ) && !double.IsInfinity( Dpi ) && comparer.CompareZero( Dpi ) > 0;
        }

        public double ToDouble() => Dpi;
        /// <summary>
        /// For example, 144 DPI gives a factor of 1.5, and therefore 150.
        /// </summary>
        public double ToPercent() => _percent * ToScaleFactor();

        public int ToPercentInt32() {
            var factor = ToScaleFactor();

            // Scales 100 by the factor and rounds halves away from zero. For example, 120 DPI
            // gives 1.25 × 100 = 125.
            return factor.Scale( 100, ScaleFactorAction.Scale, ScaleFactorRounding.RoundAwayFromZero );
        }

        public ScaleFactor ToScaleFactor() => ToScaleFactor( Standard );
        public ScaleFactor ToScaleFactor( DpiValue other ) => new ScaleFactor( Dpi / other.Dpi );

        public override string ToString() => Dpi.ToString( CultureInfo.InvariantCulture );

        /// <summary>
        /// 150 percent gives 150 / 100 × 96 = 144 DPI.
        /// </summary>
        public static DpiValue FromPercent( double percent ) => new DpiValue( percent / _percent * _standard );

        public static implicit operator DpiValue( double dpi ) => new DpiValue( dpi );
        public static implicit operator double( DpiValue dpi ) => dpi.Dpi;

        /// <summary>
        /// DisplayDeviceInfo reads this from the screen once, on first use.
        /// </summary>
        public static DpiValue System => DisplayDeviceInfo.Primary.Dpi;
        /// <summary>
        /// NaN marks an unusable value; DpiValue2D.ToDpiValue returns it when the two axes
        /// disagree.
        /// </summary>
        internal static DpiValue Invalid { get; } = double.NaN;
        public static DpiValue Standard { get; } = _standard;
    }
}
