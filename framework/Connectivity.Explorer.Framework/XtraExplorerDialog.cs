using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// Base of the explorer client's dialogs: the common dialog's help topic and remembered
    /// location, the dialog's bar manager when it has menus or tool bars, its appearance settings
    /// and a message bar it can pop up along its top edge.
    /// </summary>
    public class XtraExplorerDialog : Connectivity.Common.CommonDialog
    {
        private Connectivity.Common.PopupMessageBar m_popupMessageBar;

        public BarManager BarManager { get; set; }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        /// <summary> The dialog's message bar, hidden until a message is shown in it. </summary>
        public Connectivity.Common.PopupMessageBar PopupMessageBarControl
        {
            get
            {
                if (m_popupMessageBar == null)
                {
                    m_popupMessageBar = new Connectivity.Common.PopupMessageBar();
                    Controls.Add(m_popupMessageBar);
                }
                return m_popupMessageBar;
            }
        }
    }

    /// <summary> The explorer client's plain dialog base. </summary>
    public class ExplorerDialog : XtraExplorerDialog
    {
    }
}
