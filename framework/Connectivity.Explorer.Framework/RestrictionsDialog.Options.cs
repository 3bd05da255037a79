namespace Connectivity.Explorer.Framework
{
    public partial class RestrictionsDialog
    {
        /// <summary> Whether the user may override the restrictions (the dialog's buttons decide here). </summary>
        public bool HasOverride { get; set; }

        /// <summary> Whether a label is shown above the list of restrictions. </summary>
        public bool ShowRestrictionTableLabel { get; set; }

        /// <summary> Replaces the list's column headers (name, reason). </summary>
        public void SetColumnHeadersExplicit(string nameHeader, string reasonHeader)
        {
            m_items.Columns[0].Text = nameHeader;
            m_items.Columns[1].Text = reasonHeader;
        }
    }
}
