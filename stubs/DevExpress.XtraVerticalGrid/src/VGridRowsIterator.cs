// Stand-in for DevExpress.XtraVerticalGrid.VGridRowsIterator of the DevExpress vertical grid:
// runs an operation on every row made so far, parents before children.
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid
{
    public class VGridRowsIterator
    {
        private readonly PropertyGridControl _grid;

        internal VGridRowsIterator(PropertyGridControl grid)
        {
            _grid = grid;
        }

        public void DoOperation(RowOperation operation)
        {
            Visit(_grid.Rows.ToList(), operation);
        }

        private static void Visit(IEnumerable<BaseRow> rows, RowOperation operation)
        {
            foreach (BaseRow row in rows)
            {
                operation.Execute(row);
                Visit(row.ChildRows.ToList(), operation);
            }
        }
    }
}
