/*
 * Wraps a finite multiplier and applies it to numbers, either forward (Scale) or inverted
 * (Restore), with a chosen rounding mode. The int, long, short and float overloads run through the
 * double path, clamp the result to the target type's range and then cast. The * and / operators
 * are shorthand for Scale and Restore. Equality and ordering use the exact double, with no
 * tolerance.
 */
using System;
using System.Globalization;

namespace Autodesk.Windows
{
	public struct ScaleFactor : IComparable<ScaleFactor>, IEquatable<ScaleFactor>
	{
		public ScaleFactor(double factor) : this(factor, "factor")
		{
		}

		/// <summary>
		/// Rejects NaN and infinities and reports paramName, so callers such as ScaleFactor2D can
		/// name their own argument. Zero and negative factors are accepted.
		/// </summary>
		internal ScaleFactor(double factor, string paramName)
		{
			if (double.IsInfinity(factor))
				throw new ArgumentOutOfRangeException(paramName);

			if (double.IsNaN(factor))
				throw new ArgumentOutOfRangeException(paramName);

			Factor = factor;
		}

		private double Factor { get; }

		public int CompareTo(ScaleFactor other) => Factor.CompareTo(other.Factor);

		public bool Equals( ScaleFactor other ) => Factor.Equals( other.Factor );

		/// <summary>
		/// A non-ScaleFactor argument goes to double.Equals, so a boxed double with the same value
		/// also compares equal.
		/// </summary>
		public override bool Equals( object obj ) => obj is ScaleFactor other ? Equals( other ) : Factor.Equals( obj );

		public override int GetHashCode() => Factor.GetHashCode();

		public double Scale( double value, ScaleFactorAction action = ScaleFactorAction.Scale, ScaleFactorRounding rounding = ScaleFactorRounding.None ) {
			double factor = Factor;

			switch (action) {
				case ScaleFactorAction.Scale:
					break;

				case ScaleFactorAction.Restore:
					// Restore uses the reciprocal, so a factor of 1.25 turns 125 back into 100.
					factor = 1 / Factor;
					break;

				default:
					throw new ArgumentOutOfRangeException(nameof(action));
			}

			switch (rounding) {
				case ScaleFactorRounding.None:
					return value * factor;

				case ScaleFactorRounding.Ceiling:
					return Math.Ceiling( value * factor );

				case ScaleFactorRounding.Floor:
					return Math.Floor( value * factor );

				case ScaleFactorRounding.RoundAwayFromZero:
					// Halves go outward: 2.5 becomes 3 and -2.5 becomes -3, whereas RoundToEven
					// gives 2 and -2.
					return Math.Round( value * factor, MidpointRounding.AwayFromZero );

				case ScaleFactorRounding.RoundToEven:
					return Math.Round( value * factor, MidpointRounding.ToEven );

				case ScaleFactorRounding.Truncate:
					return Math.Truncate( value * factor );

				default:
					throw new ArgumentOutOfRangeException(nameof(rounding));
			}
		}

		public float Scale( float value, ScaleFactorAction action = ScaleFactorAction.Scale, ScaleFactorRounding rounding = ScaleFactorRounding.None )
			=> (float)this.Scale( value, action, rounding, float.MinValue, float.MaxValue );

		/// <summary>
		/// A rounding mode is required because the result goes back into an int; None throws.
		/// </summary>
		public int Scale( int value, ScaleFactorAction action = ScaleFactorAction.Scale, ScaleFactorRounding rounding = ScaleFactorRounding.RoundAwayFromZero ) {
			if (rounding == ScaleFactorRounding.None)
				throw new ArgumentOutOfRangeException(nameof(rounding));

			return (int)this.Scale( value, action, rounding, int.MinValue, int.MaxValue );
		}

		public long Scale( long value, ScaleFactorAction action = ScaleFactorAction.Scale, ScaleFactorRounding rounding = ScaleFactorRounding.RoundAwayFromZero ) {
			if (rounding == ScaleFactorRounding.None)
				throw new ArgumentOutOfRangeException(nameof(rounding));

			return (long)this.Scale( value, action, rounding, long.MinValue, long.MaxValue );
		}

		public short Scale( short value, ScaleFactorAction action = ScaleFactorAction.Scale, ScaleFactorRounding rounding = ScaleFactorRounding.RoundAwayFromZero ) {
			if (rounding == ScaleFactorRounding.None)
				throw new ArgumentOutOfRangeException(nameof(rounding));

			return (short)this.Scale( value, action, rounding, short.MinValue, short.MaxValue );
		}

