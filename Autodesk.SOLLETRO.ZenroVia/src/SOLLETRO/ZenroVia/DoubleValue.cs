using System;

namespace Autodesk.SOLLETRO.ZenroVia
{
    /// <summary>
    /// These are the units a value can be measured in.
    /// </summary>
    public enum eUnits  //NOTE:  Do not change the values of these.  If you add something make sure that kLast is updated
    {
        /// <summary>
        /// kUnitless has no factors at all, so any conversion to or from it fails.
        /// </summary>
        kUnitless = 0,

        kInches = 1,
        kFeet = 2,
        kMiles = 3,
        kMillimeters = 4,
        kCentimeters = 5,
        kMeters = 6,
        kKilometers = 7,

        /// <summary>
        /// Each kind of unit has its own numeric range, and conversions exist only between units
        /// inside the same range.
        /// </summary>
        kUnitsPerUnit = 20,
        kPercent = 21,

        kSqInches = 30,
        kSqFeet = 31,
        kSqMiles = 32,
        kSqMillimeters = 33,
        kSqCentimeters = 34,
        kSqMeters = 35,
        kSqKilometers = 36,
        kAcres = 37,

        kSeconds = 50,
        kMinutes = 51,
        kHours = 52,
        kDays = 53,
        kWeeks = 54,
        kYears = 55,

        kFeetPerSecond = 60,
        kMetersPerSecond = 61,
        kInchesPerHour = 62,
        kMillimetersPerHour = 63,

        kCubicFeetPerSecond = 80,
        kCubicMetersPerSecond = 81,

        kLast = 82
    }

    /// <summary>
    /// A number tagged with its unit. The unit is only a label: changing Units does not rescale
    /// CurValue.
    /// </summary>
    public class DoubleValue
    {
        //Initialized in Constructors
        double m_Value;
        eUnits m_kUnits;

        /// <summary>
        /// Value is initialized to 0
        /// Units are initialized to kUnitless
        /// </summary>
        public DoubleValue()
        {
            m_Value = 0.0;
            m_kUnits = eUnits.kUnitless;
        }

        /// <summary>
        /// Value and Units properties will be initialized to the passed values on construction
        /// </summary>
        public DoubleValue(double Value, eUnits kUnits)
        {
            m_Value = Value;
            m_kUnits = kUnits;
        }

        /// <summary>
        /// Convert the value stored in this class to the passed units.  If the conversion is not possible then false is returned
        /// and the converted value is left unchanged.
        /// If units are not specified on the object then no conversion is possible.
        /// </summary>
        public bool As(eUnits kDesiredUnits, ref double ConvertedValue)
        {
            bool bSuccess = false;
            // Starting at 1.0 does not mean identity; the lookup overwrites this value even when
            // it fails.
            double dConversionFactor = 1.0;

            bSuccess = ConversionFactorFactory.GetConversionFactor(m_kUnits, kDesiredUnits, ref dConversionFactor);

            if (bSuccess)
            {
                // ConvertedValue is assigned only on success, so on failure the caller's variable
                // keeps its earlier contents.
                ConvertedValue = m_Value * dConversionFactor;
            }

            return bSuccess;
        }

        /// <summary>
        /// The actual value stored in this object
        /// </summary>
        public double CurValue
        {
            get
            {
                return m_Value;
            }

            set
            {
                m_Value = value;
            }
        }

        /// <summary>
        /// These represent the units that this class considers its value to be expressed in.  
        /// This is initialized via the constructor
        /// </summary>
        public eUnits Units
        {
            get
            {
                return m_kUnits;
            }

            set
            {
                // This only relabels the stored number and does not convert it. Use As to get the
                // value in other units.
                m_kUnits = value;
            }
        }
    }
}
