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
            Assert.False(length.As(eUnits.kSqFeet, ref converted));
        }

        [Fact]
        public void RunoffByCurveNumberFollowsTheScsEquation()
        {
            var calc = new BelretecHydrologyCalculations();
            var runoff = new DoubleValue(0, eUnits.kInches);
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
            Assert.False(calc.RunoffByCurveNumber_AssumedInitial(new DoubleValue(3, eUnits.kInches), 20, ref runoff, 2, ref msg));
            Assert.Equal("Invalid input for Curve Number\n", msg);
        }
    }
}
