using System.Drawing;
using System.Linq;
using Connectivity.Request.Foundation.Currency;
using DevExpress.XtraGrid.Views.Grid;

namespace Connectivity.Explorer.Framework
{
    public partial class GridDriver
    {
        /// <summary> The handler of the grid's hot cells (cells that act as links). </summary>
        public IHotCellHandler HotCellHandler { get; set; }

        /// <summary> Makes the commands act on the row (a right-clicked or dragged-over row) instead of the focused one; int.MinValue for none. </summary>
        public void SetOverrideSelection(int rowHandle)
        {
            OverrideFocusRowHandle = rowHandle;
        }

        public void ResetOverrideSelection()
        {
            OverrideFocusRowHandle = int.MinValue;
        }

        /// <summary> Selects the rows of the objects (the first one focused); the callback hears whether all are shown. </summary>
        public void SetSelection(System.Collections.IList objects, SetSelectionCallback callback)
        {
            bool allShown = true;
            bool first = true;
            if (View != null)
                View.ClearSelection();
            foreach (object obj in objects)
            {
                int rowHandle = FindRowHandle(obj as IExplorerObject);
                if (rowHandle == GridView.InvalidRowHandle)
                {
                    allShown = false;
                    continue;
                }
                if (first)
                    View.FocusedRowHandle = rowHandle;
                View.SelectRow(rowHandle);
                first = false;
            }
            if (callback != null)
                callback(allShown);
        }

        /// <summary> The object of the row at the point (grid client coordinates), and its row handle; null off the rows. </summary>
        public IExplorerObject GetObjectAtPoint(Point point, out int rowHandle)
        {
            rowHandle = GridView.InvalidRowHandle;
            if (View == null)
                return null;
            rowHandle = View.CalcHitInfo(point).RowHandle;
            return rowHandle == GridView.InvalidRowHandle ? null : GetRowExplorerObject(rowHandle);
        }

        /// <summary> Whether the grid shows an object of the same server entity (another version of it, by master id). </summary>
        public bool ContainsObjectWithSameMasterId(IExplorerObject obj)
        {
            IEntity entity = EntityOf(obj);
            if (entity == null)
                return ContainsObject(obj);
            return GetObjects().OfType<IExplorerObject>().Select(EntityOf)
                .Any(e => e != null && e.EntityMasterId == entity.EntityMasterId && e.EntityClassId == entity.EntityClassId);
        }

        private static IEntity EntityOf(IExplorerObject obj)
        {
            return obj as IEntity ?? (obj == null ? null : obj.ContainedObject as IEntity);
        }
    }
}
