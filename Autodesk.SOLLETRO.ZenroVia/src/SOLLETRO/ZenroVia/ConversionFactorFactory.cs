/*
 * Answers unit-conversion questions from a table that is built once and then only read. The static
 * constructor creates the dictionary and calls six Fill methods, each adding every from/to
 * combination inside one kind of unit, so the table holds 173 factors. GetConversionFactor wraps
 * the two requested units in a UnitPair and looks that key up; nothing converts between kinds or
 * chains two lookups. UnitPair's field-wise equality and matching hash are what let a freshly
 * built key find the entry that a Fill method added.
 */
using System;
using System.Collections.Generic;

namespace Autodesk.SOLLETRO.ZenroVia
{
    /// <summary>
    /// Lookup table of multiplicative factors keyed by (from, to) unit pair. A value in the "from"
    /// unit times the factor gives the value in the "to" unit. Pairs of different kinds, such as
    /// feet to seconds, are never added, so asking for them fails.
    /// </summary>
    static class ConversionFactorFactory
    {
        /// <summary>
        /// The only state of the type. The Fill methods write it during type initialization, and
        /// after that GetConversionFactor only reads it. The runtime runs the static constructor
        /// once before first use, so readers on any thread see the finished table.
        /// </summary>
        static Dictionary<UnitPair, double> m_ConversionFactors;

        /// <summary>
        /// The table is filled once, before first use. A duplicate pair in any Fill method makes
        /// Dictionary.Add throw here, which leaves the whole type unusable, so each pair must be
        /// added exactly once.
        /// </summary>
        static ConversionFactorFactory()
        {
            // Must exist before FillConversionFactors runs, because every Fill method writes
            // straight into this field.
            m_ConversionFactors = new Dictionary<UnitPair, double>();

            // If any Add throws here, the runtime reports a TypeInitializationException wrapping
            // the ArgumentException, and every later use of the type throws it again.
            FillConversionFactors();
        }

        /// <summary>
        /// Returns false when the pair has no entry, including any pair that involves kUnitless. On
        /// failure TryGetValue sets ConversionFactor to 0, so callers must check the result before
        /// they use the factor.
        /// </summary>
        public static bool GetConversionFactor(eUnits kFrom, eUnits kTo, ref double ConversionFactor)
        {
            bool bSuccess = false;

            // The key is ordered: (kFeet, kInches) finds 12.0 while (kInches, kFeet) finds 1/12,
            // so swapping the arguments inverts the factor.
            UnitPair ConversionPair = new UnitPair(kFrom, kTo);
            // The ref variable is passed as the out argument, so whatever the caller stored in it
            // beforehand is overwritten on success and on failure alike.
            bSuccess = m_ConversionFactors.TryGetValue(ConversionPair, out ConversionFactor);

            return bSuccess;
        }

        /// <summary>
        /// Each kind adds its own square block of pairs, every unit to every unit of the same kind,
        /// identity included. The order of the calls does not matter as long as no pair is
        /// repeated.
        /// </summary>
        private static void FillConversionFactors()
        {
            // Adds 49 pairs: seven length units, each mapped to all seven.
            FillLengthConversionFactors();
            // Adds 4 pairs: ratio and percent, each mapped to the other and to itself.
            FillSlopeConversionFactors();
            // Adds 64 pairs over eight area units, acres included.
            FillAreaConversionFactors();
            // Adds 36 pairs over six time units, from seconds up to years.
            FillTimeConversionFactors();
            // Adds 16 pairs over four speed units.
            FillVelocityConversionFactors();
            // Adds 4 pairs between cubic feet per second and cubic metres per second.
            FillFlowRateConversionFactors();
        }

