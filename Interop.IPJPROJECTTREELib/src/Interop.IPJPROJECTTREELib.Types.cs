// The project-tree control's event interfaces, their delegates and the file interfaces they carry,
// as the event sink helpers beside this file call them (no other member of the type library is
// used, so none is declared). The type library's interface ids are not known here, so the
// interfaces are plain managed ones.
using System.Runtime.InteropServices;

namespace IPJPROJECTTREELib
{
    public interface IpjFile
    {
    }

    public interface IpjFileRecord
    {
    }

    public interface _IIpjProjectTreeCtrlEvents
    {
        [DispId(1)] void OnOpenIncludedProject(ref bool cancel);
        [DispId(2)] void OnIncludedProjectOpened();
        [DispId(-605)] void MouseDown(int button, bool shift, int x, int y);
        [DispId(-601)] void DoubleClick();
        [DispId(-600)] void Click();
    }

    public interface _IIpjFileEvents
    {
        [DispId(1)] void OnFileChanged(int changeType, IpjFileRecord record);
        [DispId(2)] void OnFileUnchanged();
    }

    public interface _IIpjFileListEvents
    {
        [DispId(1)] void OnFileAdded(IpjFile file);
        [DispId(2)] void OnFileRemoved(IpjFile file);
        [DispId(3)] void OnCurrentInventorFileChanged(IpjFile previousFile, IpjFile currentFile);
    }

    public delegate void _IIpjProjectTreeCtrlEvents_OnOpenIncludedProjectEventHandler(ref bool cancel);
    public delegate void _IIpjProjectTreeCtrlEvents_OnIncludedProjectOpenedEventHandler();
    public delegate void _IIpjProjectTreeCtrlEvents_MouseDownEventHandler(int button, bool shift, int x, int y);
    public delegate void _IIpjProjectTreeCtrlEvents_DoubleClickEventHandler();
    public delegate void _IIpjProjectTreeCtrlEvents_ClickEventHandler();
    public delegate void _IIpjFileEvents_OnFileChangedEventHandler(int changeType, IpjFileRecord record);
    public delegate void _IIpjFileEvents_OnFileUnchangedEventHandler();
    public delegate void _IIpjFileListEvents_OnFileAddedEventHandler(IpjFile file);
    public delegate void _IIpjFileListEvents_OnFileRemovedEventHandler(IpjFile file);
    public delegate void _IIpjFileListEvents_OnCurrentInventorFileChangedEventHandler(IpjFile previousFile, IpjFile currentFile);
}
