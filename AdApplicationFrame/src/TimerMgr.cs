/*
 * Holds a native tooltip pointer and two WPF dispatcher timers: an initial timer whose interval
 * comes from Module1.aak, and a check timer that ticks every 50 ms. Both are wired to tick
 * handlers but are not started by the constructor. Dispose stops both timers, frees the 16-byte
 * rectangle buffer and nulls the pointer, so a second Dispose passes null to the delete call.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Threading;

internal partial class TimerMgr : IDisposable
{
	public unsafe AdImpToolTip* m_pTip;

	public DispatcherTimer m_pInitialTimer;

	public DispatcherTimer m_pCheckTimer;

	public unsafe tagRECT* m_rcToolRelativeToWnd;

	public object m_content;

	public unsafe TimerMgr(AdImpToolTip* pTip)
	{
		// With a null tip nothing is created, and the null checks in DisableAllTimer let Dispose
		// still run safely.
		if (pTip != null)
		{
			m_pTip = pTip;
			m_pInitialTimer = new DispatcherTimer
			{
				Interval = new TimeSpan(0, 0, 0, 0, (int)Module1.aak)
			};
			m_pInitialTimer.Tick += OnInitialTick;
			m_pCheckTimer = new DispatcherTimer();
			m_pCheckTimer.Interval = new TimeSpan(0, 0, 0, 0, 50);
			m_pCheckTimer.Tick += OnCheckTick;
			GC.KeepAlive(this);
		}
	}

	private unsafe void Cleanup()
	{
		DisableAllTimer();
		Module1.delete(m_rcToolRelativeToWnd, 16ul);
		m_rcToolRelativeToWnd = null;
		GC.KeepAlive(this);
	}

	public virtual void DisableAllTimer()
	{
		if (m_pCheckTimer != null)
		{
			m_pCheckTimer.Stop();
		}
		if (m_pInitialTimer != null)
		{
			m_pInitialTimer.Stop();
		}
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			Cleanup();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
