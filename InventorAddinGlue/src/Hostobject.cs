/*
 * Exposes to COM and script a host object bound to a native browser wrapper pointer; registering
 * either kind of callback stores it and immediately sends HostObjectLoaded.
 */
using System.Runtime.InteropServices;
using CefSharp;


[ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
public partial class HostObject
{         

    public IJavascriptCallback m_JSCallback = null;
    public unsafe IBrowserWrapper *m_browserWrapper = null;
    public int m_WV2CallbackID = 0;
	public unsafe HostObject(IBrowserWrapper* pWrapper){
		m_browserWrapper = pWrapper;
	}

    public void RegisterHostToUICallback(IJavascriptCallback callback)
    {
        m_JSCallback = callback;
        this.UIToHostInfo("HostObjectLoaded", "");
    }

    /// <summary>
    /// Stores a numeric callback id instead of a JavaScript callback object, then sends the same
    /// HostObjectLoaded notice.
    /// </summary>
    public void RegisterHostToUICallbackID(int callbackID)
    {
        m_WV2CallbackID = callbackID;
        this.UIToHostInfo("HostObjectLoaded", "");
    }

}
class EventReceiver{
	unsafe IWebBrowserActionHandler* m_pWBActionHandler = null;
    public unsafe EventReceiver(IWebBrowserActionHandler* pHandler)
    {
        m_pWBActionHandler = pHandler;
    }
}

class ExtensionHandlerPaths
{
    public static string INV_EXE_EXT_CONFIG = "ExtensionHandlerManager.config";
}
