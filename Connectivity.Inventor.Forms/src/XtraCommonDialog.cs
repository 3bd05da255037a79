using System.Windows.Forms;

namespace Connectivity.Common
{
    /// <summary>
    /// Base of the add-in's option dialogs: a common dialog with the navigator its help opens
    /// with. (Connectivity.Common holds a namespace of this name, so the class stands here.)
    /// </summary>
    public class XtraCommonDialog : CommonDialog
    {
        private readonly DevExpress.Utils.AppearanceObject m_appearance = new DevExpress.Utils.AppearanceObject();

        /// <summary>The dialog's look (font, colours), as the DevExpress forms have it.</summary>
        public DevExpress.Utils.AppearanceObject Appearance
        {
            get { return m_appearance; }
        }

        /// <summary>How the dialog's help opens its topic.</summary>
        public HelpNavigator HelpType
        {
            get { return m_helpProviderDialog.GetHelpNavigator(this); }
            set { m_helpProviderDialog.SetHelpNavigator(this, value); }
        }
    }
}
