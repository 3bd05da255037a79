/*
 * Holds the hydrologic inputs for one catchment behind plain get/set properties that store
 * whatever they are given, with no range checks. Instances compare by value over all seven stored
 * fields. The hash is built from the same seven fields, so equal objects hash alike.
 */
namespace Autodesk.SOLLETRO.ZenroVia
{
	using System;

	// Catchment properties
	public class BelretecHydroProperties
	{
		// Hydrological Soil Groups
		public enum eHydrologicalSoilGroups : int
		{
			/// <summary>
			/// kNoHSG is 0, so it is the soil group of an instance built with the parameterless
			/// constructor.
			/// </summary>
			kNoHSG = 0,
			kA = 1,
			kB = 2,
			kC = 3,
			kD = 4,
			/// <summary>
			/// kHSGCount equals the number of entries before it (values 0 to 4), so it works as a
			/// count rather than as a soil group.
			/// </summary>
			kHSGCount = 5
		}

		/// <summary>
		/// Leaves every field at its default: zero for the numbers and kNoHSG for the soil group.
		/// </summary>
		public BelretecHydroProperties()
		{
		}

		/// <summary>
		/// The parameter order differs from the field order: runoff comes before Manning's, and the
		/// soil group sits between Manning's and the two percentages, so positional callers must
		/// follow this order.
		/// </summary>
		public BelretecHydroProperties(double AntecedentWetnessConditions, uint CurveNumber,double RunoffCoefficient, double ManningsCoefficient, eHydrologicalSoilGroups kHSG, double ImperviousAreaPercent,double UnconnectedImperviousAreaPercent)
		{
			m_AntecedentWetnessConditions = AntecedentWetnessConditions;
			m_CurveNumber = CurveNumber;
			m_ImperviousAreaPercent = ImperviousAreaPercent;
			m_kHSG = kHSG;
			m_ManningsCoefficient = ManningsCoefficient;
			m_RunoffCoefficient = RunoffCoefficient;
			m_UnconnectedImperviousAreaPercent = UnconnectedImperviousAreaPercent;
		}

		public double AntecedentWetnessConditions
		{
			get { return m_AntecedentWetnessConditions; }
			set { m_AntecedentWetnessConditions = value; }
		}

		/// <summary>
		/// Stored as uint, so a negative curve number cannot be held; no upper bound is enforced.
		/// </summary>
		public uint CurveNumber
		{
			get { return m_CurveNumber; }
			set { m_CurveNumber = value; }
		}

		public double ImperviousAreaPercent
		{
			get { return m_ImperviousAreaPercent; }
			set { m_ImperviousAreaPercent = value; }
		}

		public eHydrologicalSoilGroups SoilGroup
		{
			get { return m_kHSG; }
			set { m_kHSG = value; }
		}
		
		public double ManningsCoefficient
		{
			get { return m_ManningsCoefficient; }
			set { m_ManningsCoefficient = value; }
		}

		public double RunoffCoefficient
		{
			get { return m_RunoffCoefficient; }
			set { m_RunoffCoefficient = value; }
		}

		public double UnconnectedImperviousAreaPercent
		{
			get { return m_UnconnectedImperviousAreaPercent; }
			set { m_UnconnectedImperviousAreaPercent = value; }
		}

		public override bool Equals(object obj)
		{
			// A null argument or an object of another type compares as not equal.
			BelretecHydroProperties obj_BelretecHydroProperties = obj as BelretecHydroProperties;
			if (obj_BelretecHydroProperties == null)
				return false;
			// double.Equals treats two NaN values as equal, unlike ==, so a NaN field does not by
			// itself make an object unequal to a copy of itself.
			return (
					(this.m_AntecedentWetnessConditions.Equals(obj_BelretecHydroProperties.m_AntecedentWetnessConditions)) &&
					(this.m_CurveNumber.Equals(obj_BelretecHydroProperties.m_CurveNumber)) &&
					(this.m_ImperviousAreaPercent.Equals(obj_BelretecHydroProperties.m_ImperviousAreaPercent)) &&
					(this.m_ManningsCoefficient.Equals(obj_BelretecHydroProperties.m_ManningsCoefficient)) &&
					(this.m_RunoffCoefficient.Equals(obj_BelretecHydroProperties.m_RunoffCoefficient)) &&
					(this.m_UnconnectedImperviousAreaPercent.Equals(obj_BelretecHydroProperties.m_UnconnectedImperviousAreaPercent)) &&
					(this.m_kHSG.Equals(obj_BelretecHydroProperties.m_kHSG))
					);
		}

		public override int GetHashCode()
		{
			// Every field that Equals compares is summed here, so equal objects get equal sums.
			// The sum ignores field order and wraps on int overflow in the default unchecked
			// context.
			int hash = m_AntecedentWetnessConditions.GetHashCode() + m_CurveNumber.GetHashCode() +
					   m_ImperviousAreaPercent.GetHashCode() + m_ManningsCoefficient.GetHashCode() +
					   m_RunoffCoefficient.GetHashCode() + m_UnconnectedImperviousAreaPercent.GetHashCode() +
					   m_kHSG.GetHashCode();
			return hash;
		}

		private double m_AntecedentWetnessConditions;
		private uint m_CurveNumber;
		private double m_ImperviousAreaPercent;
		private eHydrologicalSoilGroups m_kHSG;
		private double m_ManningsCoefficient;
		private double m_RunoffCoefficient;
		private double m_UnconnectedImperviousAreaPercent;
	}
}
