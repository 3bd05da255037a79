// Stand-in for DevExpress.XtraTab.TabPageEventArgs / TabPageEventHandler and the tab control's Selected event.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public delegate void TabPageEventHandler(object sender, TabPageEventArgs e);

    public class TabPageEventArgs : EventArgs
    {
        public TabPageEventArgs(XtraTabPage page)
        {
            Page = page;
        }

        public XtraTabPage Page { get; private set; }
    }

    public partial class XtraTabControl
    {
        /// <summary> Raised when a tab page is selected. </summary>
        public new event TabPageEventHandler Selected;

        protected override void OnSelected(TabControlEventArgs e)
        {
            base.OnSelected(e);
            Selected?.Invoke(this, new TabPageEventArgs(e.TabPage as XtraTabPage));
        }
    }
}
