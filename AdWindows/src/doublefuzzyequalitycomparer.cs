/*
 * Base class for equality comparers that treat doubles within a finite, non-negative Tolerance as
 * equal.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Autodesk.Windows {
    internal abstract class DoubleFuzzyEqualityComparer<T> : EqualityComparer<T> {
        protected DoubleFuzzyEqualityComparer( double tolerance ) {
            if (double.IsInfinity( tolerance ) || double.IsNaN( tolerance ) || tolerance < 0)
                throw new ArgumentOutOfRangeException( nameof(tolerance) );

            Tolerance = tolerance;
        }

        public double Tolerance { get; }

        /// <summary>
        /// Always throws, so these comparers cannot serve hash-based collections such as Dictionary
        /// or HashSet, which call GetHashCode.
        /// </summary>
        public override int GetHashCode( T obj ) => throw new NotSupportedException();
        protected internal bool EqualsZero( double value ) => Math.Abs( value ) <= Tolerance;
    }
}
