using System;

namespace JALVIREX.PresentationFramework.Utils
{
    /// <summary>A window handle as a Windows Forms owner (for Forms dialogs over WPF windows).</summary>
    public class OldWindow : System.Windows.Forms.IWin32Window
    {
        public OldWindow(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; private set; }
    }
}
