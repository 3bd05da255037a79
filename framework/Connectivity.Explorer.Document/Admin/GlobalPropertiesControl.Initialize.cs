using Connectivity.Explorer.Admin;

namespace Connectivity.Explorer.Document.Admin
{
    public partial class GlobalPropertiesControl : IAdminInitializer
    {
        /// <summary> Nothing to load ahead of the dialog; the page goes on with the next panel. </summary>
        public bool Initialize(AdminToolRightsTypeEnum rightsType)
        {
            return true;
        }
    }
}
