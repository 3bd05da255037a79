/*
 * Clamps integer coordinates and sizes into safe ranges, and scales System.Drawing points,
 * rectangles and sizes by scale factors. The single-axis ScaleFactor overloads convert to
 * ScaleFactor2D and defer to the 2D overloads, which scale each component with the X or Y factor.
 * Integer types default to RoundAwayFromZero rounding and float types to None. The conversion
 * helpers map between sizes and ScaleFactor2D.
 */
using Autodesk.Windows.Media;
using System;
using System.Linq;
using System.Windows;
using Point = System.Drawing.Point;
using PointF = System.Drawing.PointF;
using Rectangle = System.Drawing.Rectangle;
using RectangleF = System.Drawing.RectangleF;
using Size = System.Drawing.Size;
using SizeF = System.Drawing.SizeF;

namespace Autodesk.Windows.Forms
{
    public static class ScaleFactorExtensions
    {
        #region Safe

        /// <summary>
        /// The value is raised to minimum first, then lowered to maximum, so with the defaults -5
        /// becomes 0 and 40000 becomes 32767. If minimum exceeds maximum, maximum wins.
        /// </summary>
        public static int MakeSafe(this int value, int minimum = 0, int maximum = 32767) //  max Coordinate / Point dimension
        {
            return Math.Min(Math.Max(value, minimum), maximum);
        }

        public static Point MakeSafe(this Point point, int minimum = 0, int maximum = 32767) //  max Coordinate, Point dimension
        {
            return new Point(MakeSafe(point.X, minimum, maximum), MakeSafe(point.Y, minimum, maximum));
        }

        /// <summary>
        /// The four edges are clamped, not the location and size, so a rectangle at X -10 with
        /// width 30 becomes Left 0, Right 20, width 20.
        /// </summary>
        public static Rectangle MakeSafeLTRB(this Rectangle rectangle, int minimum = 0, int maximum = 32767) //  max Coordinate, Point dimension
        {
            return Rectangle.FromLTRB(MakeSafe(rectangle.Left, minimum, maximum), MakeSafe(rectangle.Top, minimum, maximum),
                MakeSafe(rectangle.Right, minimum, maximum), MakeSafe(rectangle.Bottom, minimum, maximum));
        }

        /// <summary>
        /// Only the location is clamped; the size is kept even if the right or bottom edge then
        /// passes maximum.
        /// </summary>
        public static Rectangle MakeSafeLocation(this Rectangle rectangle, int minimum = 0, int maximum = 32767) //  max Coordinate, Point dimension
        {
            return new Rectangle(MakeSafe(rectangle.Location, minimum, maximum), rectangle.Size);
        }

        /// <summary>
        /// The minimum defaults to 1, so the clamped size never collapses to zero width or height.
        /// </summary>
        public static Rectangle MakeSafeSize(this Rectangle rectangle, int minimum = 1, int maximum = 32767) //  max Coordinate - min Point dimension
        {
            return new Rectangle(rectangle.Location, MakeSafe(rectangle.Size, minimum, maximum));
        }
        
        public static Size MakeSafe(this Size size, int minimum = 1, int maximum = 32767) //  max Coordinate - min Point dimension
        {
            return new Size(MakeSafe(size.Width, minimum, maximum), MakeSafe(size.Height, minimum, maximum));
        }

        #endregion

        #region Scale - creating a new instance

        public static Point Scale(this ScaleFactor factor, Point value,
            ScaleFactorAction action = ScaleFactorAction.Scale, ScaleFactorRounding rounding = ScaleFactorRounding.RoundAwayFromZero)
        {
            // The single factor is converted to ScaleFactor2D, so every shape goes through one
            // scaling path per axis.
            return ((ScaleFactor2D)factor).Scale(value, action, rounding);
        }

        public static PointF Scale(this ScaleFactor factor, PointF value,
            ScaleFactorAction action = ScaleFactorAction.Scale, ScaleFactorRounding rounding = ScaleFactorRounding.None)
        {
            return ((ScaleFactor2D)factor).Scale(value, action, rounding);
        }

        public static Rectangle Scale(this ScaleFactor factor, Rectangle value,
            ScaleFactorAction action = ScaleFactorAction.Scale, ScaleFactorRounding rounding = ScaleFactorRounding.RoundAwayFromZero)
        {
            return ((ScaleFactor2D)factor).Scale(value, action, rounding);
        }

