using System.Collections;

namespace Connectivity.Explorer.Item
{
    public partial class VaultApplicationPlugin
    {
        /// <summary>
        /// None: the application class builds the item master's navigation group itself.
        /// </summary>
        public ArrayList NavigationItems
        {
            get { return new ArrayList(); }
        }
    }
}
