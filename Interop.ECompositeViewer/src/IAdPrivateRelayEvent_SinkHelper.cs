/*
 * Receives event calls from the COM connection point and forwards the event data to the delegate
 * that the provider sets on this helper.
 */
namespace Interop.ECompositeViewer
{
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed partial class IAdPrivateRelayEvent_SinkHelper : IAdPrivateRelayEvent
    {
        public void _OnPrivateRelayEvent(object eventData)
        {
            // Reading the field once means the null check and the call use the same delegate.
            IAdPrivateRelayEvent__OnPrivateRelayEventEventHandler _OnPrivateRelayEvent = this.m__OnPrivateRelayEventDelegate;
            if (_OnPrivateRelayEvent != null)
            {
                _OnPrivateRelayEvent(eventData);
                return;
            }
        }

        internal IAdPrivateRelayEvent_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m__OnPrivateRelayEventDelegate = null;
            return;
        }
    }
}
