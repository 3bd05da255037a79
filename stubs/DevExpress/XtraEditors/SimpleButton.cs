// Stand-in for DevExpress.XtraEditors.SimpleButton: a Windows Forms button.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public partial class SimpleButton : Button
    {
    }
}
