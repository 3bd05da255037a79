/*
 * Holds separate horizontal and vertical ScaleFactor values. When one number is needed, it reduces
 * them by average, maximum, minimum or a single axis. Equality compares both axes exactly,
 * conversions to double or ScaleFactor use the average, and System comes from the screen reading
 * in DisplayDeviceInfo.
 */
using System;

namespace Autodesk.Windows
{
	public struct ScaleFactor2D : IEquatable<ScaleFactor2D>
	{
		/// <summary>
		/// Both axes get the same factor; NaN or infinity throws and names the factor argument.
		/// </summary>
		public ScaleFactor2D(double factor)
		{
			X = new ScaleFactor( factor, nameof(factor) );
			Y = new ScaleFactor( factor, nameof(factor) );
		}

		public ScaleFactor2D(ScaleFactor factor)
		{
			X = factor;
			Y = factor;
		}

		public ScaleFactor2D(double factorX, double factorY)
		{
			X = new ScaleFactor( factorX, nameof(factorX) );
			Y = new ScaleFactor( factorY, nameof(factorY) );
		}

		public ScaleFactor2D(ScaleFactor factorX, ScaleFactor factorY)
		{
			X = factorX;
			Y = factorY;
		}

		public ScaleFactor X { get; }

		public ScaleFactor Y { get; }

		public bool Equals( ScaleFactor2D other ) {
			if (!X.Equals( other.X ))
				return false;

			return Y.Equals( other.Y );
		}

		public override bool Equals(object obj) {
			if (obj == null)
				return false;

			return obj is ScaleFactor2D other && Equals( other );
		}

		/// <summary>
		/// Hashes the sum of the two axes, so equal pairs give equal hashes; swapped pairs such as
		/// 1,2 and 2,1 share a hash as well.
		/// </summary>
		public override int GetHashCode() => ((double)X + (double)Y).GetHashCode();

		public double ToDouble(ScaleFactorReduction reduction = ScaleFactorReduction.Average) => (double)ToScaleFactor(reduction);

		public ScaleFactor ToScaleFactor( ScaleFactorReduction reduction = ScaleFactorReduction.Average ) {
			switch (reduction) {
				case ScaleFactorReduction.Average:
					// Halving each axis before adding cannot overflow to infinity the way X + Y
					// could. For example, 1 and 1.5 average to 1.25.
					return new ScaleFactor( (double)X / 2 + (double)Y / 2 );

				case ScaleFactorReduction.Max:
					// For 1 and 1.5, Max picks 1.5 and Min picks 1.
					return new ScaleFactor( Math.Max( (double)X, (double)Y ) );

				case ScaleFactorReduction.Min:
					return new ScaleFactor( Math.Min( (double)X, (double)Y ) );

				case ScaleFactorReduction.X:
					return X;

				case ScaleFactorReduction.Y:
					return Y;

				default:
					throw new ArgumentOutOfRangeException(nameof(reduction));
			}
		}

		public override string ToString() => $"{X},{Y}";

		public static ScaleFactor2D System => DisplayDeviceInfo.Primary.Scale2D;

		public static bool operator ==( ScaleFactor2D factor1, ScaleFactor2D factor2 ) => factor1.Equals( factor2 );
		public static bool operator !=(ScaleFactor2D factor1, ScaleFactor2D factor2) => !factor1.Equals(factor2);

		public static explicit operator ScaleFactor2D(double factor) => new ScaleFactor2D( factor );
		public static explicit operator ScaleFactor2D(ScaleFactor factor) => new ScaleFactor2D(factor);

		public static explicit operator double(ScaleFactor2D factor) => factor.ToDouble(ScaleFactorReduction.Average);
		public static explicit operator ScaleFactor(ScaleFactor2D factor) => factor.ToScaleFactor(ScaleFactorReduction.Average);

		public static ScaleFactor2D One { get; } = (ScaleFactor2D)1D;
		public static ScaleFactor2D Zero { get; } = (ScaleFactor2D)0D;
	}
}
