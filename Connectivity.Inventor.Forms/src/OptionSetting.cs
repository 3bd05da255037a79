/*
 * A read-only contract for a display name and an id, plus five dialog kinds numbered from zero,
 * with CheckInDlg as 0.
 */
namespace Connectivity.Inventor.Forms.Presentation
{
    public interface IProperty
    {
        string DisplayName { get; }
        string Id { get; }
    }
}

namespace Connectivity.Inventor.Forms
{
    public enum OptionSettingDlgType
    {
        CheckInDlg = 0,
        CheckInDlgOnFileClose,
        CheckOutDlg,
        CheckOutDlgOnFileOpen,
        UndoCheckOutDlg
    }
}
