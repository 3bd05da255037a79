using System;
using DevExpress.XtraEditors;

namespace Connectivity.Explorer.Framework
{
    public static partial class FrameworkUtils
    {
        /// <summary> The index of the combo box's first item whose text is the text (case ignored); -1 when none is. </summary>
        public static int FindStringIndex(ComboBoxEdit comboBox, string text)
        {
            for (int i = 0; i < comboBox.Properties.Items.Count; i++)
            {
                if (string.Equals(Convert.ToString(comboBox.Properties.Items[i]), text, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }
}
