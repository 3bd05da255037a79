/*
 * Attaches help keywords and navigation types to controls, with an optional help namespace.
 */
namespace BulkUpload
{
    using System.Windows.Forms;

    public interface IHelpProvider
    {
        void SetHelpContext(Control control, string helpKeyword, HelpNavigator helpType);
        void SetHelpContext(Control control, string helpNameSpace, string helpKeyword, HelpNavigator helpType);
    }
}
