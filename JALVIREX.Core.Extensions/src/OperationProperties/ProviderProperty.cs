using System;

namespace JALVIREX.Core.Extensions.OperationProperties
{
    /// <summary>
    /// A provider property (its add-in definition) with a value, as the service hands it out.
    /// </summary>
    public class ProviderProperty
    {
        public ProviderProperty(AddInFramework.FileOperationProviders.HostViews.ProviderProperty property, string value)
        {
            Property = property;
            Value = value;
        }

        public AddInFramework.FileOperationProviders.HostViews.ProviderProperty Property { get; private set; }

        public Guid Id => Property.Id;

        public string Name => Property.Name;

        public string Value { get; private set; }
    }
}
