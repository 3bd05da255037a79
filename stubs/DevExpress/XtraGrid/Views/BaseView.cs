// Stand-in for DevExpress.XtraGrid.Views.Base.BaseView: the view of a GridControl.
using System;

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract partial class BaseView
    {
        public GridControl GridControl { get; private set; }

        internal virtual void Attach(GridControl grid)
        {
            GridControl = grid;
        }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public partial class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }

        public int PrevFocusedRowHandle { get; private set; }

        public int FocusedRowHandle { get; private set; }
    }
}
