using System.Collections.Generic;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary> The file tabs' column set: the plug-ins' handlers of its hot cells, by property name. </summary>
    public partial class FileViewControl : DevExpress.XtraEditors.XtraUserControl
    {
        private static readonly Dictionary<string, IHotCellHandler> s_hotCellHandlers = new Dictionary<string, IHotCellHandler>();

        public static void RegisterHotCellHandler(string propertyName, IHotCellHandler handler)
        {
            s_hotCellHandlers[propertyName] = handler;
        }

        /// <summary> The registered handlers (a copy). </summary>
        public static Dictionary<string, IHotCellHandler> GetHotCellHandlers()
        {
            return new Dictionary<string, IHotCellHandler>(s_hotCellHandlers);
        }
    }
}
