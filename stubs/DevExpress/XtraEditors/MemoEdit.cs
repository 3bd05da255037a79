// Stand-in for DevExpress's MemoEdit (DevExpress.XtraEditors): a multi-line text editor.
namespace DevExpress.XtraEditors
{
    public partial class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            Multiline = true;
            ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        }
    }
}
