// Stand-in for DevExpress.XtraGrid's grid-view event arguments (custom draw, cell style, custom
// sort/group, context menu) and the group-row draw info; plain data holders the view fills in.
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public partial class CustomDrawEventArgs : EventArgs
    {
        public CustomDrawEventArgs(Graphics graphics, Rectangle bounds, AppearanceObject appearance)
        {
            Graphics = graphics;
            Bounds = bounds;
            Appearance = appearance ?? new AppearanceObject();
        }

        public Graphics Graphics { get; private set; }
        public Rectangle Bounds { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public bool Handled { get; set; }
    }

    public partial class RowCellCustomDrawEventArgs : CustomDrawEventArgs
    {
        public RowCellCustomDrawEventArgs(Graphics graphics, Rectangle bounds, AppearanceObject appearance, int rowHandle, GridColumn column, object cellValue)
            : base(graphics, bounds, appearance)
        {
            RowHandle = rowHandle;
            Column = column;
            CellValue = cellValue;
        }

        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object CellValue { get; private set; }
    }

    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    public partial class CustomColumnSortEventArgs : EventArgs
    {
        public CustomColumnSortEventArgs(GridColumn column, object value1, object value2, int listSourceRowIndex1, int listSourceRowIndex2)
        {
            Column = column;
            Value1 = value1;
            Value2 = value2;
            ListSourceRowIndex1 = listSourceRowIndex1;
            ListSourceRowIndex2 = listSourceRowIndex2;
        }

        public GridColumn Column { get; private set; }
        public object Value1 { get; private set; }
        public object Value2 { get; private set; }
        public int ListSourceRowIndex1 { get; private set; }
        public int ListSourceRowIndex2 { get; private set; }
        public int Result { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary>What a group row shows: its value, text and appearance.</summary>
    public partial class GridGroupRowInfo
    {
        public object EditValue { get; set; }
        public string GroupText { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public int RowHandle { get; set; }
    }

    public partial class GridHitInfo
    {
        public int RowHandle { get; set; } = DevExpress.XtraGrid.Views.Grid.GridView.InvalidRowHandle;
        public bool InRow { get { return RowHandle != DevExpress.XtraGrid.Views.Grid.GridView.InvalidRowHandle; } }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Column = column;
            Appearance = appearance;
        }

        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public AppearanceObject Appearance { get; private set; }
    }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    public partial class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo)
        {
            HitInfo = hitInfo;
        }

        public DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo HitInfo { get; private set; }
        public DevExpress.XtraGrid.Menu.GridViewMenu Menu { get; set; }
        public bool Allow { get; set; } = true;
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
}

namespace DevExpress.Utils.Menu
{
    public partial class DXMenuItem
    {
        public DXMenuItem(string caption, EventHandler click)
        {
            Caption = caption;
            Click = click;
        }

        public string Caption { get; set; }
        public EventHandler Click { get; private set; }
    }

    public partial class DXMenuItemCollection : List<DXMenuItem>
    {
    }
}

namespace DevExpress.XtraGrid.Menu
{
    /// <summary>A context menu of a grid view: its items run their click handler when chosen.</summary>
    public partial class GridViewMenu
    {
        public GridViewMenu(DevExpress.XtraGrid.Views.Grid.GridView view)
        {
            View = view;
        }

        public DevExpress.XtraGrid.Views.Grid.GridView View { get; private set; }
        public DevExpress.Utils.Menu.DXMenuItemCollection Items { get; } = new DevExpress.Utils.Menu.DXMenuItemCollection();
    }
}
