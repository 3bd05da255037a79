using System;
using System.Windows.Forms;

namespace Connectivity.Explorer.Document
{
    /// <summary> A tab page control that a tabbed view made from its registered pages. </summary>
    public class TabPageControlCreatedEventAgrs : EventArgs
    {
        public TabPageControlCreatedEventAgrs(Control tabPageControl)
        {
            TabPageControl = tabPageControl;
        }

        public Control TabPageControl { get; private set; }
    }
}
