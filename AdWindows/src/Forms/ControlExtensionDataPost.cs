/*
 * Base for control data that reacts after its container scales. Attaching subscribes the abstract
 * handler to the parent's post-scale event, and detaching unsubscribes it in the reverse order of
 * Attach.
 */
using System.ComponentModel;

namespace Autodesk.Windows.Forms
{
    internal abstract class ControlExtensionDataPost<TControl> : ChildComponentExtensionData<TControl, ContainerExtensionData>
        where TControl : Component
    {
        protected internal override void Attach(TControl component)
        {
            base.Attach(component);

            ParentData.PostContainerScale += OnParentPostContainerScale;
        }

        protected internal override void Detach(TControl component)
        {
            ParentData.PostContainerScale -= OnParentPostContainerScale;

            base.Detach(component);
        }

        protected abstract void OnParentPostContainerScale(object sender, ContainerScaleEventArgs e);
    }
}
