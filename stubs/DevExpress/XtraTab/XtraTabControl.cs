// Stand-in for DevExpress.XtraTab.XtraTabControl: a Windows Forms tab control.
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public partial class XtraTabControl : TabControl
    {
        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set { SelectedTab = value; }
        }
    }
}
