using System.Windows.Forms;
using DevExpress.XtraTab;

namespace Connectivity.Explorer.UserUI
{
    /// <summary> The preview of a custom object: a tab per view of it (its links, where used, ...). </summary>
    public class CustomEntityPreviewControl : XtraTabControl
    {
        /// <summary> The control the selected tab shows, or null with no tab. </summary>
        public Control ActiveTabControl
        {
            get
            {
                XtraTabPage page = SelectedTabPage;
                return page != null && page.Controls.Count > 0 ? page.Controls[0] : null;
            }
        }
    }
}
