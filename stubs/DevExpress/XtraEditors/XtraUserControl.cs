// Stand-in for DevExpress.XtraEditors.XtraUserControl: a plain Windows Forms user control.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public partial class XtraUserControl : UserControl
    {
    }
}
