using System.Windows.Forms;

namespace Connectivity.Common
{
    public abstract partial class ApplicationClass
    {
        /// <summary> The application's main window (dialogs are owned by it); null while it has none. </summary>
        public virtual Form MainForm
        {
            get { return null; }
        }
    }
}
