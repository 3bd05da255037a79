using System.Windows.Forms;
using DevExpress.XtraTab;

namespace Connectivity.Explorer.Framework
{
    /// <summary> The main window's preview pane (ExplorerForm.PreviewControl) as the preview views read it. </summary>
    public static class PreviewControlExtensions
    {
        extension(XtraTabControl previewControl)
        {
            /// <summary> The control shown on the selected preview page (a type's preview view); null when the page is empty. </summary>
            public Control Control
            {
                get
                {
                    TabPage page = previewControl.SelectedTab;
                    return page != null && page.Controls.Count > 0 ? page.Controls[0] : null;
                }
            }
        }
    }
}
