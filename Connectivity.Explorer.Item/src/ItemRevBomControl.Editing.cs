using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using DevExpress.XtraEditors;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// What the BOM view offers the commands and the cell editors: the settings of the view shown
    /// (list or tree), pasting, and which cells can be edited. Rows can be edited only in an
    /// editable iteration opened for edit or new, and not while comparing.
    /// </summary>
    public partial class ItemRevBomControl
    {
        public ICustomizer Customizer
        {
            get { return m_activeView is ListBomView ? m_itemsGridOptions?.Customizer : m_itemsTreeListOptions?.Customizer; }
        }

        private bool CanEditRows
        {
            get { return !CompareMode && m_isEditableVersion && m_mode.IsEditOrNewMode(); }
        }

        public bool IsEnabled(CommandProviderSet.ProviderType pt)
        {
            return pt == CommandProviderSet.ProviderType.Paste && CanEditRows;
        }

        public bool IsPropertyEditable(IExplorerObject explorerObject, PropertyDefinition propDef)
        {
            return CanEditRows && explorerObject is ItemUIObject;
        }

        public void InitializePropertyEdit(IExplorerObject explorerObject, PropertyDefinition propDef, BaseEdit editor)
        {
        }

        public bool ValidatePropertyEdit(IExplorerObject explorerObject, PropertyDefinition propDef, object editValue, ref string errorText)
        {
            return true;
        }
    }
}
