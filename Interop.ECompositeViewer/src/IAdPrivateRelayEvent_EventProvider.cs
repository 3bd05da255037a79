/*
 * Connects .NET handlers to a COM connection point. The constructor stores the source as an
 * IConnectionPointContainer, and Init looks up the connection point lazily when a handler is added
 * and none is held. Each added handler gets its own sink helper, which is advised separately and
 * keeps its own cookie, so there is one COM subscription per handler. Removing a handler unadvises
 * the first helper whose delegate equals it. Removing the last one releases the connection point
 * and drops the list, so a later add starts over. Adding and removing both lock on the provider
 * instance.
 */
namespace Interop.ECompositeViewer
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Collections;
    using System.Threading;

    internal sealed partial class IAdPrivateRelayEvent_EventProvider : IAdPrivateRelayEvent_Event, IDisposable
    {
        private void Init()
        {
            IConnectionPoint connectionPoint1;
            // Identifies the outgoing event interface whose connection point the container is
            // asked for.
            Guid guid1 = new Guid(new byte[] { 90, 0x3f, 0xf9, 0x81, 50, 0xe9, 0xb5, 0x42, 0x99, 0xcf, 110, 0xff, 0x7c, 0x57, 190, 7 });
            this.m_ConnectionPointContainer.FindConnectionPoint(ref guid1, out connectionPoint1);
            this.m_ConnectionPoint = (IConnectionPoint)connectionPoint1;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        public void add__OnPrivateRelayEvent(IAdPrivateRelayEvent__OnPrivateRelayEventEventHandler e)
        {
            Monitor.Enter(this);
            try
            {
                // The connection point is null both before the first add and after the last
                // remove, so Init runs in either case and rebuilds the helper list as well.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IAdPrivateRelayEvent_SinkHelper helper1 = new IAdPrivateRelayEvent_SinkHelper();
                int num1 = 0;
                this.m_ConnectionPoint.Advise( helper1, out num1);
                // The cookie from Advise is kept on the helper because Unadvise needs it to end
                // this particular subscription.
                helper1.m_dwCookie = num1;
                helper1.m__OnPrivateRelayEventDelegate = (IAdPrivateRelayEvent__OnPrivateRelayEventEventHandler)Delegate.Combine(helper1.m__OnPrivateRelayEventDelegate, e);
                this.m_aEventSinkHelpers.Add(helper1);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void remove__OnPrivateRelayEvent(IAdPrivateRelayEvent__OnPrivateRelayEventEventHandler e)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int num1 = this.m_aEventSinkHelpers.Count;
                    int num2 = 0;
                    if (0 < num1)
                    {
                         do
                         {
                             IAdPrivateRelayEvent_SinkHelper helper1 = (IAdPrivateRelayEvent_SinkHelper)this.m_aEventSinkHelpers[num2];
                             if (helper1.m__OnPrivateRelayEventDelegate != null && helper1.m__OnPrivateRelayEventDelegate.Equals(e))
                             {
                                 this.m_aEventSinkHelpers.RemoveAt(num2);
                                 this.m_ConnectionPoint.Unadvise(helper1.m_dwCookie);
                                 // num1 was read before RemoveAt, so 1 means the list is now
                                 // empty: with one helper, num1 is 1 and the connection point is
                                 // released.
                                 if (num1 <= 1)
                                 {
                                      Marshal.ReleaseComObject( this.m_ConnectionPoint);
                                     this.m_ConnectionPoint = null;
                                     this.m_aEventSinkHelpers = null;
                                 }
                                 // Only the first matching helper is removed, so a handler added
                                 // twice needs two removes.
                                 break;
                             }
                             num2 += 1;
                         }
                         while (num2 < num1);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public IAdPrivateRelayEvent_EventProvider(object source)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer)source;
            return;
        }

        public void Dispose()
        {
            this.Finalize();
            GC.SuppressFinalize(this);
            return;
        }
    }
}
