using DevExpress.XtraTab;

namespace Autodesk.DataManagement.Client.Framework.Forms.SkinUtils
{
    public partial class WinFormsTheme
    {
        /// <summary> Gives a tab control and its pages the theme's colours. </summary>
        public void ApplyThemeXtraTab(XtraTabControl tabControl)
        {
            ApplyTheme(tabControl);
            foreach (System.Windows.Forms.TabPage page in tabControl.TabPages)
                ApplyTheme(page);
        }
    }
}
