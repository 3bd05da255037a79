using System;

namespace DataManagement.Common.Messaging.Viewer
{
    /// <summary>
    /// A window handle as a Windows Forms owner, so a Windows Forms dialog is modal to a WPF window.
    /// </summary>
    internal class OldWindow : System.Windows.Forms.IWin32Window
    {
        public OldWindow(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; private set; }
    }
}
