using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    public partial class GridDriver
    {
        /// <summary> Whether values are read on a worker thread; this driver reads them while it fills the rows, so the setting is only kept. </summary>
        public bool UseThreading { get; set; }

        /// <summary> Reads the column's values again (with the others) and shows them. </summary>
        public void ForceColumnRefresh(string propertyKey)
        {
            Apply();
        }

        public void GetSelectedObjects(out IList<IExplorerObject> selection)
        {
            selection = GetSelectedObjects();
        }
    }
}
