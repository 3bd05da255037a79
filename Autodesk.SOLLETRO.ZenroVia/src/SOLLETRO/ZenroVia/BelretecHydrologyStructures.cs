/*
 * Two value holders for hydrology inputs: one keeps three unsigned wetness-condition adjustments,
 * the other keeps channel flow measurements plus a ManningsN value. Both use value equality that
 * compares every stored number, and each builds its hash code from the same fields so that
 * instances that compare equal also hash alike.
 */
using System;

namespace Autodesk.SOLLETRO.ZenroVia
{
    /// <summary>
    /// Mutable: all three values can be changed through setters after construction, and the
    /// parameterless constructor leaves them at 0.
    /// </summary>
    public class BelretecAntecedentWetnessConditionAdjustment
    {
        public BelretecAntecedentWetnessConditionAdjustment()
        { }

        public BelretecAntecedentWetnessConditionAdjustment(uint Condition1, uint Condition2, uint Condition3)
        {
            m_Condition1 = Condition1;
            m_Condition2 = Condition2;
            m_Condition3 = Condition3;
        }

        public uint Condition1
        {
            get { return m_Condition1; }
            set { m_Condition1 = value; }
        }

        public uint Condition2
        {
            get { return m_Condition2; }
            set { m_Condition2 = value; }
        }

        public uint Condition3
        {
            get { return m_Condition3; }
            set { m_Condition3 = value; }
        }

        public override bool Equals(object obj)
        {
            BelretecAntecedentWetnessConditionAdjustment other = obj as BelretecAntecedentWetnessConditionAdjustment;
            if (other == null)
                return false;
            // All three conditions must match; a null argument or an object of another type
            // returns false.
            return m_Condition1.Equals(other.m_Condition1) && m_Condition2.Equals(other.m_Condition2) && m_Condition3.Equals(other.m_Condition3);
        }

        public override int GetHashCode()
        {
            // Sums the three hashes, so reordered values such as (1, 2, 3) and (3, 2, 1) share a
            // hash code while comparing unequal; in an unchecked context the int sum wraps on
            // overflow.
            return m_Condition1.GetHashCode() + m_Condition2.GetHashCode() + m_Condition3.GetHashCode();
        }

        private uint m_Condition1;
        private uint m_Condition2;
        private uint m_Condition3;
    }

    /// <summary>
    /// Holds channel geometry and roughness. Four of the five members are DoubleValue, and only
    /// their CurValue takes part in equality and hashing.
    /// </summary>
    public class BelretecChannelFlowData
    {
        public BelretecChannelFlowData()
        {
            // Zeroes the CurValue of each DoubleValue field in place and sets ManningsN to 0.0.
            m_Area.CurValue = 0.0;
            m_FlowLength.CurValue = 0.0;
            m_ManningsN = 0.0;
            m_Slope.CurValue = 0.0;
            m_WetPerimeter.CurValue = 0.0;
        }

        /// <summary>
        /// Stores the given arguments as passed, without checking their values.
        /// </summary>
        public BelretecChannelFlowData(DoubleValue Area, DoubleValue FlowLength, double ManningsN, DoubleValue Slope, DoubleValue WetPerimeter)
        {
            m_Area = Area;
            m_FlowLength = FlowLength;
            m_ManningsN = ManningsN;
            m_Slope = Slope;
            m_WetPerimeter = WetPerimeter;
        }

        public DoubleValue Area
        {
            get { return m_Area; }
            set { m_Area = value; }
        }

        public DoubleValue FlowLength
        {
            get { return m_FlowLength; }
            set { m_FlowLength = value; }
        }

        public double ManningsN
        {
            get { return m_ManningsN; }
            set { m_ManningsN = value; }
        }

        public DoubleValue Slope
        {
            get { return m_Slope; }
            set { m_Slope = value; }
        }

        public DoubleValue WetPerimeter
        {
            get { return m_WetPerimeter; }
            set { m_WetPerimeter = value; }
        }

        /// <summary>
        /// Compares only CurValue of each DoubleValue plus ManningsN. double.Equals treats NaN as
        /// equal to NaN. Null or another type compares as not equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            BelretecChannelFlowData other = obj as BelretecChannelFlowData;
            if (other == null)
                return false;
            // The nested ifs stop at the first field that differs and fall through to the final
            // return false.
            if (m_Area.CurValue.Equals(other.m_Area.CurValue))
                if (m_FlowLength.CurValue.Equals(other.m_FlowLength.CurValue) && m_ManningsN.Equals(other.m_ManningsN))
                    if (m_Slope.CurValue.Equals(other.m_Slope.CurValue))
                        return m_WetPerimeter.CurValue.Equals(other.m_WetPerimeter.CurValue);

            return false;
        }

        public override int GetHashCode()
        {
            // Hashes the same CurValue fields and ManningsN that Equals compares, so instances
            // that are equal under Equals get equal hash codes.
            return m_Area.CurValue.GetHashCode() + m_FlowLength.CurValue.GetHashCode()
                + m_ManningsN.GetHashCode() + m_Slope.CurValue.GetHashCode()
                + m_WetPerimeter.CurValue.GetHashCode();
        }

        private DoubleValue m_Area;
        private DoubleValue m_FlowLength;
        private double m_ManningsN;
        private DoubleValue m_Slope;
        private DoubleValue m_WetPerimeter;
    }
}
