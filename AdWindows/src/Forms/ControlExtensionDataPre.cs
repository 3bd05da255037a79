/*
 * Base for control data that reacts before its container scales. Attaching subscribes the abstract
 * handler to the parent's pre-scale event, and detaching unsubscribes it in the reverse order of
 * Attach.
 */
using System.ComponentModel;

namespace Autodesk.Windows.Forms
{
    internal abstract class ControlExtensionDataPre<TControl> : ChildComponentExtensionData<TControl, ContainerExtensionData>
        where TControl : Component
    {
        protected internal override void Attach(TControl component)
        {
            base.Attach(component);

            ParentData.PreContainerScale += OnParentPreContainerScale;
        }

        protected internal override void Detach(TControl component)
        {
            ParentData.PreContainerScale -= OnParentPreContainerScale;

            base.Detach(component);
        }

        protected abstract void OnParentPreContainerScale(object sender, ContainerScaleEventArgs e);
    }
}
