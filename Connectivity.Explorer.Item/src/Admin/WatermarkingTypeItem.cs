/*
 * Wraps one watermark selection value, shows it as its resource string and compares and hashes
 * instances by that value alone, so two wrappers of the same value count as equal.
 */
using System;

namespace Connectivity.Explorer.Item.Admin
{
    internal sealed class WatermarkingTypeItem : IEquatable<WatermarkingTypeItem>
    {
        /// <summary>
        /// Assigned only in the constructor, so the equality and hash results stay the same for the
        /// item's lifetime.
        /// </summary>
        private WatermarkSelectionType m_selectionType;

        public WatermarkingTypeItem(WatermarkSelectionType selectionType)
        {
            m_selectionType = selectionType;
        }

        public WatermarkSelectionType SelectionType
        {
            get { return m_selectionType; }
        }

        public override string ToString()
        {
            switch (m_selectionType)
            {
                case WatermarkSelectionType.eNone:
                    return Resource.DWFWatermarkingNone;

                case WatermarkSelectionType.eLifecycle:
                    return Resource.DWFWatermarkingLifecycle;

                case WatermarkSelectionType.eProperty:
                    return Resource.DWFWatermarkingProperty;

                case WatermarkSelectionType.eCustom:
                    return Resource.DWFWatermarkingCustom;

                // Any value outside the four handled cases shows as an empty string instead of
                // throwing.
                default:
                    return string.Empty;
            }
        }

        public bool Equals(WatermarkingTypeItem other)
        {
            if (other == null)
            {
                return false;
            }

            return other.m_selectionType.Equals(m_selectionType);
        }

        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Checking the exact runtime type makes objects of other types unequal before the cast
            // below could fail.
            if (GetType() != obj.GetType())
            {
                return false;
            }
            return Equals((WatermarkingTypeItem)obj);
        }

        /// <summary>
        /// Hashes the same field that Equals compares, so equal items give equal hash codes, as
        /// hash-based collections require.
        /// </summary>
        public override Int32 GetHashCode()
        {
            return m_selectionType.GetHashCode();
        }
    }
}
