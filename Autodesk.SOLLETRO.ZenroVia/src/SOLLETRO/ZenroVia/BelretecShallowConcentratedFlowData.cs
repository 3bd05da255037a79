/*
 * Holds one shallow concentrated flow segment: a flow length, a surface type and a slope, stored
 * as given. Equality and hashing use the surface type plus only the CurValue numbers of the two
 * DoubleValue members, so the rest of each DoubleValue plays no part.
 */
namespace Autodesk.SOLLETRO.ZenroVia
{
    using System;

    public class BelretecShallowConcentratedFlowData
    {

        // SCS TR-55 defined eSurface
        //
        public enum eSurfaceType : int
        {
            /// <summary>
            /// kPaved is 0, and it is also the type set by the parameterless constructor.
            /// </summary>
            kPaved = 0,
            kUnpaved = 1,
            kGrassedWaterway = 2,
            kNearlyBare = 3,
            kCultivatedStraightRows = 4,
            kShortGrassPasture = 5,
            kWoodland = 6,
            kForest_HeavyLitter = 7
        }
        
        /// <summary>
        /// Writes zero into the CurValue of length and slope and picks kPaved.
        /// </summary>
        public BelretecShallowConcentratedFlowData()
        {
            m_FlowLength.CurValue = 0.0;
            m_kSurfaceType = BelretecShallowConcentratedFlowData.eSurfaceType.kPaved;
            m_Slope.CurValue = 0.0;
        }

        public BelretecShallowConcentratedFlowData(DoubleValue FlowLength, eSurfaceType kSurfaceType, DoubleValue Slope)
        {
            m_FlowLength = FlowLength;
            m_kSurfaceType = kSurfaceType;
            m_Slope = Slope;
        }

        public DoubleValue FlowLength
        {
            get { return m_FlowLength; }
            set { m_FlowLength = value; }
        }

        public eSurfaceType SurfaceType
        {
            get { return m_kSurfaceType; }
            set { m_kSurfaceType = value; }
        }

        public DoubleValue Slope
        {
            get { return m_Slope; }
            set { m_Slope = value; }
        }

        public override bool Equals(object obj)
        {
            BelretecShallowConcentratedFlowData obj_BelretecShallowConcentratedFlowData = obj as BelretecShallowConcentratedFlowData;
            if (obj_BelretecShallowConcentratedFlowData == null)
                return false;
            // Two segments match when their lengths and slopes have equal CurValue and their types
            // are the same, even if their Units differ.
            return (
                        (m_FlowLength.CurValue.Equals(obj_BelretecShallowConcentratedFlowData.m_FlowLength.CurValue)) &&
                        (m_kSurfaceType.Equals(obj_BelretecShallowConcentratedFlowData.m_kSurfaceType)) &&
                        (m_Slope.CurValue.Equals(obj_BelretecShallowConcentratedFlowData.m_Slope.CurValue))
                    );
        }

        public override int GetHashCode()
        {
            // Built from the same three parts that Equals compares, so equal segments hash alike;
            // the int addition wraps in the default unchecked context.
            return m_FlowLength.CurValue.GetHashCode() + m_kSurfaceType.GetHashCode() + m_Slope.CurValue.GetHashCode();
        }

        private DoubleValue m_FlowLength;
        private eSurfaceType m_kSurfaceType;
        private DoubleValue m_Slope;
    }
}
