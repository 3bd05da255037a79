using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Foundation.Admin.Utils
{
    /// <summary> A property definition as a row of an administration grid; two rows are the same when their definitions have the same id. </summary>
    public class PropertyDefinitionExplorerObject : IExplorerObject
    {
        public PropertyDefinitionExplorerObject(PropertyDefinition definition)
        {
            Definition = definition;
        }

        public PropertyDefinition Definition { get; private set; }

        public string Name
        {
            get { return Definition.DisplayName; }
        }

        public object ContainedObject
        {
            get { return Definition; }
        }

        public void RefreshState()
        {
        }

        public override bool Equals(object obj)
        {
            PropertyDefinitionExplorerObject other = obj as PropertyDefinitionExplorerObject;
            return other != null && other.Definition.Id == Definition.Id;
        }

        public override int GetHashCode()
        {
            return Definition.Id.GetHashCode();
        }
    }
}
