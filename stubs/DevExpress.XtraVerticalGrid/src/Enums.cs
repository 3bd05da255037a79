// Stand-in for the option enums of the DevExpress vertical grid (DevExpress.XtraVerticalGrid).
namespace DevExpress.XtraVerticalGrid
{
    public enum FindPanelVisibility
    {
        Default,
        Always,
        Never
    }

    public enum MultiSelectMode
    {
        RowSelect,
        CellSelect,
        RecordSelect
    }
}
