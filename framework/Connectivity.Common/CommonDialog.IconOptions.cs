/*
 * Creates the dialog's FormIconOptions on first read, bound to this dialog, then returns that same
 * object every time.
 */
using DevExpress.XtraEditors;

namespace Connectivity.Common
{
    public partial class CommonDialog
    {
        private FormIconOptions m_iconOptions;

        /// <summary> The dialog's icon settings. </summary>
        public FormIconOptions IconOptions
        {
            get { return m_iconOptions ?? (m_iconOptions = new FormIconOptions(this)); }
        }
    }
}
