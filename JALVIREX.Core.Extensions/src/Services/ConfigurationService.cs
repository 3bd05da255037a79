/*
 * Exposes provider and provider-property configuration through the contract types. Each call goes
 * to Core.Configuration, takes its .Result so the method returns synchronously, and maps the
 * outcome with CurrencyConverter. Ids arrive as byte arrays and are turned into Guids with ToGuid
 * before the lookup. A lookup of one item returns null when nothing is found, and a list call
 * returns an empty array instead of null.
 */
using JALVIREX.Core.Extensions.CurrencyExtension;
using JALVIREX.Core.Configuration.Currencies;
using JALVIREX.Service.Contracts;
using System.Collections.Generic;
using System.Linq;

namespace JALVIREX.Core.Extensions.Services
{
    public class ConfigurationService : ServiceBase
    {
        public ProviderPropertyConfig GetProviderPropertyById(byte[] id)
        {
            ProviderPropertyCfg propertyCfg = Core.Configuration.GetProviderPropertyById(id.ToGuid()).Result;
            if (propertyCfg == null)
            {
                return null;
            }
            return CurrencyConverter.ToProviderPropertyConfig(propertyCfg);
        }

        public ProviderPropertyConfig[] GetAllProviderProperties()
        {
            IEnumerable<ProviderPropertyCfg> propertyCfgs = Core.Configuration.GetAllProviderProperties().Result;
            // A null sequence and an empty one both give an empty array, so callers never need to
            // test for null. The sequence is enumerated once by Any and again by Select.
            if (propertyCfgs == null || !propertyCfgs.Any())
            {
                return new List<ProviderPropertyConfig>().ToArray();
            }
            return propertyCfgs.Select(item => CurrencyConverter.ToProviderPropertyConfig(item)).ToArray();
        }

        public ProviderPropertyConfig[] GetProviderProperties(ProviderPropertyOptions option)
        {
            // The contract option is cast directly to PropertyOptions, so the two types must keep
            // matching values.
            IEnumerable<ProviderPropertyCfg> propertyCfgs = Core.Configuration.GetProviderProperties((PropertyOptions)option).Result;
            if (propertyCfgs == null || !propertyCfgs.Any())
            {
                return new List<ProviderPropertyConfig>().ToArray();
            }
            return propertyCfgs.Select(item => CurrencyConverter.ToProviderPropertyConfig(item)).ToArray();
        }

        public bool UpdateProviderPropertyValue(byte[] propertyId, string value)
        {
            return Core.Configuration.UpdateProviderPropertyValue(propertyId.ToGuid(), value).Result;
        }

        public ProviderConfig[] GetAllProviders()
        {
            IEnumerable<ProviderCfg> providerCfgs = Core.Configuration.GetAllProviders().Result;
            if (providerCfgs == null || !providerCfgs.Any())
            {
                return new List<ProviderConfig>().ToArray();
            }
            return providerCfgs.Select(item => CurrencyConverter.ToProviderConfig(item)).ToArray();
        }

        public ProviderConfig GetProvidersById(byte[] id)
        {
            ProviderCfg providerCfg = Core.Configuration.GetProvidersById(id.ToGuid()).Result;
            if (providerCfg == null)
            {
                return null;
            }
            return CurrencyConverter.ToProviderConfig(providerCfg);
        }

        public bool UpdateProvider(ProviderConfig providerCfg)
        {
            // The contract object is mapped to a ProviderCfg before the update, and the bool from
            // Core.Configuration is passed back unchanged.
            ProviderCfg updateCfg = CurrencyConverter.ToProviderCfg(providerCfg);
            return Core.Configuration.UpdateProvider(updateCfg).Result;
        }

        public string GetServerConfigurationFile()
        {
            // Unlike most members here, File is read directly, without .Result.
            return Core.Configuration.File;
        }

        public string GetJalvirexVersion()
        {
            return Core.Configuration.GetJalvirexVersion().Result;
        }

        public string GetServerLogPath()
        {
            return Core.GetServerLogPath();
        }
    }
}
