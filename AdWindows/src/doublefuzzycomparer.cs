/*
 * Orders values by a double read from each one, treating differences within Tolerance as equal.
 * Values whose double is NaN or infinite sort before all valid ones and compare equal to each
 * other.
 */
using System;
using System.Collections.Generic;

namespace Autodesk.Windows
{
    public abstract class DoubleFuzzyComparer<T> : Comparer<T>
    {
        protected abstract double ToDouble( T value );

        protected DoubleFuzzyComparer( double tolerance ) {
            // Tolerance must be finite and non-negative; zero gives exact comparison.
            if (double.IsInfinity( tolerance ) || double.IsNaN( tolerance ) || tolerance < 0)
                throw new ArgumentOutOfRangeException( nameof(tolerance) );

            Tolerance = tolerance;
        }

        public double Tolerance { get; }

        public override int Compare( T x, T y ) {
            if (!IsValid( x ))
                return IsValid( y ) ? -1 : 0;

            return IsValid( y ) ? CompareZero( ToDouble( x ) - ToDouble( y ) ) : 1;
        }

        public bool Equals( T x, T y ) => Compare( x, y ) == 0;

        protected virtual bool IsValid( T value ) {
            double temp = ToDouble( value );

            return !double.IsNaN( temp ) && !double.IsInfinity( temp );
        }

        /// <summary>
        /// With tolerance 0.1, a difference of 0.05 gives 0, and a difference of -0.3 gives -1.
        /// </summary>
        protected internal int CompareZero( double value ) => Math.Abs( value ) <= Tolerance ? 0 : Math.Sign( value );
    }

    public sealed class DoubleFuzzyComparer : DoubleFuzzyComparer<double>
    {
        public DoubleFuzzyComparer( double tolerance ) : base( tolerance ) {
        }

        protected override double ToDouble( double value ) => value;
    }
}
