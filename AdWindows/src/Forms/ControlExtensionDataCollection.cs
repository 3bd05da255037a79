/*
 * A child-control data collection preset to use the shared container collection as its parent.
 * Control data and ContainerExtensions therefore work on the same container records.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Autodesk.Windows.Forms
{
    internal class ControlExtensionDataCollection<TControl, TData> : ChildComponentExtensionDataCollection<TControl, TData, ContainerControl, ContainerExtensionData>
        where TControl : Component
        where TData : ChildComponentExtensionData<TControl, ContainerExtensionData>, new()
    {
        public ControlExtensionDataCollection() : base(ContainerExtensions.Collection)
        {

        }
    }
}