        /// <summary>
        /// Area factors are the squares of the matching length factors. For example, 1 ft = 12 in
        /// gives 1 sq ft = 144 sq in.
        /// </summary>
        private static void FillAreaConversionFactors()
        {
            // Equals 1 / 2.54, the inches in one centimetre. Squared, it gives the square inches
            // in a square centimetre, about 0.155.
            double dInchesPerCentimeter = 0.3937007874015748;
            // Square feet in one acre. Every factor to or from kAcres goes through this value.
            double dSqFeetPerAcre = 43560.0;

            // UnitPair is a struct, so Add stores a copy of the key. Changing m_kUnitsTo
            // afterwards and adding again creates a new key and does not disturb the earlier
            // entry.
            UnitPair ConversionPair = new UnitPair(eUnits.kSqInches, eUnits.kSqInches);
            m_ConversionFactors.Add(ConversionPair, 1.0);

            ConversionPair.m_kUnitsTo = eUnits.kSqFeet;
            // 144 square inches make a square foot, so the factor is 1/144, about 0.00694.
            m_ConversionFactors.Add(ConversionPair, 1.0 / Math.Pow(12.0, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqMiles;
            // 63360 inches per mile, squared, is 4,014,489,600 square inches per square mile. The
            // factor is its inverse, about 2.49e-10.
            m_ConversionFactors.Add(ConversionPair, 1.0 / Math.Pow(63360.0, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqMillimeters;
            // 25.4^2 = 645.16 square millimetres per square inch.
            m_ConversionFactors.Add(ConversionPair, Math.Pow(25.4, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqCentimeters;
            m_ConversionFactors.Add(ConversionPair, Math.Pow(2.54, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqMeters;
            // 0.0254^2 = 0.00064516 square metres per square inch.
            m_ConversionFactors.Add(ConversionPair, Math.Pow(0.0254, 2));
            
            ConversionPair.m_kUnitsTo = eUnits.kSqKilometers;
            // 0.0000254 km per inch, squared, gives about 6.45e-10 square kilometres per square
            // inch.
            m_ConversionFactors.Add(ConversionPair, Math.Pow(0.0000254, 2));
            
            ConversionPair.m_kUnitsTo = eUnits.kAcres;
            // 1 sq in = (1/12)^2 sq ft, and dividing that by 43560 sq ft per acre gives about
            // 1.594e-7 acres.
            m_ConversionFactors.Add(ConversionPair, 1.0 / dSqFeetPerAcre * Math.Pow(1.0 / 12.0, 2));

            // From here on the source unit is square feet. Only m_kUnitsFrom changes; m_kUnitsTo
            // is set again before each Add.
            ConversionPair.m_kUnitsFrom = eUnits.kSqFeet;

            ConversionPair.m_kUnitsTo = eUnits.kSqInches;
            m_ConversionFactors.Add(ConversionPair, Math.Pow(12, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqFeet;
            m_ConversionFactors.Add(ConversionPair, 1.0);

            ConversionPair.m_kUnitsTo = eUnits.kSqMiles;
            // 5280^2 = 27,878,400 square feet per square mile, so one square foot is about 3.59e-8
            // square miles.
            m_ConversionFactors.Add(ConversionPair, 1.0 / Math.Pow(5280.0, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqMillimeters;
            // About 304.8 mm per foot, squared, gives about 92,903 square millimetres per square
            // foot.
            m_ConversionFactors.Add(ConversionPair, Math.Pow(304.79999999999995, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqCentimeters;
            m_ConversionFactors.Add(ConversionPair, Math.Pow(30.48, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqMeters;
            // About 0.3048^2 = 0.0929 square metres per square foot.
            m_ConversionFactors.Add(ConversionPair, Math.Pow(0.30479999999999996, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqKilometers;
            m_ConversionFactors.Add(ConversionPair, Math.Pow(0.00030480000000000004, 2));
            
            ConversionPair.m_kUnitsTo = eUnits.kAcres;
            // 1/43560, about 2.296e-5 acres per square foot.
            m_ConversionFactors.Add(ConversionPair, 1.0 / dSqFeetPerAcre);
            
            ConversionPair.m_kUnitsFrom = eUnits.kSqMiles;
            ConversionPair.m_kUnitsTo = eUnits.kSqInches;
            // 63360^2 square inches per square mile, the same number whose inverse is used for
            // square inches to square miles.
            m_ConversionFactors.Add(ConversionPair, Math.Pow(12.0 * 5280.0, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqFeet;
            m_ConversionFactors.Add(ConversionPair, Math.Pow(5280.0, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqMiles;
            m_ConversionFactors.Add(ConversionPair, 1.0);

            ConversionPair.m_kUnitsTo = eUnits.kSqMillimeters;
            // About 1,609,344 mm per mile, squared, gives about 2.59e12 square millimetres per
            // square mile.
            m_ConversionFactors.Add(ConversionPair, Math.Pow(1609343.9999999998, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqCentimeters;
            m_ConversionFactors.Add(ConversionPair, Math.Pow(160934.4, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqMeters;
            // About 1609.344^2, roughly 2,589,988 square metres per square mile.
            m_ConversionFactors.Add(ConversionPair, Math.Pow(1609.3439999999998, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqKilometers;
            // 1.609344^2, about 2.59 square kilometres per square mile.
            m_ConversionFactors.Add(ConversionPair, Math.Pow(1.609344, 2));

            ConversionPair.m_kUnitsTo = eUnits.kAcres;
            // Reads as (1/43560) * 5280^2, which is 640 acres per square mile.
            m_ConversionFactors.Add(ConversionPair, 1.0 / dSqFeetPerAcre * Math.Pow(5280.0, 2));
            
            ConversionPair.m_kUnitsFrom = eUnits.kSqMillimeters;
            ConversionPair.m_kUnitsTo = eUnits.kSqInches;
            // About 0.03937 inches per millimetre, squared, gives about 0.00155 square inches per
            // square millimetre.
            m_ConversionFactors.Add(ConversionPair, Math.Pow(dInchesPerCentimeter / 10.0, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqFeet;
            m_ConversionFactors.Add(ConversionPair, Math.Pow(dInchesPerCentimeter / (12.0 * 10.0), 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqMiles;
            // The divisor 5280*12*10 turns inches per centimetre into miles per millimetre before
            // the result is squared.
            m_ConversionFactors.Add(ConversionPair, Math.Pow(dInchesPerCentimeter / (5280.0 * 12.0 * 10.0), 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqMillimeters;
            m_ConversionFactors.Add(ConversionPair, 1.0);

            ConversionPair.m_kUnitsTo = eUnits.kSqCentimeters;
            m_ConversionFactors.Add(ConversionPair, Math.Pow(0.1, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqMeters;
            m_ConversionFactors.Add(ConversionPair, Math.Pow(0.001, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqKilometers;
            // 0.000001 km per mm, squared, gives 1e-12.
            m_ConversionFactors.Add(ConversionPair, Math.Pow(0.000001, 2));

            ConversionPair.m_kUnitsTo = eUnits.kAcres;
            // 0.0032808... is feet per millimetre, so the expression is (ft per mm)^2 / 43560.
            m_ConversionFactors.Add(ConversionPair, 1.0 / dSqFeetPerAcre * Math.Pow(0.0032808398950131233, 2));
            
            ConversionPair.m_kUnitsFrom = eUnits.kSqCentimeters;
            ConversionPair.m_kUnitsTo = eUnits.kSqInches;
            // About 0.155 square inches per square centimetre.
            m_ConversionFactors.Add(ConversionPair, Math.Pow(dInchesPerCentimeter, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqFeet;
            m_ConversionFactors.Add(ConversionPair, Math.Pow(dInchesPerCentimeter / 12.0, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqMiles;
            // 63360 is inches per mile, so the squared term is miles per centimetre, squared.
            m_ConversionFactors.Add(ConversionPair, Math.Pow(dInchesPerCentimeter / 63360.0, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqMillimeters;
            m_ConversionFactors.Add(ConversionPair, Math.Pow(10.0, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqCentimeters;
            m_ConversionFactors.Add(ConversionPair, 1.0);

            ConversionPair.m_kUnitsTo = eUnits.kSqMeters;
            m_ConversionFactors.Add(ConversionPair, Math.Pow(0.01, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqKilometers;
            m_ConversionFactors.Add(ConversionPair, Math.Pow(0.00001, 2));

            ConversionPair.m_kUnitsTo = eUnits.kAcres;
            // About 0.0328 ft per cm, squared and divided by 43560, gives about 2.47e-8 acres per
            // square centimetre.
            m_ConversionFactors.Add(ConversionPair, 1.0 / dSqFeetPerAcre * Math.Pow(0.032808398950131226, 2));
            
            ConversionPair.m_kUnitsFrom = eUnits.kSqMeters;
            ConversionPair.m_kUnitsTo = eUnits.kSqInches;
            // 100 cm per metre times inches per centimetre gives about 39.37 in per m. Squared,
            // that is about 1550 square inches per square metre.
            m_ConversionFactors.Add(ConversionPair, Math.Pow(dInchesPerCentimeter * 100.0, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqFeet;
            // About 3.2808^2 = 10.764 square feet per square metre.
            m_ConversionFactors.Add(ConversionPair, Math.Pow(dInchesPerCentimeter * 100.0 / 12.0, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqMiles;
            // Miles per metre, squared, gives about 3.86e-7 square miles per square metre.
            m_ConversionFactors.Add(ConversionPair, Math.Pow(dInchesPerCentimeter * 100.0 / 63360.0, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqMillimeters;
            m_ConversionFactors.Add(ConversionPair, Math.Pow(1000.0, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqCentimeters;
            m_ConversionFactors.Add(ConversionPair, Math.Pow(100.0, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqMeters;
            m_ConversionFactors.Add(ConversionPair, 1.0);
            
            ConversionPair.m_kUnitsTo = eUnits.kSqKilometers;
            m_ConversionFactors.Add(ConversionPair, Math.Pow(0.001, 2));

            ConversionPair.m_kUnitsTo = eUnits.kAcres;
            // About 3.2808 ft per m, squared and divided by 43560, gives about 2.471e-4 acres per
            // square metre.
            m_ConversionFactors.Add(ConversionPair, 1.0 / dSqFeetPerAcre * Math.Pow(3.2808398950131226, 2));
            
            ConversionPair.m_kUnitsFrom = eUnits.kSqKilometers;
            ConversionPair.m_kUnitsTo = eUnits.kSqInches;
            // 100000 cm per km gives about 39,370 in per km before squaring, about 1.55e9 square
            // inches per square kilometre.
            m_ConversionFactors.Add(ConversionPair, Math.Pow(dInchesPerCentimeter * 100000.0, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqFeet;
            m_ConversionFactors.Add(ConversionPair, Math.Pow(dInchesPerCentimeter * 100000.0 / 12.0, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqMiles;
            // About 0.3861 square miles per square kilometre.
            m_ConversionFactors.Add(ConversionPair, Math.Pow(dInchesPerCentimeter * 100000.0 / 63360.0, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqMillimeters;
            // 1e6 mm per km, squared, gives 1e12.
            m_ConversionFactors.Add(ConversionPair, Math.Pow(1000000.0, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqCentimeters;
            m_ConversionFactors.Add(ConversionPair, Math.Pow(100000.0, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqMeters;
            m_ConversionFactors.Add(ConversionPair, Math.Pow(1000.0, 2));
            
            ConversionPair.m_kUnitsTo = eUnits.kSqKilometers;
            m_ConversionFactors.Add(ConversionPair, 1.0);

            ConversionPair.m_kUnitsTo = eUnits.kAcres;
            // 3280.84 ft per km, squared and divided by 43560, gives about 247.1 acres per square
            // kilometre.
            m_ConversionFactors.Add(ConversionPair, 1.0 / dSqFeetPerAcre * Math.Pow(3280.839895013123, 2));
            
            ConversionPair.m_kUnitsFrom = eUnits.kAcres;
            ConversionPair.m_kUnitsTo = eUnits.kSqInches;
            // 43560 * 144 = 6,272,640 square inches per acre.
            m_ConversionFactors.Add(ConversionPair, dSqFeetPerAcre * Math.Pow(12.0, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqFeet;
            m_ConversionFactors.Add(ConversionPair, dSqFeetPerAcre);

            ConversionPair.m_kUnitsTo = eUnits.kSqMiles;
            // 43560 / 27,878,400 = 1/640 = 0.0015625 square miles per acre.
            m_ConversionFactors.Add(ConversionPair, dSqFeetPerAcre / Math.Pow(5280.0, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqMillimeters;
            // 43560 * 92,903.04 gives about 4.047e9 square millimetres per acre.
            m_ConversionFactors.Add(ConversionPair, dSqFeetPerAcre * Math.Pow(304.8, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqCentimeters;
            m_ConversionFactors.Add(ConversionPair, dSqFeetPerAcre * Math.Pow(30.48, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqMeters;
            // 43560 * 0.09290304 gives about 4046.86 square metres per acre.
            m_ConversionFactors.Add(ConversionPair, dSqFeetPerAcre * Math.Pow(0.3048, 2));

            ConversionPair.m_kUnitsTo = eUnits.kSqKilometers;
            // About 0.0040469 square kilometres per acre.
            m_ConversionFactors.Add(ConversionPair, dSqFeetPerAcre * Math.Pow(0.00030480000000000004, 2));

            ConversionPair.m_kUnitsTo = eUnits.kAcres;
            m_ConversionFactors.Add(ConversionPair, 1.0);
        }

        /// <summary>
        /// Slope is stored either as a ratio or as a percent. For example, a ratio of 0.05 becomes
        /// 5 percent using the factor 100.
        /// </summary>
        private static void FillSlopeConversionFactors()
        {
            UnitPair ConversionPair = new UnitPair(eUnits.kUnitsPerUnit, eUnits.kUnitsPerUnit);
            m_ConversionFactors.Add(ConversionPair, 1.0);

            ConversionPair.m_kUnitsTo = eUnits.kPercent;
            m_ConversionFactors.Add(ConversionPair, 100);

            // Reset sets both ends of the pair, because the source unit changes here as well.
            ConversionPair.Reset(eUnits.kPercent, eUnits.kUnitsPerUnit);
            // This is the inverse of the factor 100 above, so converting to percent and back
            // returns the starting value.
            m_ConversionFactors.Add(ConversionPair, 0.01);

            ConversionPair.m_kUnitsTo = eUnits.kPercent;
            m_ConversionFactors.Add(ConversionPair, 1.0);
        }

        /// <summary>
        /// All metric-to-imperial factors below come from this inches-per-centimetre constant. For
        /// example, metres to feet is 0.3937... * 100 / 12, about 3.2808.
        /// </summary>
        private static void FillLengthConversionFactors()
        {
            // Equals 1/2.54. Each factor from a metric unit to inches, feet or miles multiplies or
            // divides this value.
            double dInchesPerCentimeter = 0.39370078740157477;

            UnitPair ConversionPair = new UnitPair(eUnits.kInches, eUnits.kInches);
            m_ConversionFactors.Add(ConversionPair, 1.0);

            ConversionPair.m_kUnitsTo = eUnits.kFeet;
            m_ConversionFactors.Add(ConversionPair, 1.0 / 12.0);

            ConversionPair.m_kUnitsTo = eUnits.kMiles;
            m_ConversionFactors.Add(ConversionPair, 1.0 / 63360.0);

            ConversionPair.m_kUnitsTo = eUnits.kMillimeters;
            // Conversions from inches to metric units use 2.54 cm per inch directly, giving 25.4
            // mm per inch.
            m_ConversionFactors.Add(ConversionPair, 25.4);

            ConversionPair.m_kUnitsTo = eUnits.kCentimeters;
            m_ConversionFactors.Add(ConversionPair, 2.54);

            ConversionPair.m_kUnitsTo = eUnits.kMeters;
            m_ConversionFactors.Add(ConversionPair, 0.0254);

            ConversionPair.m_kUnitsTo = eUnits.kKilometers;
            // 1 in = 0.0254 m = 0.0000254 km.
            m_ConversionFactors.Add(ConversionPair, 0.0000254);

            ConversionPair.m_kUnitsFrom = eUnits.kFeet;

            ConversionPair.m_kUnitsTo = eUnits.kInches;
            m_ConversionFactors.Add(ConversionPair, 12.0);

            ConversionPair.m_kUnitsTo = eUnits.kFeet;
            m_ConversionFactors.Add(ConversionPair, 1.0);

            ConversionPair.m_kUnitsTo = eUnits.kMiles;
            m_ConversionFactors.Add(ConversionPair, 1.0 / 5280.0);

            ConversionPair.m_kUnitsTo = eUnits.kMillimeters;
            // About 304.8 mm per foot, that is 12 * 25.4.
            m_ConversionFactors.Add(ConversionPair, 304.79999999999995);

            ConversionPair.m_kUnitsTo = eUnits.kCentimeters;
            m_ConversionFactors.Add(ConversionPair, 30.48);

            ConversionPair.m_kUnitsTo = eUnits.kMeters;
            m_ConversionFactors.Add(ConversionPair, 0.30479999999999996);

            ConversionPair.m_kUnitsTo = eUnits.kKilometers;
            // About 0.0003048 km per foot.
            m_ConversionFactors.Add(ConversionPair, 0.00030480000000000004);

            // 1 mile = 5280 ft = 63360 in.
            ConversionPair.m_kUnitsFrom = eUnits.kMiles;

            ConversionPair.m_kUnitsTo = eUnits.kInches;
            m_ConversionFactors.Add(ConversionPair, 5280.0 * 12.0);

            ConversionPair.m_kUnitsTo = eUnits.kFeet;
            m_ConversionFactors.Add(ConversionPair, 5280.0);

            ConversionPair.m_kUnitsTo = eUnits.kMiles;
            m_ConversionFactors.Add(ConversionPair, 1.0);

            ConversionPair.m_kUnitsTo = eUnits.kMillimeters;
            // 5280 * 304.8 is about 1,609,344 mm per mile.
            m_ConversionFactors.Add(ConversionPair, 1609343.9999999998);

            ConversionPair.m_kUnitsTo = eUnits.kCentimeters;
            m_ConversionFactors.Add(ConversionPair, 160934.4);

            ConversionPair.m_kUnitsTo = eUnits.kMeters;
            m_ConversionFactors.Add(ConversionPair, 1609.3439999999998);

            ConversionPair.m_kUnitsTo = eUnits.kKilometers;
            m_ConversionFactors.Add(ConversionPair, 1.609344);


            ConversionPair.m_kUnitsFrom = eUnits.kMillimeters;

            ConversionPair.m_kUnitsTo = eUnits.kInches;
            // About 0.03937 inches per millimetre.
            m_ConversionFactors.Add(ConversionPair, dInchesPerCentimeter / 10.0);

            ConversionPair.m_kUnitsTo = eUnits.kFeet;
            // Dividing by 120 turns inches per centimetre into feet per millimetre, about 0.00328.
            m_ConversionFactors.Add(ConversionPair, dInchesPerCentimeter / (12.0 * 10.0));

            ConversionPair.m_kUnitsTo = eUnits.kMiles;
            // About 6.21e-7 miles per millimetre.
            m_ConversionFactors.Add(ConversionPair, dInchesPerCentimeter / (5280.0 * 12.0 * 10.0));

            ConversionPair.m_kUnitsTo = eUnits.kMillimeters;
            m_ConversionFactors.Add(ConversionPair, 1.0);

            ConversionPair.m_kUnitsTo = eUnits.kCentimeters;
            m_ConversionFactors.Add(ConversionPair, 0.1);

            ConversionPair.m_kUnitsTo = eUnits.kMeters;
            m_ConversionFactors.Add(ConversionPair, 0.001);

            ConversionPair.m_kUnitsTo = eUnits.kKilometers;
            m_ConversionFactors.Add(ConversionPair, 0.000001);

            ConversionPair.m_kUnitsFrom = eUnits.kCentimeters;

            ConversionPair.m_kUnitsTo = eUnits.kInches;
            m_ConversionFactors.Add(ConversionPair, dInchesPerCentimeter);

            ConversionPair.m_kUnitsTo = eUnits.kFeet;
            // About 0.0328 feet per centimetre.
            m_ConversionFactors.Add(ConversionPair, dInchesPerCentimeter / 12.0);

            ConversionPair.m_kUnitsTo = eUnits.kMiles;
            // About 6.21e-6 miles per centimetre.
            m_ConversionFactors.Add(ConversionPair, dInchesPerCentimeter / 63360.0);

            ConversionPair.m_kUnitsTo = eUnits.kMillimeters;
            m_ConversionFactors.Add(ConversionPair, 10.0);

            ConversionPair.m_kUnitsTo = eUnits.kCentimeters;
            m_ConversionFactors.Add(ConversionPair, 1.0);

            ConversionPair.m_kUnitsTo = eUnits.kMeters;
            m_ConversionFactors.Add(ConversionPair, 0.01);

            ConversionPair.m_kUnitsTo = eUnits.kKilometers;
            m_ConversionFactors.Add(ConversionPair, 0.00001);

            ConversionPair.m_kUnitsFrom = eUnits.kMeters;

            ConversionPair.m_kUnitsTo = eUnits.kInches;
            // About 39.37 inches per metre.
            m_ConversionFactors.Add(ConversionPair, dInchesPerCentimeter * 100.0);

            ConversionPair.m_kUnitsTo = eUnits.kFeet;
            m_ConversionFactors.Add(ConversionPair, dInchesPerCentimeter * 100.0 / 12.0);

            ConversionPair.m_kUnitsTo = eUnits.kMiles;
            // About 0.000621 miles per metre.
            m_ConversionFactors.Add(ConversionPair, dInchesPerCentimeter * 100.0 / 63360.0);

            ConversionPair.m_kUnitsTo = eUnits.kMillimeters;
            m_ConversionFactors.Add(ConversionPair, 1000.0);

            ConversionPair.m_kUnitsTo = eUnits.kCentimeters;
            m_ConversionFactors.Add(ConversionPair, 100.0);

            ConversionPair.m_kUnitsTo = eUnits.kMeters;
            m_ConversionFactors.Add(ConversionPair, 1.0);

            ConversionPair.m_kUnitsTo = eUnits.kKilometers;
            m_ConversionFactors.Add(ConversionPair, 0.001);

            ConversionPair.m_kUnitsFrom = eUnits.kKilometers;

            ConversionPair.m_kUnitsTo = eUnits.kInches;
            // 100000 cm per km gives about 39,370 inches per kilometre.
            m_ConversionFactors.Add(ConversionPair, dInchesPerCentimeter * 100000.0);

            ConversionPair.m_kUnitsTo = eUnits.kFeet;
            // About 3280.84 feet per kilometre.
            m_ConversionFactors.Add(ConversionPair, dInchesPerCentimeter * 100000.0 / 12.0);

            ConversionPair.m_kUnitsTo = eUnits.kMiles;
            // About 0.6214 miles per kilometre.
            m_ConversionFactors.Add(ConversionPair, dInchesPerCentimeter * 100000.0 / 63360.0);

            ConversionPair.m_kUnitsTo = eUnits.kMillimeters;
            m_ConversionFactors.Add(ConversionPair, 1000000.0);

            ConversionPair.m_kUnitsTo = eUnits.kCentimeters;
            m_ConversionFactors.Add(ConversionPair, 100000.0);

            ConversionPair.m_kUnitsTo = eUnits.kMeters;
            m_ConversionFactors.Add(ConversionPair, 1000.0);

            ConversionPair.m_kUnitsTo = eUnits.kKilometers;
            m_ConversionFactors.Add(ConversionPair, 1.0);
        }

        /// <summary>
        /// In this table a year is 52 weeks, that is 364 days or 31,449,600 s, not 365 days. Every
        /// year factor below uses that figure, so the time units convert back and forth
        /// consistently.
        /// </summary>
        private static void FillTimeConversionFactors()
        {
          UnitPair ConversionPair = new UnitPair(eUnits.kSeconds, eUnits.kSeconds);

          m_ConversionFactors.Add(ConversionPair, 1);
          ConversionPair.m_kUnitsTo = eUnits.kMinutes;
          // Each numerator is 1.0, so the division is done in floating point. With two int
          // operands, 1/60 would be 0.
          m_ConversionFactors.Add(ConversionPair, 1.0/60.0);
          ConversionPair.m_kUnitsTo = eUnits.kHours;
          m_ConversionFactors.Add(ConversionPair, 1.0/3600.0);
          ConversionPair.m_kUnitsTo = eUnits.kDays;
          m_ConversionFactors.Add(ConversionPair, 1.0/86400.0);
          ConversionPair.m_kUnitsTo = eUnits.kWeeks;
          // 604800 = 7 * 86400 seconds per week.
          m_ConversionFactors.Add(ConversionPair, 1.0/604800);
          ConversionPair.m_kUnitsTo = eUnits.kYears;
          // 31449600 = 52 * 604800 seconds per week.
          m_ConversionFactors.Add(ConversionPair, 1.0/31449600);

          ConversionPair.Reset(eUnits.kMinutes, eUnits.kSeconds);
          m_ConversionFactors.Add(ConversionPair, 60);
          ConversionPair.m_kUnitsTo = eUnits.kMinutes;
          m_ConversionFactors.Add(ConversionPair, 1.0);
          ConversionPair.m_kUnitsTo = eUnits.kHours;
          m_ConversionFactors.Add(ConversionPair, 1.0 / 60.0);
          ConversionPair.m_kUnitsTo = eUnits.kDays;
          // 1440 minutes per day.
          m_ConversionFactors.Add(ConversionPair, 1.0 / (60.0*24.0));
          ConversionPair.m_kUnitsTo = eUnits.kWeeks;
          m_ConversionFactors.Add(ConversionPair, 1.0 / (60.0*24.0*7.0));
          ConversionPair.m_kUnitsTo = eUnits.kYears;
          // Equals 1/524160, the inverse of the years-to-minutes factor further below.
          m_ConversionFactors.Add(ConversionPair, 1.0 / (60.0 * 24.0 * 7.0 * 52.0));

          ConversionPair.Reset(eUnits.kHours, eUnits.kSeconds);
          m_ConversionFactors.Add(ConversionPair, 3600);
          ConversionPair.m_kUnitsTo = eUnits.kMinutes;
          m_ConversionFactors.Add(ConversionPair, 60);
          ConversionPair.m_kUnitsTo = eUnits.kHours;
          m_ConversionFactors.Add(ConversionPair, 1.0);
          ConversionPair.m_kUnitsTo = eUnits.kDays;
          m_ConversionFactors.Add(ConversionPair, 1.0/24.0);
          ConversionPair.m_kUnitsTo = eUnits.kWeeks;
          m_ConversionFactors.Add(ConversionPair, 1.0 / (24.0 * 7.0));
          ConversionPair.m_kUnitsTo = eUnits.kYears;
          // 1/8736, because the 364-day year has 8736 hours.
          m_ConversionFactors.Add(ConversionPair, 1.0 / (24.0 * 7.0 * 52.0));

          ConversionPair.Reset(eUnits.kDays, eUnits.kSeconds);
          m_ConversionFactors.Add(ConversionPair, 86400);
          ConversionPair.m_kUnitsTo = eUnits.kMinutes;
          // 1440 = 24 * 60.
          m_ConversionFactors.Add(ConversionPair, 1440);
          ConversionPair.m_kUnitsTo = eUnits.kHours;
          m_ConversionFactors.Add(ConversionPair, 24.0);
          ConversionPair.m_kUnitsTo = eUnits.kDays;
          m_ConversionFactors.Add(ConversionPair, 1.0);
          ConversionPair.m_kUnitsTo = eUnits.kWeeks;
          m_ConversionFactors.Add(ConversionPair, 1.0/7.0);
          ConversionPair.m_kUnitsTo = eUnits.kYears;
          m_ConversionFactors.Add(ConversionPair, 1.0/(364.0));

          ConversionPair.Reset(eUnits.kWeeks, eUnits.kSeconds);
          m_ConversionFactors.Add(ConversionPair, 604800);
          ConversionPair.m_kUnitsTo = eUnits.kMinutes;
          // 10080 = 7 * 1440 minutes per week.
          m_ConversionFactors.Add(ConversionPair, 10080);
          ConversionPair.m_kUnitsTo = eUnits.kHours;
          // 168 hours per week.
          m_ConversionFactors.Add(ConversionPair, 7.0*24.0);
          ConversionPair.m_kUnitsTo = eUnits.kDays;
          m_ConversionFactors.Add(ConversionPair, 7.0);
          ConversionPair.m_kUnitsTo = eUnits.kWeeks;
          m_ConversionFactors.Add(ConversionPair, 1.0);
          ConversionPair.m_kUnitsTo = eUnits.kYears;
          // A week is exactly 1/52 of a year in this table.
          m_ConversionFactors.Add(ConversionPair, 1.0 / 52.0);

          ConversionPair.Reset(eUnits.kYears, eUnits.kSeconds);
          m_ConversionFactors.Add(ConversionPair, 31449600);
          ConversionPair.m_kUnitsTo = eUnits.kMinutes;
          // 524160 = 364 * 1440 minutes per day.
          m_ConversionFactors.Add(ConversionPair, 524160);
          ConversionPair.m_kUnitsTo = eUnits.kHours;
          // 8736 hours per year.
          m_ConversionFactors.Add(ConversionPair, 364.0 * 24.0);
          ConversionPair.m_kUnitsTo = eUnits.kDays;
          m_ConversionFactors.Add(ConversionPair, 364.0);
          ConversionPair.m_kUnitsTo = eUnits.kWeeks;
          m_ConversionFactors.Add(ConversionPair, 52.0);
          ConversionPair.m_kUnitsTo = eUnits.kYears;
          m_ConversionFactors.Add(ConversionPair, 1.0);
        }

        /// <summary>
        /// Velocity factors combine a length factor with a time factor. For example, 1 ft/s = 12 in
        /// * 3600 s/h = 43200 in/h.
        /// </summary>
        private static void FillVelocityConversionFactors()
        {
            double dInchesPerCentimeter = 0.39370078740157477;

            UnitPair ConversionPair = new UnitPair(eUnits.kFeetPerSecond, eUnits.kFeetPerSecond);
            m_ConversionFactors.Add(ConversionPair, 1.0);

            ConversionPair.m_kUnitsTo = eUnits.kMetersPerSecond;
            // 0.3048 m per ft. The time unit is seconds on both sides, so only the length changes.
            m_ConversionFactors.Add(ConversionPair, 0.30479999999999996);

            ConversionPair.m_kUnitsTo = eUnits.kInchesPerHour;
            // 12 in per ft times 3600 s per h gives 43200.
            m_ConversionFactors.Add(ConversionPair, 3600.0 * 12.0);

            ConversionPair.m_kUnitsTo = eUnits.kMillimetersPerHour;
            // 1097280 = 304.8 mm per ft * 3600 s/h.
            m_ConversionFactors.Add(ConversionPair, 1097280.0);

            ConversionPair.Reset(eUnits.kMetersPerSecond, eUnits.kFeetPerSecond);
            // About 3.2808 ft per m, with seconds on both sides.
            m_ConversionFactors.Add(ConversionPair, dInchesPerCentimeter * 100.0 / 12.0);

            ConversionPair.m_kUnitsTo = eUnits.kMetersPerSecond;
            m_ConversionFactors.Add(ConversionPair, 1.0);

            ConversionPair.m_kUnitsTo = eUnits.kInchesPerHour;
            // 141732.28... = 39.37... in per m * 3600 s/h.
            m_ConversionFactors.Add(ConversionPair, 141732.28346456692);

            ConversionPair.m_kUnitsTo = eUnits.kMillimetersPerHour;
            // 1000 mm per m times 3600 s per h gives 3,600,000.
            m_ConversionFactors.Add(ConversionPair, 1000.0 * 3600.0);

            ConversionPair.Reset(eUnits.kInchesPerHour, eUnits.kFeetPerSecond);
            // 2.3148e-5 = 1 / 43200, the inverse of the ft/s to in/h factor.
            m_ConversionFactors.Add(ConversionPair, 2.3148148148148147e-05);

            ConversionPair.m_kUnitsTo = eUnits.kMetersPerSecond;
            // 7.0556e-6 = 0.0254 m per in / 3600 s/h.
            m_ConversionFactors.Add(ConversionPair, 7.055555555555555e-06);

            ConversionPair.m_kUnitsTo = eUnits.kInchesPerHour;
            m_ConversionFactors.Add(ConversionPair, 1.0);

            ConversionPair.m_kUnitsTo = eUnits.kMillimetersPerHour;
            // The time unit is hours on both sides, so only the 25.4 mm per inch applies.
            m_ConversionFactors.Add(ConversionPair, 25.4);

            ConversionPair.Reset(eUnits.kMillimetersPerHour, eUnits.kFeetPerSecond);
            // 1 / 1097280, the inverse of the ft/s to mm/h factor.
            m_ConversionFactors.Add(ConversionPair, 1.0 / 1097280.0);

            ConversionPair.m_kUnitsTo = eUnits.kMetersPerSecond;
            // 1 / 3,600,000: 0.001 m per mm divided by 3600 s per h.
            m_ConversionFactors.Add(ConversionPair, 2.7777777777777776e-07);

            ConversionPair.m_kUnitsTo = eUnits.kInchesPerHour;
            // About 0.03937 inches per millimetre, with hours on both sides.
            m_ConversionFactors.Add(ConversionPair, 0.03937007874015748);

            ConversionPair.m_kUnitsTo = eUnits.kMillimetersPerHour;
            m_ConversionFactors.Add(ConversionPair, 1.0);
        }

        /// <summary>
        /// Flow-rate factors are the cubes of the feet-to-metres length factors. For example, 1 cfs
        /// is about 0.028317 cubic metres per second.
        /// </summary>
        private static void FillFlowRateConversionFactors()
        {
            UnitPair ConversionPair = new UnitPair(eUnits.kCubicFeetPerSecond, eUnits.kCubicFeetPerSecond);
            m_ConversionFactors.Add(ConversionPair, 1.0);

            ConversionPair.m_kUnitsTo = eUnits.kCubicMetersPerSecond;
            // 0.3048^3 = 0.028316846592 cubic metres per cubic foot, with seconds on both sides.
            m_ConversionFactors.Add(ConversionPair, Math.Pow(0.3048, 3.0));

            ConversionPair.Reset(eUnits.kCubicMetersPerSecond, eUnits.kCubicFeetPerSecond);
            // 3.2808^3 is about 35.3147 cubic feet per cubic metre.
            m_ConversionFactors.Add(ConversionPair, Math.Pow(3.2808398950131226, 3));

            ConversionPair.m_kUnitsTo = eUnits.kCubicMetersPerSecond;
            m_ConversionFactors.Add(ConversionPair, 1.0);
        }

        /// <summary>
        /// Key type for the factor table. Equality compares both units, and the hash must agree
        /// with that equality for lookups to work.
        /// </summary>
        struct UnitPair : IEquatable<UnitPair>
        {
            /// <summary>
            /// The fields are public and writable so the Fill methods can retarget one local key
            /// between Adds. Together the two fields are the whole identity of a key, read by both
            /// GetHashCode and Equals.
            /// </summary>
            public eUnits m_kUnitsFrom;
            public eUnits m_kUnitsTo;

            public UnitPair(eUnits kUnitsFrom, eUnits kUnitsTo)
            {
                m_kUnitsFrom = kUnitsFrom;
                m_kUnitsTo = kUnitsTo;
            }

            /// <summary>
            /// Sets both units at once so a single pair value can be reused while a table is being
            /// filled.
            /// </summary>
            public void Reset(eUnits kUnitsFrom, eUnits kUnitsTo)
            {
                m_kUnitsFrom = kUnitsFrom;
                m_kUnitsTo = kUnitsTo;
            }

            /// <summary>
            /// Each enum value is below 1000, so 1000*from + to is distinct for every pair. For
            /// example, (kFeet, kInches) hashes to 2001.
            /// </summary>
            public override int GetHashCode()
            {
                // The Int16 casts are widened back to int before the arithmetic, so the result is
                // an int. Equal pairs always hash alike, because this reads only the two fields
                // that Equals compares.
                return (1000 * (Int16)(m_kUnitsFrom) + (Int16)(m_kUnitsTo));
            }

            public bool Equals(UnitPair kOther)
            {
                // The dictionary's default comparer picks up this IEquatable<UnitPair> method, so
                // lookups compare the two enum fields directly.
                return (this.m_kUnitsFrom == kOther.m_kUnitsFrom && this.m_kUnitsTo == kOther.m_kUnitsTo);
            }
        }
    }
}
