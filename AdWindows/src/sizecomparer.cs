/*
 * Compares WPF Size values with a tolerance on width and height, after checking that each size is
 * finite and non-negative. Unless ZeroIsValid is set, a width or height within tolerance of zero
 * also makes the size invalid. Two invalid sizes count as equal, while an invalid size never
 * equals a valid one.
 */
using System.Windows;

namespace Autodesk.Windows {
    internal sealed class SizeComparer : DoubleFuzzyEqualityComparer<Size>
    {
        /// <summary>
        /// Default uses a tolerance of 0.1 and treats near-zero sizes as invalid.
        /// </summary>
        public static SizeComparer Default { get; } = new SizeComparer(0.1, false);

        public SizeComparer( double tolerance, bool zeroIsValid ) : base( tolerance ) => ZeroIsValid = zeroIsValid;

        public bool ZeroIsValid { get; }

        public override bool Equals( Size x, Size y ) {
            if (!IsValid( x ))
                return !IsValid( y );

            return IsValid( y ) && EqualsZero( x.Width - y.Width ) && EqualsZero( x.Height - y.Height );
        }

        public bool IsValid( Size value ) {
            bool invalid = double.IsNaN( value.Width ) || double.IsInfinity( value.Width ) || value.Width < 0 ||
                           double.IsNaN( value.Height ) || double.IsInfinity( value.Height ) || value.Height < 0;

            return ZeroIsValid ? !invalid : !invalid && !EqualsZero( value.Width ) && !EqualsZero( value.Height );
        }
    }
}
