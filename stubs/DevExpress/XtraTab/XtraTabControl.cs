// Stand-in for DevExpress.XtraTab.XtraTabControl: a Windows Forms tab control.
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public partial class XtraTabControl : TabControl
    {
        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set
            {
                // Mono's tab control shows a page only when the selected index changes: a page put
                // in at the selected index stays hidden until it is selected anew.
                if (value != null && value == SelectedTab && Visible && !value.Visible)
                    SelectedIndex = -1;
                SelectedTab = value;
            }
        }
    }
}
