/*
 * Gives derived services access to the one shared engine. Each construction or UpdateInstance call
 * passes the settings through GetInstance, and a static field holds the result for every subclass
 * instance. PropertiesUpdated forwards changed properties to the engine and does nothing before
 * any service exists.
 */
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.Addins.FileServices.Common.DbxUtils
{
    public abstract class DbxServiceBase
    {
        private static DbxEngineImpl _dbxEngineImpl = null;

        public JALVIREX.SDK.Common.ProviderPropertyManagerInstance PropertyManagerInstance
        {
            // Returns the engine's stored manager, which can differ from the one this service was
            // built with.
            get { return _dbxEngineImpl.PropertyManagerInstance; }
        }

        public DbxServiceBase(JALVIREX.SDK.Common.ProviderPropertyManagerInstance propertyManagerInstance)
        {
            UpdateInstance(propertyManagerInstance);
        }

        public void UpdateInstance(JALVIREX.SDK.Common.ProviderPropertyManagerInstance propertyManagerInstance)
        {
            _dbxEngineImpl = DbxEngineImpl.GetInstance(propertyManagerInstance);
        }

        public static void PropertiesUpdated(ProviderProperty[] properties)
        {
            _dbxEngineImpl?.DbxPropertiesUpdated(properties);
        }
    }
}
