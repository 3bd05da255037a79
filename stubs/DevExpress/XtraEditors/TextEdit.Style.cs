// Stand-in for DevExpress.XtraEditors.TextEdit's style settings: held only.
namespace DevExpress.XtraEditors
{
    public partial class TextEdit
    {
        public StyleController StyleController { get; set; }

        public bool EnterMoveNextControl { get; set; }
    }
}
