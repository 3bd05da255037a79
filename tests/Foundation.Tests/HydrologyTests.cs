/*
 * Tests the unit-aware DoubleValue and the hydrology calculations. Unit conversion works only
 * within one kind of unit. SCS curve-number runoff is checked for its result, its range check on
 * CN and its zero result below the initial abstraction. The file also covers the composite curve
 * number from connected impervious area, channel velocity with all inputs zero, and the
 * curb-and-gutter support function. Each calculation returns a success flag and passes its results
 * and a message back through ref parameters.
 */
using System.Collections.Generic;
using Autodesk.SOLLETRO.ZenroVia;
using Xunit;

namespace Foundation.Tests
{
    public class HydrologyTests
    {
        [Fact]
        public void ConvertsBetweenUnitsOfOneKindOnly()
        {
            var length = new DoubleValue(2, eUnits.kFeet);
            double converted = 0;
            Assert.True(length.As(eUnits.kInches, ref converted));
            Assert.Equal(24.0, converted, 6);
            // Square feet measure area, not length, so As returns false.
            Assert.False(length.As(eUnits.kSqFeet, ref converted));
        }

        [Fact]
        public void RunoffByCurveNumberFollowsTheScsEquation()
        {
            var calc = new BelretecHydrologyCalculations();
            var runoff = new DoubleValue(0, eUnits.kInches);
            // msg stays empty on success; a failure writes a newline-ended message that names the
            // bad input.
            string msg = "";
            // CN 80 gives S = 2.5 in and Ia = 0.5 in; P = 3 in gives Q = 2.5^2 / 5 = 1.25 in.
            Assert.True(calc.RunoffByCurveNumber_AssumedInitial(new DoubleValue(3, eUnits.kInches), 80, ref runoff, 2, ref msg));
            Assert.Equal(1.25, runoff.CurValue, 6);
            Assert.Equal("", msg);
        }

        [Fact]
        public void CurveNumberOutOfRangeReportsTheParameter()
        {
            var calc = new BelretecHydrologyCalculations();
            var runoff = new DoubleValue(0, eUnits.kInches);
            string msg = "";
            // A curve number of 20 is rejected: the call returns false and names the parameter.
            Assert.False(calc.RunoffByCurveNumber_AssumedInitial(new DoubleValue(3, eUnits.kInches), 20, ref runoff, 2, ref msg));
            Assert.Equal("Invalid input for Curve Number\n", msg);
        }

        [Fact]
        public void RainfallBelowInitialAbstractionGivesZeroRunoff()
        {
            var calc = new BelretecHydrologyCalculations();
            // runoff starts at 1, so the zero result shows that the output is overwritten rather
            // than left alone.
            var runoff = new DoubleValue(1, eUnits.kInches);
            string msg = "";
            // CN 80 gives Ia = 0.5 in, so P = 0.3 in runs off nothing.
            Assert.True(calc.RunoffByCurveNumber_AssumedInitial(new DoubleValue(0.3, eUnits.kInches), 80, ref runoff, 2, ref msg));
            Assert.Equal(0.0, runoff.CurValue, 6);
            Assert.Equal("", msg);
        }

        [Fact]
        public void ConnectedImperviousAreaRaisesTheCurveNumberTowards98()
        {
            var calc = new BelretecHydrologyCalculations();
            uint cn = 0;
            string msg = "";
            // 80 + 0.25 * (98 - 80) = 84.5.
            Assert.True(calc.CompositeCNFromConnectedImperviousArea(0.25, 80, ref cn, ref msg));
            // The result is a uint, and 84.5 comes back as 84, not rounded up to 85.
            Assert.Equal(84u, cn);
        }

        [Fact]
        public void ZeroLengthChannelGivesZeroVelocity()
        {
            var calc = new BelretecHydrologyCalculations();
            var velocity = new DoubleValue(0, eUnits.kFeetPerSecond);
            string msg = "";
            // Every input of the single reach is zero, yet the call succeeds and returns exactly
            // zero velocity.
            Assert.True(calc.Velocity_ChannelFlow(new List<BelretecChannelFlowData>
            {
                new BelretecChannelFlowData(new DoubleValue(0, eUnits.kSqFeet), new DoubleValue(0, eUnits.kFeet), 0, new DoubleValue(0, eUnits.kUnitsPerUnit), new DoubleValue(0, eUnits.kFeet))
            }, ref velocity, ref msg));
            Assert.Equal(0.0, velocity.CurValue);
        }

        [Fact]
        public void MillimetresPerHourConvertToFeetPerSecond()
        {
            double converted = 0;
            // 1 ft/s = 304.8 mm/s = 1097280 mm/h.
            Assert.True(new DoubleValue(1097280, eUnits.kMillimetersPerHour).As(eUnits.kFeetPerSecond, ref converted));
            Assert.Equal(1.0, converted, 6);
        }

        [Fact]
        public void GutterFlowGivesTheFrontalFlowRatio()
        {
            // Only ww gets a non-zero start value; q, velocity, f, depth and eo are read after the
            // call.
            double ww = 2, q = 0, velocity = 0, f = 0, depth = 0, eo = 0;
            string msg = "";
            // Spread 8 ft, gutter 2 ft, cross slope 0.02, gutter slope 0.0833, n 0.016.
            Assert.True(CurbAndGutterInletCalculations.SupportFunction(8, 2, 0.01, 0.02, 0.0833, 0.02, 0.016,
                ref ww, ref q, ref velocity, ref f, ref depth, ref eo, ref msg));
            Assert.Equal("", msg);
            Assert.True(q > 0);
            // eo is the frontal flow ratio, about 0.69 for this section.
            Assert.Equal(0.69, eo, 2);
        }
    }
}
