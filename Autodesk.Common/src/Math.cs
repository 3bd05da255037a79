using System;

namespace Autodesk.Common
{
    /// <summary>
    /// This class contains methods that provide common math operations.
    /// </summary>
    public static class Math
    {
        /// <summary>
        /// A method that makes clamping a value easier.
        /// </summary>
        /// <typeparam name="T">The type to be clamped.</typeparam>
        /// <param name="value">The value to clamp.</param>
        /// <param name="min">The minimum value.</param>
        /// <param name="max">The maximum value.</param>
        /// <returns>
        /// The clamped value.
        /// </returns>
        public static T Clamp<T>(T value, T min, T max)
            where T : IComparable<T>
        {
            // For value types these null checks are always false, so only reference types can
            // throw here.
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            if (min == null)
            {
                throw new ArgumentNullException(nameof(min));
            }

            if (max == null)
            {
                throw new ArgumentNullException(nameof(max));
            }

            // Avoid creating more garbage from using Math.
            // Inline the Min and Max methods.

            // min : If (val2.CompareTo(val1) < 0) return val2;
            if (min.CompareTo(value) > 0)
            {
                // When min > max, min wins: Clamp(5, 10, 0) returns 10.
                return min;
            }

            // max : If (val2.CompareTo(val1) > 0) return val2;
            if (max.CompareTo(value) < 0)
            {
                // Clamp(12, 0, 10) returns 10, and Clamp(-3, 0, 10) returns 0 through the branch
                // above.
                return max;
            }

            // A value equal to a bound is returned as the value itself, not as the bound instance.
            return value;
        }
    }
}
