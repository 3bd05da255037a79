using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    public partial class ExplorerObjectClipboard
    {
        /// <summary> The data format the explorer objects are put on the clipboard under. </summary>
        public const string ExplorerObjectsFormat = "Connectivity.ExplorerObjects";

        private static readonly ExplorerObjectClipboard s_instance = new ExplorerObjectClipboard();

        public static ExplorerObjectClipboard Instance
        {
            get { return s_instance; }
        }

        /// <summary> The objects in the form the clipboard transfers (a list of explorer objects). </summary>
        public static List<IExplorerObject> Convert(IEnumerable<IExplorerObject> objects)
        {
            return objects == null ? new List<IExplorerObject>() : objects.Where(o => o != null).ToList();
        }

        /// <summary> Puts the objects on the clipboard (with their names as text); returns the data object put there. </summary>
        public IDataObject Copy(List<IExplorerObject> objects)
        {
            DataObject data = new DataObject();
            data.SetData(ExplorerObjectsFormat, false, objects);
            data.SetText(string.Join("\r\n", objects.Select(o => o.Name)));
            SetDataObject(data, false);
            return data;
        }
    }
}
