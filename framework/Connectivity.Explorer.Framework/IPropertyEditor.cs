using DevExpress.XtraEditors;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Framework
{
    /// <summary> Edits property values of explorer objects in a grid cell. </summary>
    public interface IPropertyEditor
    {
        bool IsPropertyEditable(IExplorerObject explorerObject, PropertyDefinition propDef);

        /// <summary> Sets up the cell's editor (its items, limits) before it opens. </summary>
        void InitializePropertyEdit(IExplorerObject explorerObject, PropertyDefinition propDef, BaseEdit editor);

        /// <summary> Whether the edited value may be kept; errorText tells why not. </summary>
        bool ValidatePropertyEdit(IExplorerObject explorerObject, PropertyDefinition propDef, object editValue, ref string errorText);
    }
}
