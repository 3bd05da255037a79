// Stand-in for DevExpress's BaseEdit: the common type of the editors that grid cells open,
// here an interface the stand-in's text-based editors and check boxes carry.
namespace DevExpress.XtraEditors
{
    /// <summary>Any cell editor; callers cast it to the editor they set up.</summary>
    public partial interface BaseEdit
    {
    }

    public partial class TextEdit : BaseEdit
    {
    }

    public partial class CheckEdit : BaseEdit
    {
    }
}
