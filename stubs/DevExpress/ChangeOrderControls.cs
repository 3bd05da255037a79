// Stand-in for the DevExpress options, events and members the change-order plug-in's (092) screens set:
// grid view options, sorting and focus events, check-edit values, date-edit error text, memo mask box,
// button width in layouts, bar offset. Options are kept; the events are declared and never raised.
using System;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridOptionsView
    {
        public bool ShowGroupedColumns { get; set; }
    }

    public partial class GridOptionsCustomization
    {
        public bool AllowRowSizing { get; set; }
    }

    public class GridOptionsFilter
    {
        public bool AllowFilterEditor { get; set; } = true;
    }

    public partial class GridView
    {
        public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();

        public event EventHandler GotFocus;
        public event EventHandler StartSorting;
        public event EventHandler EndSorting;

        /// <summary> The data source of the view's grid control. </summary>
        public object DataSource
        {
            get { return GridControl == null ? null : GridControl.DataSource; }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public partial class RowCellCustomDrawEventArgs
    {
        public string DisplayText { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemCheckEdit
    {
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public object Tag { get; set; }
    }

    public partial class RepositoryItemDateEdit
    {
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
    }
}

namespace DevExpress.XtraEditors
{
    public partial class DateEdit
    {
        public string ErrorText { get; set; } = "";

        public event DevExpress.XtraEditors.Controls.ChangingEventHandler EditValueChanging;
    }

    public partial class MemoEdit
    {
        /// <summary> The box the text is typed in: the edit itself. </summary>
        public System.Windows.Forms.Control MaskBox
        {
            get { return this; }
        }
    }

    public partial class SimpleButton
    {
        public bool AutoWidthInLayoutControl { get; set; }
    }
}

namespace DevExpress.XtraBars
{
    public partial class Bar
    {
        public int Offset { get; set; }
    }
}
