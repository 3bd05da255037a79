using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    public abstract partial class ExplorerApp
    {
        /// <summary> The explorer's main window. </summary>
        public override Form MainForm
        {
            get { return ExplorerForm; }
        }
    }
}
