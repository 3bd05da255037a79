// Stand-in for DevExpress.XtraTab.XtraTabPage: a Windows Forms tab page.
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public partial class XtraTabPage : TabPage
    {
        public XtraTabPage()
        {
        }

        public XtraTabPage(string text) : base(text)
        {
        }
    }
}
