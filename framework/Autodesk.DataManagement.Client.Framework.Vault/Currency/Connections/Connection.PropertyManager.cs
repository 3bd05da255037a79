/*
 * Gives the connection one PropertyManager, created on the first read of the property and reused
 * by every later read.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections
{
    public partial class Connection
    {
        private PropertyManager m_propertyManager;

        public PropertyManager PropertyManager
        {
            get { return m_propertyManager ?? (m_propertyManager = new PropertyManager(this)); }
        }
    }
}
