using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    /// <summary> The clipboard the explorer's copy and paste commands use. </summary>
    public partial class ExplorerObjectClipboard
    {
        /// <summary> Puts the data on the system clipboard; copy keeps it there after the program exits. </summary>
        public static void SetDataObject(object data, bool copy)
        {
            Clipboard.SetDataObject(data, copy);
        }

        /// <summary> What the system clipboard holds. </summary>
        public static IDataObject GetDataObject()
        {
            return Clipboard.GetDataObject();
        }
    }
}
