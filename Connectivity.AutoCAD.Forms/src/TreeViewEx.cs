/*
 * Extends the tree view so that, on OS version 6.0, it drops connecting lines, replaces the
 * standard horizontal scrollbar with automatic horizontal scrolling, fades expand buttons and uses
 * the explorer theme. Plain style bits go in through CreateParams at window creation, and extended
 * styles are sent once the handle exists. Left clicks on a node's state image are discarded when
 * that node's model is disabled.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Connectivity.AutoCAD.Forms
{
    public class TreeViewEx : TreeView
    {
        public const int WM_LBUTTONDOWN = 0x0201;
        public const int WM_LBUTTONDBLCLK = 0x0203;
        public const int TVS_NOHSCROLL = 0x8000;
        public const int TV_FIRST = 0x1100;
        /// <summary>
        /// Tree-view messages are offsets from TV_FIRST: 0x1100 + 44 = 0x112C sets extended styles,
        /// and 0x1100 + 45 = 0x112D reads them.
        /// </summary>
        public const int TVM_SETEXTENDEDSTYLE = (TV_FIRST + 44);
        public const int TVM_GETEXTENDEDSTYLE = (TV_FIRST + 45);
        public const int TVS_EX_AUTOHSCROLL = 0x0020;
        public const int TVS_EX_FADEINOUTEXPANDOS = 0x0040;
        public const int GWL_STYLE = (-16);
        public const int TVS_LINESATROOT = 0x0004;
        public const int TVS_HASLINES = 0x0002;

        /// <summary>
        /// override createparams property to use vista theming
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams parms = base.CreateParams;
                if (MFCThemeAPIs.IsRunningOnVista())
                {
                    parms.Style |= TVS_NOHSCROLL;
                    //remove has lines
                    parms.Style &= ~TVS_HASLINES;
                }
                return parms;
            }
        }

        /// <summary>
        /// on handle create to set vista theme
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Check for vista presence
            if (MFCThemeAPIs.IsRunningOnVista())
            {
                // Reads the current extended style first and ORs in the new bits, so flags already
                // set are kept.
                int style = MFCThemeAPIs.SendMessage(Handle, TVM_GETEXTENDEDSTYLE, 0, 0);
                style |= TVS_EX_AUTOHSCROLL | TVS_EX_FADEINOUTEXPANDOS;
                MFCThemeAPIs.SendMessage(Handle, TVM_SETEXTENDEDSTYLE, 0, style);
                MFCThemeAPIs.SetWindowTheme(this.Handle, "explorer", null);
            }
        }

        /// <summary>
        /// override wnd proc to detect mouse downs on disabled nodes
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_LBUTTONDOWN || m.Msg == WM_LBUTTONDBLCLK)
            {
                // LParam packs the client x coordinate in its low word and y in its high word, and
                // the Point(int) constructor splits it the same way.
                Point pos = new Point((int)m.LParam);
                TreeViewHitTestInfo info = HitTest(pos);
                if ((info.Location & TreeViewHitTestLocations.StateImage) != 0)
                {
                    //check that the node is not disabled
                    if(!((IModel)info.Node.Tag).Enabled)
                        return;
                }
            }
            base.WndProc(ref m);
        }
    }
}
