// Stand-in for DevExpress.XtraEditors' editor border style: the editors carry DevExpress's
// BorderStyles rather than the text box's own border style.
namespace DevExpress.XtraEditors
{
    public partial class TextEdit
    {
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
    }
}
