// Stand-in for DevExpress.XtraEditors.CheckEdit's tool tip: the text and the controller that
// shows it, held only.
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public partial class CheckEdit
    {
        public string ToolTip { get; set; }

        public ToolTipController ToolTipController { get; set; }
    }
}
