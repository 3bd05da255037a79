/*
 * Attaches and detaches a SizeChanged handler on the shared info center toolbar. The mbActive flag
 * makes repeated Add or Remove calls do nothing, and the service pointer is only stored here.
 */
using System.Windows;
using Autodesk.Private.Windows.ToolBars;
using Autodesk.Windows;

public partial class InfoCenterEventHandler
{
	private unsafe IAdApplicationFrameService* mpAppFrameService;

	private bool mbActive;

	public unsafe InfoCenterEventHandler(IAdApplicationFrameService* pAppFrameService)
	{
		mpAppFrameService = pAppFrameService;
		mbActive = false;
	}

	public void AddSizeChangedEvent()
	{
		// A null toolbar leaves mbActive false, so the call can be retried once the toolbar
		// exists.
		if (!mbActive && ComponentManager.InfoCenterToolBar != null)
		{
			ComponentManager.InfoCenterToolBar.SizeChanged += InfoCenter_SizeChanged;
			mbActive = true;
		}
	}

	public void RemoveSizeChangedEvent()
	{
		if (mbActive && ComponentManager.InfoCenterToolBar != null)
		{
			ComponentManager.InfoCenterToolBar.SizeChanged -= InfoCenter_SizeChanged;
			mbActive = false;
		}
	}
}
