/*
 * Connects .NET handlers for the Modified event to a COM connection point on a container that is
 * held only by a weak reference. Adding a handler finds the connection point on first use,
 * registers a new sink helper that carries the delegate, and stores the cookie the registration
 * returns. Removing a handler finds the first helper whose delegate equals it and unregisters it
 * by that cookie. Removing the last helper releases the connection point, so the next add starts
 * over. Both paths lock on the instance, which guards the shared helper list and connection point.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

namespace ACADPrev64
{
  internal sealed partial class IAcadObjectEvents_EventProvider : IAcadObjectEvents_Event, IDisposable
  {

    /// <summary>
    /// A weak reference, so the provider does not keep the container alive.
    /// </summary>
    private WeakReference m_wkConnectionPointContainer;
    private ArrayList m_aEventSinkHelpers;
    private IConnectionPoint m_ConnectionPoint;
    /// <summary>
    /// Looks up the connection point for the interface ID built below and creates an empty helper
    /// list; it runs only while m_ConnectionPoint is null.
    /// </summary>
    private void Init()
    {
      IConnectionPoint tmpConnectionPoint = null;
      Guid tmpIID = new
      Guid(new byte[] {
        0x6c, 0x14, 0xdf, 0xa0, 0x67, 0x6a, 0x97, 0x44,
        0xb5, 0x46, 0x85, 0xaf, 0x42, 0xb6, 0x2, 0x44
      });

      IConnectionPointContainer
      tmpConnectionPointContainer =
      (IConnectionPointContainer)m_wkConnectionPointContainer.Target;
      tmpConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
      m_ConnectionPoint = (IConnectionPoint)tmpConnectionPoint;
      m_aEventSinkHelpers = new ArrayList();
    }
    public void add_Modified(IAcadObjectEvents_ModifiedEventHandler
    RetVal)
    {
      bool lockTaken = false;
      try
      {
        Monitor.Enter(this, ref lockTaken);
        if (m_ConnectionPoint == null)
        {
          Init();
        }
        IAcadObjectEvents_SinkHelper tmpSinkHelper = new
        IAcadObjectEvents_SinkHelper();
        int cookie = 0;
        // The cookie identifies this subscription and is stored on the helper so remove_Modified
        // can pass it to Unadvise.
        m_ConnectionPoint.Advise(tmpSinkHelper, out cookie);
        tmpSinkHelper.m_dwCookie = cookie;
        tmpSinkHelper.m_ModifiedDelegate = RetVal;
        m_aEventSinkHelpers.Add(tmpSinkHelper);
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(this);
        }
      }
    }
    public void remove_Modified(IAcadObjectEvents_ModifiedEventHandler
    RetVal)
    {
      bool lockTaken = false;
      try
      {
        Monitor.Enter(this, ref lockTaken);
        if (m_aEventSinkHelpers != null)
        {
          int helperCount = m_aEventSinkHelpers.Count;
          for (int i = 0; i < helperCount; i++)
          {
            IAcadObjectEvents_SinkHelper helper =
            (IAcadObjectEvents_SinkHelper)m_aEventSinkHelpers[i];
            // Only the first matching helper is removed, so a delegate that was added twice needs
            // two removals.
            if (helper.m_ModifiedDelegate != null &&
            helper.m_ModifiedDelegate.Equals(RetVal))
            {
              m_aEventSinkHelpers.RemoveAt(i);
              m_ConnectionPoint.Unadvise(helper.m_dwCookie);
              // helperCount was read before RemoveAt, so a value of 1 means the list is now empty;
              // nulling both fields makes the next add_Modified call Init again.
              if (helperCount == 1)
              {
                Marshal.ReleaseComObject(m_ConnectionPoint);
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
              }
              break;
            }
          }
        }
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(this);
        }
      }
    }
    public IAcadObjectEvents_EventProvider(object container)
    {
      // The cast throws if container does not implement IConnectionPointContainer.
      m_wkConnectionPointContainer = new
      WeakReference((IConnectionPointContainer)container, false);
    }
    public void Dispose()
    {

      Release();
      GC.SuppressFinalize(this);
    }
  }
}
