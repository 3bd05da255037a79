/*
 * Holds the inputs for one sheet flow segment, stored as given with no range checks. Unlike the
 * shallow flow class, equality and hashing go through DoubleValue's own Equals and GetHashCode, so
 * whatever that type compares counts here.
 */
namespace Autodesk.SOLLETRO.ZenroVia
{
    using System;

    public class BelretecSheetFlowData
    {
        /// <summary>
        /// Sets every numeric value to zero, writing through CurValue for the DoubleValue members.
        /// </summary>
        public BelretecSheetFlowData()
        {
            m_FlowLength.CurValue = 0.0;
            m_ManningsN = 0.0;
            m_Rainfall2Yr24Hr.CurValue = 0.0;
            m_Slope.CurValue = 0.0;
        }

        public BelretecSheetFlowData(DoubleValue FlowLength, double ManningsN, DoubleValue Rainfall2Yr24Hr, DoubleValue Slope)
        {
            m_FlowLength = FlowLength;
            m_ManningsN = ManningsN;
            m_Rainfall2Yr24Hr = Rainfall2Yr24Hr;
            m_Slope = Slope;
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

        public DoubleValue Rainfall2Yr24Hr
        {
            get { return m_Rainfall2Yr24Hr; }
            set { m_Rainfall2Yr24Hr = value; }
        }

        public DoubleValue Slope
        {
            get { return m_Slope; }
            set { m_Slope = value; }
        }

        public override bool Equals(object obj)
        {
            BelretecSheetFlowData obj_BelretecSheetFlowData = obj as BelretecSheetFlowData;
            if (obj_BelretecSheetFlowData == null)
                return false;
            // All four members must match; ManningsN compares with double.Equals, under which NaN
            // equals NaN.
            return (
                        (m_FlowLength.Equals(obj_BelretecSheetFlowData.m_FlowLength)) &&
                        (m_ManningsN.Equals(obj_BelretecSheetFlowData.m_ManningsN)) &&
                        (m_Rainfall2Yr24Hr.Equals(obj_BelretecSheetFlowData.m_Rainfall2Yr24Hr)) &&
                        (m_Slope.Equals(obj_BelretecSheetFlowData.m_Slope))
                    );
        }

        public override int GetHashCode()
        {
            // Uses the same four members as Equals, so equal objects hash alike.
            return m_FlowLength.GetHashCode() + m_ManningsN.GetHashCode() + m_Rainfall2Yr24Hr.GetHashCode() + m_Slope.GetHashCode();
        }

        private DoubleValue m_FlowLength;
        private double      m_ManningsN;
        private DoubleValue m_Rainfall2Yr24Hr;
        private DoubleValue m_Slope;
    }
}
