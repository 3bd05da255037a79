// Stand-in for DevExpress's PictureEdit: a picture box whose Properties hold the repository
// settings (read-only, focus, size mode).
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public partial class PictureEdit : PictureBox
    {
        public RepositoryItemPictureEdit Properties { get; } = new RepositoryItemPictureEdit();
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemPictureEdit
    {
        public bool AllowFocused { get; set; } = true;
    }
}