		/// <summary>
		/// Clamps after rounding: a positive result is capped at max, and anything else is raised
		/// to at least min. For example, int.MaxValue scaled by 2 comes back as int.MaxValue.
		/// </summary>
		private double Scale<T>( T value, ScaleFactorAction action, ScaleFactorRounding rounding, T min, T max) where T : IConvertible {
			double result = Scale( value.ToDouble( null ), action, rounding );

			return result > 0 ? Math.Min( result, max.ToDouble( null ) ) : Math.Max( result, min.ToDouble( null ) );
		}

		public double ToDouble() => Factor;
		/// <summary>
		/// Scales 1, so a factor of 1.5 gives 2 with the default rounding.
		/// </summary>
		public int ToInt32( ScaleFactorRounding rounding = ScaleFactorRounding.RoundAwayFromZero ) => Scale( 1, ScaleFactorAction.Scale, rounding );
		public float ToSingle( ScaleFactorRounding rounding = ScaleFactorRounding.None ) => Scale( 1F, ScaleFactorAction.Scale, rounding );

		public override string ToString() => Factor.ToString( CultureInfo.InvariantCulture );

		public static bool operator ==(ScaleFactor factor1, ScaleFactor factor2) => factor1.Equals(factor2);
		public static bool operator !=(ScaleFactor factor1, ScaleFactor factor2) => !factor1.Equals(factor2);
		public static bool operator <(ScaleFactor factor1, ScaleFactor factor2) => factor1.CompareTo(factor2) < 0;
		public static bool operator >(ScaleFactor factor1, ScaleFactor factor2) => factor1.CompareTo(factor2) > 0;
		public static bool operator <=(ScaleFactor factor1, ScaleFactor factor2) => factor1.CompareTo(factor2) <= 0;
		public static bool operator >=(ScaleFactor factor1, ScaleFactor factor2) => factor1.CompareTo(factor2) >= 0;

		public static double operator *(double value, ScaleFactor factor) => factor.Scale(value, ScaleFactorAction.Scale, ScaleFactorRounding.None);
		public static float operator *(float value, ScaleFactor factor) => factor.Scale(value, ScaleFactorAction.Scale, ScaleFactorRounding.None);
		/// <summary>
		/// Integer operators round halves away from zero: 3 times a factor of 1.5 is 4.5, which
		/// becomes 5.
		/// </summary>
		public static int operator *(int value, ScaleFactor factor) => factor.Scale(value, ScaleFactorAction.Scale, ScaleFactorRounding.RoundAwayFromZero);
		public static long operator *(long value, ScaleFactor factor) => factor.Scale(value, ScaleFactorAction.Scale, ScaleFactorRounding.RoundAwayFromZero);
		public static short operator *(short value, ScaleFactor factor) => factor.Scale(value, ScaleFactorAction.Scale, ScaleFactorRounding.RoundAwayFromZero);

		/// <summary>
		/// Division restores, multiplying by the reciprocal: 125 / factor 1.25 gives 100.
		/// </summary>
		public static double operator /(double value, ScaleFactor factor) => factor.Scale(value, ScaleFactorAction.Restore, ScaleFactorRounding.None);
		public static float operator /(float value, ScaleFactor factor) => factor.Scale(value, ScaleFactorAction.Restore, ScaleFactorRounding.None);
		public static int operator /(int value, ScaleFactor factor) => factor.Scale(value, ScaleFactorAction.Restore, ScaleFactorRounding.RoundAwayFromZero);
		public static long operator /(long value, ScaleFactor factor) => factor.Scale(value, ScaleFactorAction.Restore, ScaleFactorRounding.RoundAwayFromZero);
		public static short operator /(short value, ScaleFactor factor) => factor.Scale(value, ScaleFactorAction.Restore, ScaleFactorRounding.RoundAwayFromZero);

		public static explicit operator ScaleFactor(double factor) => new ScaleFactor(factor);
		public static explicit operator double(ScaleFactor factor) => factor.Factor;

		public static ScaleFactor System => DisplayDeviceInfo.Primary.Scale;
		public static ScaleFactor One { get; } = (ScaleFactor)1D;
		public static ScaleFactor Zero { get; } = (ScaleFactor)0D;
	}
}
