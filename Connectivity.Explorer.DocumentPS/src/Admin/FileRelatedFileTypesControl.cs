/*
 * Shows five export file types as a checked list and converts between their check states and a
 * bit-flag integer. FillListBox checks items from the inherited InitialFlags, adding one entry per
 * enum member in declaration order, so each list index equals its enum value; the Flags getter
 * reads those indices back into bits.
 */
namespace Connectivity.Explorer.DocumentPS.Admin
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    using DevExpress.XtraEditors;

    public class FileRelatedFileTypesControl : RelatedFileTypesControl
    {
        /// <summary>
        /// Each index maps to a fixed bit, in an order that differs from the bit order: 0 DWF→4, 1
        /// DXF→16, 2 Flat Pattern DXF→32, 3 PDF→8, 4 STP→64.
        /// </summary>
        public override int Flags
        {
            get
            {
                int flags = 0;
                if (m_checkedListBox.GetItemChecked(0))
                {
                    flags |= 4;
                }
                if (m_checkedListBox.GetItemChecked(1))
                {
                    flags |= 16;
                }
                if (m_checkedListBox.GetItemChecked(2))
                {
                    flags |= 32;
                }
                if (m_checkedListBox.GetItemChecked(3))
                {
                    flags |= 8;
                }
                if (m_checkedListBox.GetItemChecked(4))
                {
                    flags |= 64;
                }

                return flags;
            }
        }

        /// <summary>
        /// Declaration order sets both list positions and labels, so reordering members changes
        /// which bit each checkbox sets.
        /// </summary>
        private enum ItemsToAdd
        {
            [Description("DWF")]
            DWF,

            [Description("DXF")]
            DXF,

            [Description("Flat Pattern DXF")]
            FlatPatternDXF,

            [Description("PDF")]
            PDF,

            [Description("STP")]
            STP
        }

        protected override void FillListBox()
        {
            // For example, InitialFlags 12 (4|8) yields values 0 and 3, so DWF and PDF start
            // checked, and Flags returns 12 if nothing changes; other bits are dropped.
            HashSet<int> initial = new HashSet<int>();
            if ((4 & InitialFlags) != 0) initial.Add((int)ItemsToAdd.DWF);
            if ((16 & InitialFlags) != 0) initial.Add((int)ItemsToAdd.DXF);
            if ((32 & InitialFlags) != 0) initial.Add((int)ItemsToAdd.FlatPatternDXF);
            if ((8 & InitialFlags) != 0) initial.Add((int)ItemsToAdd.PDF);
            if ((64 & InitialFlags) != 0) initial.Add((int)ItemsToAdd.STP);

            foreach (int itemToAdd in Enum.GetValues(typeof(ItemsToAdd)))
            {
                m_checkedListBox.Items.Add(GetDescription(itemToAdd), initial.Contains(itemToAdd));
            }
        }

        /// <summary>
        /// Returns null if the value is not a defined member or has no Description attribute.
        /// </summary>
        private string GetDescription(int enumValue)
        {
            var type = typeof(ItemsToAdd);
            var name = Enum.GetName(type, enumValue);
            if (name == null) return null;

            var field = type.GetField(name);
            if (field == null) return null;

            var attr = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;

            return attr?.Description;
        }
    }
}