        public static RectangleF Scale(this ScaleFactor factor, RectangleF value, 
            ScaleFactorAction action = ScaleFactorAction.Scale, ScaleFactorRounding rounding = ScaleFactorRounding.None)
        {
            return ((ScaleFactor2D)factor).Scale(value, action, rounding);
        }

        public static Size Scale(this ScaleFactor factor, Size value, 
            ScaleFactorAction action = ScaleFactorAction.Scale, ScaleFactorRounding rounding = ScaleFactorRounding.RoundAwayFromZero)
        {
            return ((ScaleFactor2D)factor).Scale(value, action, rounding);
        }

        public static SizeF Scale(this ScaleFactor factor, SizeF value,
            ScaleFactorAction action = ScaleFactorAction.Scale, ScaleFactorRounding rounding = ScaleFactorRounding.None)
        {
            return ((ScaleFactor2D)factor).Scale(value, action, rounding);
        }

        public static Point Scale(this ScaleFactor2D factor, Point value, 
            ScaleFactorAction action = ScaleFactorAction.Scale, ScaleFactorRounding rounding = ScaleFactorRounding.RoundAwayFromZero)
        {
            // X uses factor.X and Y uses factor.Y; action and rounding are passed on to the
            // scaling of each value.
            return new Point(factor.X.Scale(value.X, action, rounding), factor.Y.Scale(value.Y, action, rounding));
        }

        public static PointF Scale(this ScaleFactor2D factor, PointF value, 
            ScaleFactorAction action = ScaleFactorAction.Scale, ScaleFactorRounding rounding = ScaleFactorRounding.None)
        {
            return new PointF(factor.X.Scale(value.X, action, rounding), factor.Y.Scale(value.Y, action, rounding));
        }

        public static Rectangle Scale(this ScaleFactor2D factor, Rectangle value, 
            ScaleFactorAction action = ScaleFactorAction.Scale, ScaleFactorRounding rounding = ScaleFactorRounding.RoundAwayFromZero)
        {
            // Location and size are scaled and rounded separately, so Right and Bottom are not
            // scaled from the original edges and can differ from them by a rounding step.
            return new Rectangle(factor.X.Scale(value.X, action, rounding), factor.Y.Scale(value.Y, action, rounding),
                factor.X.Scale(value.Width, action, rounding), factor.Y.Scale(value.Height, action, rounding));
        }

        public static RectangleF Scale(this ScaleFactor2D factor, RectangleF value,
            ScaleFactorAction action = ScaleFactorAction.Scale, ScaleFactorRounding rounding = ScaleFactorRounding.None)
        {
            return new RectangleF(factor.X.Scale(value.X, action, rounding), factor.Y.Scale(value.Y, action, rounding),
                factor.X.Scale(value.Width, action, rounding), factor.Y.Scale(value.Height, action, rounding));
        }

        public static Size Scale(this ScaleFactor2D factor, Size value,
            ScaleFactorAction action = ScaleFactorAction.Scale, ScaleFactorRounding rounding = ScaleFactorRounding.RoundAwayFromZero)
        {
            return new Size(factor.X.Scale(value.Width, action, rounding), factor.Y.Scale(value.Height, action, rounding));
        }

        public static SizeF Scale(this ScaleFactor2D factor, SizeF value,
            ScaleFactorAction action = ScaleFactorAction.Scale, ScaleFactorRounding rounding = ScaleFactorRounding.None)
        {
            return new SizeF(factor.X.Scale(value.Width, action, rounding), factor.Y.Scale(value.Height, action, rounding));
        }

        #endregion

        #region Conversion

        /// <summary>
        /// Width becomes the X factor and Height the Y factor.
        /// </summary>
        public static ScaleFactor2D ToScaleFactor2D(this Size factor)
        {
            return new ScaleFactor2D(factor.Width, factor.Height);
        }

        public static ScaleFactor2D ToScaleFactor2D(this SizeF factor)
        {
            return new ScaleFactor2D(factor.Width, factor.Height);
        }

        public static Size ToSize(this ScaleFactor2D factor, ScaleFactorRounding rounding = ScaleFactorRounding.RoundAwayFromZero)
        {
            // Each axis is converted to an integer with the given rounding.
            return new Size(factor.X.ToInt32(rounding), factor.Y.ToInt32(rounding));
        }

        public static SizeF ToSizeF(this ScaleFactor2D factor, ScaleFactorRounding rounding = ScaleFactorRounding.None)
        {
            return new SizeF(factor.X.ToSingle(rounding), factor.Y.ToSingle(rounding));
        }

        #endregion
    }
}
