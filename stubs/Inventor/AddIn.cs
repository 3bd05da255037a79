// Stand-in for the host's COM API interop: the add-in contract (server and site), the add-ins the
// host knows, and the application's events, options and version that add-ins read.
using System.Runtime.InteropServices;

namespace Inventor
{
    /// <summary>Handed through native code (the add-ins' script bridge), so it carries its COM identity.</summary>
    [Guid("9636c9ca-ddd8-4762-9a56-bdc07e516b6d"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public partial interface _Document
    {
    }

    [Guid("6e2d64d9-dbfb-4fd5-9ea7-cee5930ce1dc"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public partial interface NameValueMap
    {
    }

    public partial interface ApplicationAddInServer
    {
        void Activate(ApplicationAddInSite AddInSiteObject, bool FirstTime);
        void Deactivate();
        void ExecuteCommand(int CommandID);
        object Automation { get; }
    }

    public partial interface ApplicationAddInSite
    {
        Application Application { get; }
    }

    public partial interface ApplicationAddIn
    {
        bool Activated { get; }
        void Activate();
        void Deactivate();
    }

    public partial interface ApplicationAddIns
    {
        /// <summary>The add-in with the given class id ("{...}"), else null.</summary>
        ApplicationAddIn get_ItemById(string ClientId);
    }

    public partial interface Application
    {
        _Document ActiveDocument { get; }
        ApplicationAddIns ApplicationAddIns { get; }
        ApplicationEvents ApplicationEvents { get; }
        UserInterfaceManager UserInterfaceManager { get; }
        CommandManager CommandManager { get; }
        ChangeManager ChangeManager { get; }
        TransientObjects TransientObjects { get; }
        ThemeManager ThemeManager { get; }
        SoftwareVersion SoftwareVersion { get; }
        GeneralOptions GeneralOptions { get; }
        ContentCenterOptions ContentCenterOptions { get; }
        int MainFrameHWND { get; }
    }

    public enum EventTimingEnum
    {
        kBefore = 18433,
        kAfter = 18434,
        kAbort = 18435,
    }

    public enum HandlingCodeEnum
    {
        kEventNotHandled = 10497,
        kEventHandled = 10498,
        kEventCanceled = 10499,
    }

    public enum EnvironmentStateEnum
    {
        kActivateEnvironmentState = 25601,
        kTerminateEnvironmentState = 25602,
    }

    public enum ProductEditionEnum
    {
        /// <summary>
        /// The only edition this stub declares; the real enumeration also names the host's other
        /// editions, so here a check on ProductEdition can only ever see this one value.
        /// </summary>
        kInventorProfessional = 76545,
    }

    public enum ContentCenterAccessOptionEnum
    {
        kOpenAccessContentCenterOption = 110081,
        kDesktopContentCenterOption = 110082,
        kNoContentCenterOption = 110083,
    }

    public partial interface ObjectsEnumerator : System.Collections.IEnumerable
    {
    }

    public partial interface ObjectCollection : System.Collections.IEnumerable
    {
        void Add(object Object);
    }

    public partial interface TransientObjects
    {
        ObjectCollection CreateObjectCollection(object Collection = null);
    }

    public delegate void ApplicationEventsSink_OnReadyEventHandler(EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    public delegate void ApplicationEventsSink_OnApplicationOptionChangeEventHandler(EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);

    public partial interface ApplicationEvents
    {
        /// <summary>
        /// Only these two application events are declared here; the real ApplicationEvents
        /// interface carries many more (document open, save, close and others), so a handler for
        /// any other event finds nothing to attach to in this stub.
        /// </summary>
        event ApplicationEventsSink_OnReadyEventHandler OnReady;
        event ApplicationEventsSink_OnApplicationOptionChangeEventHandler OnApplicationOptionChange;
    }

    public partial interface Theme
    {
        string Name { get; }
    }

    public partial interface ThemeManager
    {
        Theme ActiveTheme { get; }
    }

    public partial interface SoftwareVersion
    {
        ProductEditionEnum ProductEdition { get; }
    }

    public partial interface GeneralOptions
    {
        string TextAppearance { get; }
        double TextSize { get; }
    }

    public partial interface ContentCenterOptions
    {
        void GetAccessOption(out ContentCenterAccessOptionEnum AccessOption, out string ConfigFileName);
    }
}
