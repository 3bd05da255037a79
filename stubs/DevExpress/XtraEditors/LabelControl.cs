// Stand-in for DevExpress.XtraEditors.LabelControl: a Windows Forms label that sizes to its text.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public partial class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
        }
    }
}
