using System.Windows.Forms;

namespace Connectivity.Explorer.Admin
{
    /// <summary> The admin rights a page of the administration dialog needs. </summary>
    public enum AdminToolRightsTypeEnum
    {
        UserTool,
        ite_Admin_Manage_Items
    }

    /// <summary> A page (or a control of one) that loads its settings when the administration dialog opens it; false stops the page. </summary>
    public interface IAdminInitializer
    {
        bool Initialize(AdminToolRightsTypeEnum rightsType);
    }

    /// <summary> A page of the administration dialog, registered through <see cref="AdminToolTabControl.TabManager"/>. </summary>
    public abstract class AdminTab : UserControl
    {
        /// <summary> The tab's caption. </summary>
        public abstract string Label { get; }

        public abstract string HelpKeyword { get; }

        /// <summary> The admin right the page needs. </summary>
        public abstract AdminToolRightsTypeEnum AdminTabType { get; }
    }
}
