using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars.Localization;

namespace Autodesk.DataManagement.Client.Framework.Forms.Internal
{
    /// <summary>
    /// The bars' customization form the explorer's dialogs hand their bar managers: the bar
    /// strings it shows and the look-and-feel of the bars it customises.
    /// </summary>
    public class ToolBarCustomizationForm : Form
    {
        public ToolBarCustomizationForm(CustomizationStrings strings, UserLookAndFeel lookAndFeel)
        {
            Strings = strings;
            LookAndFeel = lookAndFeel;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
        }

        public CustomizationStrings Strings { get; private set; }

        public UserLookAndFeel LookAndFeel { get; private set; }
    }
}
