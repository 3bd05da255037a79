/*
 * Shows six component and document categories as a checked list, labelled from Resource strings,
 * and converts between their check states and a bit-flag integer. FillListBox checks items from
 * the inherited InitialFlags, and the Flags getter turns the checked indices back into bits using
 * the same mapping in reverse.
 */
namespace Connectivity.Explorer.DocumentPS.Admin
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using DevExpress.XtraEditors;

    public class ItemRelatedFileTypesControl : RelatedFileTypesControl
    {
        /// <summary>
        /// Index-to-bit mapping is 0→2, 1→8, 2→32, 3→4, 4→16, 5→64; it must stay in step with
        /// FillListBox and the order of itemsToAdd.
        /// </summary>
        public override int Flags
        {
            get
            {
                int flags = 0;

                if (m_checkedListBox.CheckedIndices.Contains(0))
                {
                    flags |= 2;
                }
                if (m_checkedListBox.CheckedIndices.Contains(1))
                {
                    flags |= 8;
                }
                if (m_checkedListBox.CheckedIndices.Contains(2))
                {
                    flags |= 32;
                }
                if (m_checkedListBox.CheckedIndices.Contains(3))
                {
                    flags |= 4;
                }
                if (m_checkedListBox.CheckedIndices.Contains(4))
                {
                    flags |= 16;
                }
                if (m_checkedListBox.CheckedIndices.Contains(5))
                {
                    flags |= 64;
                }
                    
                return flags;
            }
        }

        protected override void FillListBox()
        {
            // For example, InitialFlags 34 (2|32) checks indices 0 and 2, the primary and standard
            // components; bits outside the six are ignored.
            HashSet<int> initial = new HashSet<int>();
            if ((2 & InitialFlags) != 0) initial.Add(0);
            if ((8 & InitialFlags) != 0) initial.Add(1);
            if ((32 & InitialFlags) != 0) initial.Add(2);
            if ((4 & InitialFlags) != 0) initial.Add(3);
            if ((16 & InitialFlags) != 0) initial.Add(4);
            if ((64 & InitialFlags) != 0) initial.Add(5);

            // Array position becomes the list index, which both mappings depend on.
            string[] itemsToAdd =
            {
                Resource.ItemFileActionPrimaryComponents,
                Resource.ItemFileActionSecondaryComponents,
                Resource.ItemFileActionStandardComponents,
                Resource.ItemFileActionPrimarySubcomponents,
                Resource.ItemFileActionSecondarySubcomponents,
                Resource.ItemFileActionDesignDocuments
            };
            // The index i serves both as the label position and as the key looked up in the
            // initial set.
            for (int i = 0; i < itemsToAdd.Count(); i++)
            {
                m_checkedListBox.Items.Add(itemsToAdd[i], initial.Contains(i));
            }
        }


    }
}
