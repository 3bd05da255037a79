/*
 * Checks the scale factor value types. Integer scaling rounds away from zero and restoring divides
 * back, results clamp instead of overflowing, and a NaN factor or integer scaling without rounding
 * throws. Two-axis factors reduce to one value by average or max, and DPI values convert to
 * percents and factors, with 96 DPI as 100 percent.
 */
using System;
using System.Drawing;
using Autodesk.Windows;
using Autodesk.Windows.Forms;
using Xunit;

namespace CommonLibraries.Tests
{
    public class ScaleFactorTests
    {
        [Fact]
        public void ScaleRoundsIntegersAndRestoreUndoesIt()
        {
            ScaleFactor factor = new ScaleFactor(1.5);

            Assert.Equal(5, 3 * factor);                 // 4.5 rounds away from zero
            Assert.Equal(3, 5 / factor);                 // 3.33 restored
            Assert.Equal(4.5, 3.0 * factor);
            Assert.Equal(int.MaxValue, factor.Scale(int.MaxValue));   // clamped, not overflowed
            Assert.Throws<ArgumentOutOfRangeException>(() => factor.Scale(3, ScaleFactorAction.Scale, ScaleFactorRounding.None));
            Assert.Throws<ArgumentOutOfRangeException>(() => new ScaleFactor(double.NaN));
        }

        [Fact]
        public void TwoDimensionalFactorReducesAndScalesDrawingSizes()
        {
            ScaleFactor2D factor = new ScaleFactor2D(1.25, 1.75);

            // (1.25 + 1.75) / 2 = 1.5, while Max takes 1.75.
            Assert.Equal(1.5, factor.ToDouble(ScaleFactorReduction.Average));
            Assert.Equal(1.75, factor.ToDouble(ScaleFactorReduction.Max));
            // 10 × 1.25 = 12.5 rounds to 13, and 10 × 1.75 = 17.5 rounds to 18.
            Assert.Equal(new Size(13, 18), factor.Scale(new Size(10, 10), ScaleFactorAction.Scale, ScaleFactorRounding.RoundAwayFromZero));
            // MakeSafe lifts a zero width to 1 and caps a height of 40000 at 32767.
            Assert.Equal(new Size(1, 32767), new Size(0, 40000).MakeSafe());
        }

        [Fact]
        public void DpiValuesConvertToScaleFactorsAndPercent()
        {
            DpiValue dpi = DpiValue.FromPercent(125);

            Assert.Equal(120.0, dpi.ToDouble());
            Assert.Equal(new ScaleFactor(1.25), dpi.ToScaleFactor());
            // 144 / 96 = 1.5, so the percent is 150.
            Assert.Equal(150, new DpiValue(144).ToPercentInt32());
            Assert.False(new DpiValue(0).IsValid());

            // Axes that differ give no single DPI value.
            Assert.False(new DpiValue2D(96, 120).ToDpiValue().IsValid());
            Assert.Equal(new ScaleFactor2D(1, 1.25), new DpiValue2D(96, 120).ToScaleFactor());
        }
    }
}
