// The object-event sink interface and the sink helper that IAcadObjectEvents_EventProvider
// advises on the host's connection point, and the provider's release of its sinks (what Dispose
// and the finalizer do), written from the provider's calls.
using System;
using System.Runtime.InteropServices;

namespace ACADPrev64
{
    public interface IAcadObjectEvents
    {
        void Modified();
    }

    [ClassInterface(ClassInterfaceType.None)]
    public sealed class IAcadObjectEvents_SinkHelper : IAcadObjectEvents
    {
        public IAcadObjectEvents_ModifiedEventHandler m_ModifiedDelegate;

        public int m_dwCookie;

        internal IAcadObjectEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_ModifiedDelegate = null;
        }

        public void Modified()
        {
            if (m_ModifiedDelegate != null)
            {
                m_ModifiedDelegate();
            }
        }
    }

    internal sealed partial class IAcadObjectEvents_EventProvider
    {
        ~IAcadObjectEvents_EventProvider()
        {
            Release();
        }

        /// <summary> Unadvises every sink still connected and lets go of the connection point. </summary>
        private void Release()
        {
            if (m_ConnectionPoint != null && m_aEventSinkHelpers != null)
            {
                foreach (IAcadObjectEvents_SinkHelper helper in m_aEventSinkHelpers)
                    m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                Marshal.ReleaseComObject(m_ConnectionPoint);
            }
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
        }
    }
}
