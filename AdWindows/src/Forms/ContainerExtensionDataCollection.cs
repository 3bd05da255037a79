/*
 * Keeps per-container scaling data and creates the form-specific subtype for forms, which lets
 * GetCreateData(Form) cast its result to FormData. Other containers get the base type.
 */
using System.Windows.Forms;

namespace Autodesk.Windows.Forms
{
    internal sealed class ContainerExtensionDataCollection : ComponentExtensionDataCollection<ContainerControl, ContainerExtensionData>
    {
        public FormData GetCreateData(Form form)
        {
            return (FormData)base.GetCreateData(form);
        }

        protected override ContainerExtensionData OnAdding(ContainerControl component)
        {
            if (component is Form)
                return new FormData();

            return new ContainerExtensionData();
        }
    }
}
