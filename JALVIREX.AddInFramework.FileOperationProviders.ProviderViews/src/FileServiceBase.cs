using System;
using System.Collections.Generic;
using System.Linq;
using JALVIREX.SDK.Common;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews
{
    /// <summary>
    /// Base of the provider's reference and property services: keeps the provider properties the
    /// host sets (SetProperties/UpdateProperties) and joins them with each operation's properties.
    /// </summary>
    public abstract class FileServiceBase : IFileService
    {
        private readonly ProviderPropertyManager _propertyManager = new ProviderPropertyManager();

        public virtual void SetProperties(ProviderProperty[] properties, IList<string> values)
        {
            _propertyManager.UpdateProperties(ToSdk(properties), values);
        }

        public virtual void UpdateProperties(ProviderProperty[] properties, IList<string> values)
        {
            _propertyManager.UpdateProperties(ToSdk(properties), values);
        }

        /// <summary>
        /// The provider properties of one operation; values passed with the operation win.
        /// </summary>
        protected ProviderPropertyManagerInstance GetPropertyManagerInstance(IDictionary<string, string> properties)
        {
            return _propertyManager.GetInstance(properties);
        }

        private static SDK.Common.ProviderPropertyDefinition[] ToSdk(ProviderProperty[] properties)
        {
            return properties?.Select(p => new SDK.Common.ProviderPropertyDefinition(p.Name, p.Id, p.DataType, p.Description, p.IsPublic, p.ReadOnly, p.DefaultValue,
                new SDK.Common.ProviderPropertyResultDefinition(p.ResultPropertyName, p.ResultDataType, p.ResultIsGlobal))).ToArray();
        }
    }
}
