/*
 * Pauses and resumes painting of a WinForms control by sending WM_SETREDRAW straight to its
 * default window procedure: wParam 0 turns redrawing off and 1 turns it back on. SuspendDraw is
 * meant to be followed by ResumeDraw.
 */
using System;

using System.Windows.Forms;

namespace Connectivity.Explorer.Item
{
    public static class ControlExtensionMethods
    {
        private const int WM_SETREDRAW = 0x000B;

        public static void SuspendDraw(this Control control)
        {
            Message msgSuspendUpdate = Message.Create(control.Handle, ControlExtensionMethods.WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
            NativeWindow window = NativeWindow.FromHandle(control.Handle);
            window.DefWndProc(ref msgSuspendUpdate);
        }

        public static void ResumeDraw(this Control control)
        {
            IntPtr wparam = new IntPtr(1);
            Message msgResumeUpdate = Message.Create(control.Handle, ControlExtensionMethods.WM_SETREDRAW, wparam, IntPtr.Zero);
            NativeWindow window = NativeWindow.FromHandle(control.Handle);
            window.DefWndProc(ref msgResumeUpdate);
            // Turning redraw back on does not repaint what changed in the meantime, so the control
            // is invalidated to force a repaint.
            control.Invalidate();
        }
    }
}
